/*
 * Keeps the player's state on the shared user entity and moves it between server JSON, local save
 * and game rules. UpdateAllWithData unpacks a login payload key by key into entity components,
 * then derives the rank level from history money and reloads badges. Badges are stored as a JSON
 * object keyed by badge id. CheckBadge and the On...CheckBadge hooks test configured unlock rules,
 * and CollectBadge records a win and marks it new in local save until CheckBadgeIsNew consumes the
 * mark. Offline earnings are parked in GameGlobal.offline_time between CheckOfflineReward, the
 * dialog and GiveOfflineReward.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public static class UserUtils {
  /// <summary>
  /// Reads "badge_info" as a JSON string and rebuilds the collected list from it; a missing key
  /// leaves badge state untouched. The existing collected list is reused when present, so the parse
  /// refills that same list object before ReplaceBadgeInfo stores it again.
  /// </summary>
  public static void UpdateBadgeInfoWithData(JObject data) {
    JToken badgeInfoJToken;
    if (!data.TryGetValue("badge_info", out badgeInfoJToken)) { return; }
    string badgeInfoString = (string) badgeInfoJToken;
    List<int> badgeInfoList;
    if (userEntity.hasBadgeInfo && userEntity.badgeInfo.collected != null) {
      badgeInfoList = userEntity.badgeInfo.collected;
    } else {
      badgeInfoList = new List<int>();
    }
    ParseBadgeInfo(badgeInfoString, ref badgeInfoList);
    userEntity.ReplaceBadgeInfo(badgeInfoList);
  }
  /// <summary>
  /// Clears the list and refills it with the integer keys of a JSON object; the values are ignored.
  /// Example: "{\"3\":true,\"7\":true}" yields [3, 7]. A null list is left alone. Blank, malformed
  /// or non-object JSON leaves the list empty, and a parse failure is only logged.
  /// </summary>
  public static void ParseBadgeInfo(string json, ref List<int> badgeInfoList) {
    if (badgeInfoList == null) { return; }
    badgeInfoList.Clear();
    if (string.IsNullOrWhiteSpace(json)) { return; }
    JObject badgeObject = null;
    try {
      badgeObject = Newtonsoft.Json.JsonConvert.DeserializeObject(json) as JObject;
    } catch (System.Exception e) {
      UnityEngine.Debug.Log(e);
    }
    if (badgeObject == null) { return; }
    // Keys must be decimal integers: int.Parse runs outside the try, so any other key throws to
    // the caller with the list partly filled.
    foreach (KeyValuePair<string, JToken> kv in badgeObject) {
      badgeInfoList.Add(int.Parse(kv.Key));
    }
  }
  /// <summary>
  /// Returns "" when the entity has no badge component, the same result as a null list gives below.
  /// </summary>
  public static string GetSerializedBadgeInfo() {
    if (!userEntity.hasBadgeInfo) { return ""; }
    return SerializedBadgeInfo(userEntity.badgeInfo.collected);
  }
  /// <summary>
  /// Inverse of ParseBadgeInfo: each id becomes a key set to true, so [3, 7] gives an object with
  /// keys "3" and "7", and an empty list gives "{}". Duplicate ids collapse into one key.
  /// </summary>
  public static string SerializedBadgeInfo(List<int> badgeInfoList) {
    if (badgeInfoList == null) { return ""; }
    JObject badgeInfoJObject = new JObject();
    foreach (int badgeInfoItem in badgeInfoList) {
      badgeInfoJObject[badgeInfoItem.ToString()] = true;
    }
    return badgeInfoJObject.ToString();
  }
  /// <summary>
  /// Records a newly earned badge. It appends the id to the live collected list, so the badge
  /// component must exist. It then shows the badge panel and appends "id|" to the per-openid
  /// "_new_badge" string in local save: "" becomes "12|", then "12|30|". The _Check methods call
  /// this only after IsBadgeCollected returns false.
  /// </summary>
  public static void CollectBadge(int badgeId) {
    List<int> badgeInfoList = userEntity.badgeInfo.collected;
    badgeInfoList.Add(badgeId);
    userEntity.ReplaceBadgeInfo(badgeInfoList);

    MainPageBadgNeirongUIFlow.Show(BadgeConfigManager.Instance.getConfig(badgeId));
    string newBadgeIdStr = Belsaro.LocalSave.GetString(GetOpenId() + "_new_badge", "");
    newBadgeIdStr = newBadgeIdStr + badgeId + "|";
    Belsaro.LocalSave.SetString(GetOpenId() + "_new_badge", newBadgeIdStr);
    Belsaro.Singleton<RedDotCheckManager>.Instance.Check(5);
  }
  /// <summary>
  /// Reads the collected list directly, so badge info must already be loaded with a non-null list.
  /// </summary>
  public static bool IsBadgeCollected(int badge_id) {
    return userEntity.badgeInfo.collected.Contains(badge_id);
  }
  /// <summary>
  /// Does nothing until badge info is loaded. The loop casts 0 through 14 to BadgeUnlockType and
  /// runs the matching _Check method for every config of that type; values with no case fall
  /// through silently. SuperSacrifice and OfflineReward have no case here;
  /// OnSuperSacrificeCheckBadge and OnOfflineRewardCheckBadge check them when those events happen.
  /// </summary>
  public static void CheckBadge() {
    if (!userEntity.hasBadgeInfo) { return; }
    
    for (int i = 0; i < 15; ++i) {
      List<BadgeConfig> typeCfgList = BadgeConfigManager.Instance.GetConfigArrayByUnlockType((BadgeUnlockType)i);
      if (typeCfgList == null) { continue; }

      switch ((BadgeUnlockType)i) {
        case BadgeUnlockType.UnlockMonsterCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckUnlockMonsterCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.MonsterChatCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckMonsterChatCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.WatchAdsCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckWatchAdsCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.QuestionRightCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckQuestionRightCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.QuestionWrongCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckQuestionWrongCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.MoneyCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckMoneyCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.ChallengeCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckChallengeCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.TechCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckTechCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.SacrificeCount: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckSacrificeCount(cfg);
          }
          break;
        }
        case BadgeUnlockType.MonsterLevel: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckMonsterLevel(cfg);
          }
          break;
        }
        case BadgeUnlockType.TotalScore: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckTotalScore(cfg);
          }
          break;
        }
        case BadgeUnlockType.TotalLevel: {
          foreach (BadgeConfig cfg in typeCfgList) {
            _CheckTotalLevel(cfg);
          }
          break;
        }
      }
    }
  }
  /// <summary>
  /// Maps a config's unlock_type to a progress report for display and returns null for any type not
  /// listed. Each report pairs "current/target" text with process = current / target. That value is
  /// not clamped, so progress past the target gives a process above 1.
  /// </summary>
  public static BadgeUnlockParam GetBadgeUnlockProcess(BadgeConfig cfg) {
    switch ((BadgeUnlockType)cfg.unlock_type) {
      case BadgeUnlockType.UnlockMonsterCount: {
        return _UnlockMonsterCount(cfg);
      }
      case BadgeUnlockType.MonsterChatCount: {
        return _MonsterChatCount(cfg);
      }
      case BadgeUnlockType.WatchAdsCount: {
        return _WatchAdsCount(cfg);
      }
      case BadgeUnlockType.QuestionRightCount: {
        return _QuestionRightCount(cfg);
      }
      case BadgeUnlockType.QuestionWrongCount: {
        return _QuestionWrongCount(cfg);
      }
      case BadgeUnlockType.MoneyCount: {
        return _MoneyCount(cfg);
      }
      case BadgeUnlockType.ChallengeCount: {
        return _ChallengeCount(cfg);
      }
      case BadgeUnlockType.TechCount: {
        return _TechCount(cfg);
      }
      case BadgeUnlockType.SacrificeCount: {
        return _SacrificeCount(cfg);
      }
      case BadgeUnlockType.MonsterLevel: {
        return _MonsterLevel(cfg);
      }
      case BadgeUnlockType.TotalScore: {
        return _TotalScore(cfg);
      }
      case BadgeUnlockType.TotalLevel: {
        return _TotalLevel(cfg);
      }
      case BadgeUnlockType.SuperSacrifice: {
        return _SuperSacrifice(cfg);
      }
      case BadgeUnlockType.OfflineReward: {
        return _OfflineReward(cfg);
      }
      default: {
        return null;
      }
    }
  }
  /// <summary>
  /// Called after a super sacrifice: each SuperSacrifice badge not yet held gets one random roll
  /// per call.
  /// </summary>
  public static void OnSuperSacrificeCheckBadge() {
    List<BadgeConfig> typeCfgList = BadgeConfigManager.Instance.GetConfigArrayByUnlockType(BadgeUnlockType.SuperSacrifice);
    if (typeCfgList == null) { return; }
    foreach (BadgeConfig cfg in typeCfgList) {
      _CheckSuperSacrifice(cfg);
    }
  }
  /// <summary>
  /// is_double is forwarded so that a doubled offline reward doubles each badge's roll threshold.
  /// </summary>
  public static void OnOfflineRewardCheckBadge(bool is_double) {
    List<BadgeConfig> typeCfgList = BadgeConfigManager.Instance.GetConfigArrayByUnlockType(BadgeUnlockType.OfflineReward);
    if (typeCfgList == null) { return; }
    foreach (BadgeConfig cfg in typeCfgList) {
      _CheckOfflineReward(cfg, is_double);
    }
  }
  /// <summary>
  /// Consumes a badge's new mark: it returns true once if the id is in the stored "_new_badge"
  /// string, removes it, and returns false afterwards. The leading "|" delimits every id on both
  /// sides, so id 2 cannot match inside "12|". Example: with "12|30|" stored and id 30, "|12|30|"
  /// contains "|30|", so "|12|" is saved. The extra leading "|" does no harm, since the next call
  /// just prefixes another.
  /// </summary>
  public static bool CheckBadgeIsNew(BadgeConfig cfg) {
    string newBadgeIdStr = Belsaro.LocalSave.GetString(GetOpenId() + "_new_badge", "");
    if (!string.IsNullOrWhiteSpace(newBadgeIdStr)) {
      string delimitedIds = "|" + newBadgeIdStr, delimitedId = "|" + cfg.id + "|";
      if (delimitedIds.Contains(delimitedId)) {
        newBadgeIdStr = delimitedIds.Replace(delimitedId, "|");
        Belsaro.LocalSave.SetString(GetOpenId() + "_new_badge", newBadgeIdStr);
        return true;
      }
    }
    return false;
  }
  /// <summary>
  /// Counts unlocked monsters over ids 1..MONSTER_COUNT against unlock_param_a: 3 unlocked with a
  /// target of 10 gives "3/10" and 0.3. current is a float, so the division is not integer
  /// division.
  /// </summary>
  private static BadgeUnlockParam _UnlockMonsterCount(BadgeConfig cfg) {
    float current = 0;
    for (int i = 1; i <= GameConst.MONSTER_COUNT; ++i) {
      if (MonsterUtils.IsUnlocked(MonsterUtils.GetMonster(i))) {
        current += 1;
      }
    }
    return new BadgeUnlockParam {
      desc = (current + "/" + cfg.unlock_param_a),
      process = (current / cfg.unlock_param_a),
    };
  }
  /// <summary>
  /// This report, like those of _QuestionRightCount, _QuestionWrongCount, _MoneyCount,
  /// _SuperSacrifice and _OfflineReward, is a fixed zero that reads no player state. This one shows
  /// unlock_param_b as the target, where most of the others use unlock_param_a.
  /// </summary>
  private static BadgeUnlockParam _MonsterChatCount(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + cfg.unlock_param_b),
      process = 0,
    };
  }
  /// <summary>
  /// The watch count falls back to 0 before ads info is loaded. Multiplying by 1.0f forces float
  /// division, so 2 of 5 gives 0.4 instead of 0.
  /// </summary>
  private static BadgeUnlockParam _WatchAdsCount(BadgeConfig cfg) {
    int count = userEntity.hasWatchAdsInfo ? userEntity.watchAdsInfo.count : 0;
    return new BadgeUnlockParam {
      desc = (count + "/" + cfg.unlock_param_a),
      process = (count * 1.0f) / cfg.unlock_param_a,
    };
  }
  private static BadgeUnlockParam _QuestionRightCount(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + cfg.unlock_param_a),
      process = 0,
    };
  }
  private static BadgeUnlockParam _QuestionWrongCount(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + cfg.unlock_param_a),
      process = 0,
    };
  }
  private static BadgeUnlockParam _MoneyCount(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + 1),
      process = 0,
    };
  }
  /// <summary>
  /// Uses the same finished-challenge count as _CheckChallengeCount, so for a positive target a
  /// process of 1 or more matches the condition under which that check collects.
  /// </summary>
  private static BadgeUnlockParam _ChallengeCount(BadgeConfig cfg) {
    int challengeCount = ChallengeUtils.GetFinishedChallengesCount();
    return new BadgeUnlockParam {
      desc = (challengeCount + "/" + cfg.unlock_param_a),
      process = (challengeCount * 1.0f) / cfg.unlock_param_a,
    };
  }
  private static BadgeUnlockParam _TechCount(BadgeConfig cfg) {
    int techCount = TechUtils.GetCompletedTechCount();
    return new BadgeUnlockParam {
      desc = (techCount + "/" + cfg.unlock_param_a),
      process = (techCount * 1.0f) / cfg.unlock_param_a,
    };
  }
  private static BadgeUnlockParam _SacrificeCount(BadgeConfig cfg) {
    int sacrificeCount = SacrificeUtils.GetSacrificeTimes();
    return new BadgeUnlockParam {
      desc = (sacrificeCount + "/" + cfg.unlock_param_a),
      process = (sacrificeCount * 1.0f) / cfg.unlock_param_a,
    };
  }
  /// <summary>
  /// unlock_param_a selects the monster and unlock_param_b is the target, compared with
  /// MonsterUtils.GetWeight. A locked monster counts as 0, and a weight of 8 against 20 gives
  /// "8/20" and 0.4.
  /// </summary>
  private static BadgeUnlockParam _MonsterLevel(BadgeConfig cfg) {
    int currLv = 0;
    GameEntity monster = MonsterUtils.GetMonster(cfg.unlock_param_a);
    if (MonsterUtils.IsUnlocked(monster)) {
      currLv = MonsterUtils.GetWeight(monster);
    }
    return new BadgeUnlockParam {
      desc = (currLv + "/" + cfg.unlock_param_b),
      process = (currLv * 1.0f) / cfg.unlock_param_b,
    };
  }
  /// <summary>
  /// The score is a double: desc uses its default text form, and process narrows it to float before
  /// dividing.
  /// </summary>
  private static BadgeUnlockParam _TotalScore(BadgeConfig cfg) {
    double totalScore = MonsterUtils.GetTotalScore();
    return new BadgeUnlockParam {
      desc = (totalScore + "/" + cfg.unlock_param_a),
      process = (float)totalScore / cfg.unlock_param_a,
    };
  }
  /// <summary>
  /// Sums GetWeight over unlocked monsters only. With weights 5 and 7 unlocked and a locked monster
  /// of weight 9, the total is 12.
  /// </summary>
  private static BadgeUnlockParam _TotalLevel(BadgeConfig cfg) {
    int totalLevel = 0;
    for (int i = 1; i <= GameConst.MONSTER_COUNT; ++i) {
      GameEntity monster = MonsterUtils.GetMonster(i);
      if (MonsterUtils.IsUnlocked(monster)) {
        totalLevel += MonsterUtils.GetWeight(monster);
      }
    }
    return new BadgeUnlockParam {
      desc = (totalLevel + "/" + cfg.unlock_param_a),
      process = (totalLevel * 1.0f) / cfg.unlock_param_a,
    };
  }
  private static BadgeUnlockParam _SuperSacrifice(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + 1),
      process = 0,
    };
  }
  private static BadgeUnlockParam _OfflineReward(BadgeConfig cfg) {
    return new BadgeUnlockParam {
      desc = ("0" + "/" + 1),
      process = 0,
    };
  }
  /// <summary>
  /// Each _Check method first returns if the badge is already held, which keeps CollectBadge from
  /// appending an id twice. It then compares the same measure as its progress counterpart using
  /// &gt;=, so reaching the target exactly collects the badge.
  /// </summary>
  private static void _CheckUnlockMonsterCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int current = 0;
    for (int i = 1; i <= GameConst.MONSTER_COUNT; ++i) {
      if (MonsterUtils.IsUnlocked(MonsterUtils.GetMonster(i))) {
        current += 1;
      }
    }
    if (current >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckMonsterChatCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
  }
  private static void _CheckWatchAdsCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int count = userEntity.hasWatchAdsInfo ? userEntity.watchAdsInfo.count : 0;
    if (count >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckQuestionRightCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
  }
  private static void _CheckQuestionWrongCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
  }
  /// <summary>
  /// Builds the target with unlock_param_a as the count and unlock_param_b as the unit, the same
  /// two-part form used for money_count and money_unit. It relies on BigNumber's &gt;= to compare
  /// values across units.
  /// </summary>
  private static void _CheckMoneyCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    BigNumber currMoney = GetMoney();
    BigNumber targetMoney = new BigNumber(cfg.unlock_param_a, cfg.unlock_param_b);
    if (currMoney >= targetMoney) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckChallengeCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int challengeCount = ChallengeUtils.GetFinishedChallengesCount();
    if (challengeCount >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckTechCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int techCount = TechUtils.GetCompletedTechCount();
    if (techCount >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckSacrificeCount(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int sacrificeCount = SacrificeUtils.GetSacrificeTimes();
    if (sacrificeCount >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  /// <summary>
  /// Same measure as _MonsterLevel: a locked monster stays at 0 and cannot meet a positive target.
  /// </summary>
  private static void _CheckMonsterLevel(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int currLevel = 0;
    GameEntity monster = MonsterUtils.GetMonster(cfg.unlock_param_a);
    if (MonsterUtils.IsUnlocked(monster)) {
      currLevel = MonsterUtils.GetWeight(monster);
    }
    if (currLevel >= cfg.unlock_param_b) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckTotalScore(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    double totalScore = MonsterUtils.GetTotalScore();
    if (totalScore >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  private static void _CheckTotalLevel(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int totalLevel = 0;
    for (int i = 1; i <= GameConst.MONSTER_COUNT; ++i) {
      GameEntity monster = MonsterUtils.GetMonster(i);
      if (MonsterUtils.IsUnlocked(monster)) {
        totalLevel += MonsterUtils.GetWeight(monster);
      }
    }
    if (totalLevel >= cfg.unlock_param_a) {
      CollectBadge(cfg.id);
    }
  }
  /// <summary>
  /// The roll threshold grows by unlock_param_a for every 5 super sacrifices, using integer
  /// division. With a param of 100: 4 sacrifices give 100, 5 to 9 give 200, and 12 give 300. The
  /// badge is collected when the draw from MathUtil.random(0, 10000) is at or below that threshold,
  /// so a larger threshold raises the chance.
  /// </summary>
  private static void _CheckSuperSacrifice(BadgeConfig cfg) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int prob = cfg.unlock_param_a;
    int scCount = SacrificeUtils.GetSuperSacrificeTimes();
    int realProb = prob * (1+scCount/5);
    int ran = Belsaro.MathUtil.random(0, 10000);
    if (ran <= realProb) {
      CollectBadge(cfg.id);
    }
  }
  /// <summary>
  /// A doubled offline reward doubles the threshold, so 50 becomes 100, before the same kind of
  /// draw.
  /// </summary>
  private static void _CheckOfflineReward(BadgeConfig cfg, bool is_double) {
    if (IsBadgeCollected(cfg.id)) { return; }
    int prob = cfg.unlock_param_a;
    int realProb = is_double ? prob * 2 : prob;
    int ran = Belsaro.MathUtil.random(0, 10000);
    if (ran <= realProb) {
      CollectBadge(cfg.id);
    }
  }

  /// <summary>
  /// Returns unless every newbie guide step is complete. Elapsed time is now minus the last local
  /// save time; a save time of 0 is replaced by now, which gives 0 elapsed and an early return.
  /// Absences shorter than SHOW_OFFLINE_UI_TIME are paid at once as total output speed times
  /// elapsed time. Longer ones are parked in GameGlobal.offline_time and the offline dialog is
  /// queued, leaving payment to GiveOfflineReward.
  /// </summary>
  public static void CheckOfflineReward() {
    if (!Belsaro.Singleton<GuideManager>.Instance.IsAllNewbieGuideStepsCompleted()) {
      return;
    }

    int localSaveTime = SyncUtils.GetLocalSaveTime();
    localSaveTime = localSaveTime == 0 ? TimeUtil.now : localSaveTime;
    // Example: a save time of 1000 with now at 1060 gives 60; a save time later than now gives a
    // negative value and returns.
    int offline_time = TimeUtil.now - localSaveTime;
    if (offline_time <= 0) { return; }

    if (offline_time < GameConst.SHOW_OFFLINE_UI_TIME)
    {
      AddMoney(GetTotalOutputSpeed() * offline_time);
    }
    else
    {
      GameGlobal.offline_time = offline_time;
      Belsaro.PopUpManager.Instance.AddPopUp(OffLineRewardUIDialog.Instance, true, null, true, false, 0.5f);
    }
  }

  /// <summary>
  /// Multiplies the current output speed by the parked time. The amount therefore includes any
  /// DoubleOfflineReward call already made, and is zero after CleanUpOfflineReward.
  /// </summary>
  public static BigNumber GetOfflineMoney() {
    int offline_time = GameGlobal.offline_time;
    return GetTotalOutputSpeed() * offline_time;
  }

  /// <summary>
  /// Doubling the parked time doubles what GetOfflineMoney and GiveOfflineReward compute; calling
  /// it twice quadruples it.
  /// </summary>
  public static void DoubleOfflineReward() {
    GameGlobal.offline_time *= 2;
  }

  public static void CleanUpOfflineReward() {
    GameGlobal.offline_time = 0;
  }

  /// <summary>
  /// Pays out the parked time, then clears it so that a second call adds nothing, then rolls the
  /// OfflineReward badges. Here is_double affects only the badge roll; the money is doubled only if
  /// DoubleOfflineReward ran first.
  /// </summary>
  public static void GiveOfflineReward(bool is_double) {
    int offline_time = GameGlobal.offline_time;
    AddMoney(GetTotalOutputSpeed() * offline_time);
    CleanUpOfflineReward();
    OnOfflineRewardCheckBadge(is_double);
  }


  /**用户段位**/
  public static void InitUserLevel() {
    // Derives the rank from history money by walking ConfigMap in its enumeration order, which
    // must be ascending by threshold. current becomes the last level whose threshold is strictly
    // exceeded, and next the first level that is not. Thresholds 0, 100 and 1000 with a history of
    // 250 give current 100 and next 1000. Above every threshold next stays null; below the first,
    // current stays null.
    BigNumber historyMoney = GetHistoryMoney();
    // A zero history is raised to num 1, so a level with a zero threshold passes the strict > test
    // below.
    if (historyMoney == BigNumber.zero) {
      historyMoney.num = 1;
    }
    UserRankLevelConfig currentLevel = null;
    UserRankLevelConfig nextLevel = null;
    foreach (KeyValuePair<int, UserRankLevelConfig> levelPair in UserRankLevelConfig.ConfigMap) {
      UserRankLevelConfig levelConfig = levelPair.Value;
      if (levelConfig == null) { continue; }
      if (historyMoney > levelConfig.historyMoney) {
        currentLevel = levelConfig;
      }else
      {
        nextLevel = levelConfig;
        break;
      }
    }
    userEntity.ReplaceLevelInfo(currentLevel, nextLevel);
  }

  /// <summary>
  /// Null until InitUserLevel or UpdateUserLevel has stored level info on the entity.
  /// </summary>
  public static UserRankLevelConfig GetCurrentLevel() {
    if (userEntity.hasLevelInfo) {
      return userEntity.levelInfo.currentLevel;
    } else {
      return null;
    }
  }

  public static UserRankLevelConfig GetNextLevel() {
    if (userEntity.hasLevelInfo) {
      return userEntity.levelInfo.nextLevel;
    }
    return null;
  }
  /// <summary>
  /// Advances at most one rank per call, once history money reaches the next level's threshold. At
  /// max rank next is null and nothing changes. Crossing several thresholds at once needs repeated
  /// calls or InitUserLevel.
  /// </summary>
  public static void UpdateUserLevel() {
    UserRankLevelConfig nextLevel = GetNextLevel();
    if (nextLevel == null) {
      //满级情况下不再继续
      return;
    }
    if (IsHistoryMoneyEnough(nextLevel.historyMoney) == false) {
      return;
    }
    UserRankLevelConfig currentLevel = nextLevel;
    UserRankLevelConfig newNextLevel = UserRankLevelConfigManager.Instance.GetNextRank(currentLevel);
    userEntity.ReplaceLevelInfo(currentLevel, newNextLevel);
  }




  /// <summary>
  /// Every helper reads the entity afresh from the shared game context, so they all act on the same
  /// user entity and need it to exist.
  /// </summary>
  public static GameEntity userEntity {
    get {
      return Contexts.sharedInstance.game.userEntity;
    }
  }

  /// <summary>
  /// A nonzero is_test_server sets the flag and zero clears it; a missing key leaves the flag as it
  /// was.
  /// </summary>
  public static void UpdateServerInfoWithData(JObject data) {
    JToken isConnectingTestServerJToken;
    if (data.TryGetValue("is_test_server", out isConnectingTestServerJToken)) {
      userEntity.isConnectingTestServer = (int)isConnectingTestServerJToken != 0;
    }
  }
  /// <summary>
  /// Order matters: necessary info comes first, money and history money come before InitUserLevel
  /// (which reads history money), and badges come last. Money and history money each need both
  /// their count and unit keys.
  /// </summary>
  public static void UpdateAllWithData(JObject data) {
    UpdateNecessaryInfoWithData(data);
    JToken moneyCountJToken, moneyUnitJToken;
    if (data.TryGetValue("money_count", out moneyCountJToken) &&
        data.TryGetValue("money_unit", out moneyUnitJToken)) {
      userEntity.ReplaceMoney(new BigNumber((double)moneyCountJToken, (int)moneyUnitJToken));
    }
    JToken historyMoneyCountJToken, historyMoneyUnitJToken;
    if (data.TryGetValue("history_money_count", out historyMoneyCountJToken) &&
        data.TryGetValue("history_money_unit", out historyMoneyUnitJToken)) {
      userEntity.ReplaceHistoryMoney(new BigNumber((double)historyMoneyCountJToken, (int)historyMoneyUnitJToken));
    }
    InitUserLevel();
    JToken buffJToken;
    if (data.TryGetValue("buff", out buffJToken)) {
      userEntity.ReplaceDoubleBuffTime((double)buffJToken);
    }
    JToken parcelTimeJToken;
    if (data.TryGetValue("double_cd_time", out parcelTimeJToken)) {
      userEntity.ReplaceParcelTime((double)parcelTimeJToken);
    }
    JToken techInfoJToken;
    if (data.TryGetValue("money_tech_info", out techInfoJToken)) {
      UpdateTechWithString((string)techInfoJToken);
    }
    JToken historyTechInfoJToken;
    if (data.TryGetValue("history_money_tech_info", out historyTechInfoJToken)) {
      UpdateHistoryTechWithString((string)historyTechInfoJToken);
    } else {
      //保底：老玩家用科技信息填充历史解锁
      UpdateHistoryTechWithString((string)techInfoJToken);
    }
    JToken eggCountJToken, eggUnitJToken, eggRateJToken;
    if (data.TryGetValue("egg_count", out eggCountJToken) &&
        data.TryGetValue("egg_unit", out eggUnitJToken) && 
        data.TryGetValue("egg_rate", out eggRateJToken)) {
      // Soul needs egg_count, egg_unit and egg_rate, and super soul defaults to zero. The rate
      // passed on is GetSoulRate(), the rate already on the entity (0 when there is none), not the
      // value read from egg_rate.
      BigNumber superEggCount = BigNumber.zero;
      JToken superEggCountJToken, superEggUnitJToken;
      if (data.TryGetValue("egg_super_count", out superEggCountJToken) &&
          data.TryGetValue("egg_super_unit", out superEggUnitJToken)) {
        superEggCount = new BigNumber((double)superEggCountJToken, (int)superEggUnitJToken);
      }
      userEntity.ReplaceSoul(new BigNumber((double)eggCountJToken, (int)eggUnitJToken), superEggCount, GetSoulRate());
    }
    UpdateBadgeInfoWithData(data);
  }
  /// <summary>
  /// Applies the fields that UpdateAllWithData also needs, starting with user base info. Every key
  /// is optional, and a missing one leaves its component unchanged.
  /// </summary>
  public static void UpdateNecessaryInfoWithData(JObject data) {
    UpdateUserBaseInfoWithData(data);
    JToken serverTimeJToken;
    if (data.TryGetValue("server_time", out serverTimeJToken)) {
      userEntity.ReplaceServerTime((double)serverTimeJToken);
    }
    JToken diamondJToken;
    if (data.TryGetValue("diamond_count", out diamondJToken)) {
      userEntity.ReplaceDiamond((int)diamondJToken);
    }
    // Sacrifice info is written only when sacrifice_times, last_heaven_time and
    // last_retain_weight_time are all present. The super sacrifice, today speed and free
    // keep-weight counts default to 0 when their keys are absent.
    JToken sacrificeCountJToken, lastHeavenTimeJToken, lastRetainWeightTimeJToken;
    if (data.TryGetValue("sacrifice_times", out sacrificeCountJToken) &&
        data.TryGetValue("last_heaven_time", out lastHeavenTimeJToken) && 
        data.TryGetValue("last_retain_weight_time", out lastRetainWeightTimeJToken)) {
      int superSacrificeCount = 0;
      JToken superSacrificeCountJToken;
      if (data.TryGetValue("super_sacrifice_times", out superSacrificeCountJToken)) {
        superSacrificeCount = (int)superSacrificeCountJToken;
      }
      int todaySpeedTimes = 0;
      JToken todaySpeedTimesToken;
      if (data.TryGetValue("today_speed_times", out todaySpeedTimesToken)) {
        todaySpeedTimes = (int)todaySpeedTimesToken;
      }
      int soulRetainCount = 0;
      JToken soulRetainCountToken;
      if (data.TryGetValue("sacrifice_keep_weight_free_times", out soulRetainCountToken)) {
        soulRetainCount = (int)soulRetainCountToken;
      }
      userEntity.ReplaceSacrificeInfo((int)sacrificeCountJToken, superSacrificeCount, todaySpeedTimes, (double)lastHeavenTimeJToken, (double)lastRetainWeightTimeJToken, soulRetainCount);
    }
    JToken watchAdsCountJToken;
    if (data.TryGetValue("watch_ad_times", out watchAdsCountJToken)) {
      userEntity.ReplaceWatchAdsInfo((int)watchAdsCountJToken);
    }
    JToken shopRateJToken;
    if (data.TryGetValue("shop_rate", out shopRateJToken)) {
      // shop_rate becomes a BigNumber with unit 0 and is applied as the Shop output multiplier on
      // all monsters.
      MonsterUtils.UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Shop, new BigNumber((double)shopRateJToken, 0));
    }

    JToken canRewardJToken;
    if (data.TryGetValue("can_reward", out canRewardJToken)) {
      // can_reward and is_gain_guide are integers, and any value above 0 means true.
      userEntity.isLoginRewardReceived = (int)canRewardJToken > 0;
    }
    JToken tomorrowTimeJToken;
    if (data.TryGetValue("tomorrow_time", out tomorrowTimeJToken)) {
      userEntity.ReplaceTomorrowTime((double)tomorrowTimeJToken);
    }
    JToken createTimeJToken;
    if (data.TryGetValue("create_time", out createTimeJToken)) {
      userEntity.ReplaceCreateTime((double)createTimeJToken);
    }
    JToken isGainGuideJToken;
    if (data.TryGetValue("is_gain_guide", out isGainGuideJToken)) {
      userEntity.isNewbieGuideRewardReceived = (int)isGainGuideJToken > 0;
    }
  }
  /// <summary>
  /// Starts from the entity's current openid, user id, name and portrait, so a missing key keeps
  /// the old value, then writes all four in one ReplaceUser call. It reads userEntity.user, so the
  /// user component must already exist.
  /// </summary>
  public static void UpdateUserBaseInfoWithData(JObject data) {
    string openid = GetOpenId();
    JToken openidJToken;
    if (data.TryGetValue("openid", out openidJToken)) {
      openid = (string)openidJToken;
    }
    string userId = userEntity.user.userId;
    JToken userIdJToken;
    if (data.TryGetValue("user_id", out userIdJToken)) {
      userId = (string)userIdJToken;
    }
    string userName = GetName();
    JToken userNameJToken;
    if (data.TryGetValue("name", out userNameJToken)) {
      userName = (string)userNameJToken;
    }
    int portraitId = GetPortraitId();
    JToken portraitIdJToken;
    if (data.TryGetValue("portrait_id", out portraitIdJToken)) {
      portraitId = (int)portraitIdJToken;
    }
    userEntity.ReplaceUser(openid, userId, userName, portraitId);
  }
  /// <summary>
  /// Parses into a fresh sorted set and passes the ids to TechUtils.UnlockTechList in ascending
  /// order.
  /// </summary>
  public static void UpdateTechWithString(string techString) {
    SortedSet<int> techList = new SortedSet<int>();
    TechUtils.ParseTechListString(techString, ref techList);
    TechUtils.UnlockTechList(techList.ToList(), true);
  }
  /// <summary>
  /// Passes the stored history set itself by ref. Whatever ParseTechListString does to it changes
  /// the stored set before ReplaceHistoryTech stores it again.
  /// </summary>
  public static void UpdateHistoryTechWithString(string techString) {
    SortedSet<int> historyTechList;
    if (userEntity.hasHistoryTech) {
      historyTechList = userEntity.historyTech.techIdList;
    } else {
      historyTechList = new SortedSet<int>();
    }
    TechUtils.ParseTechListString(techString, ref historyTechList);
    userEntity.ReplaceHistoryTech(historyTechList);
  }
  /// <summary>
  /// An empty string stands for a missing tech component, as in SerializedHistoryTech.
  /// </summary>
  public static string SerializedTech() {
    if (userEntity.hasTech) {
      return TechUtils.SerializeTechList(userEntity.tech.techIdList);
    } else {
      return string.Empty;
    }
  }
  public static string SerializedHistoryTech() {
    if (userEntity.hasHistoryTech) {
      return TechUtils.SerializeTechList(userEntity.historyTech.techIdList);
    } else {
      return string.Empty;
    }
  }
  public static string GetOpenId() {
    return userEntity.user.openId;
  }
  public static string GetName() {
    return userEntity.user.userName;
  }
  public static int GetPortraitId() {
    return userEntity.user.portraitId;
  }
  /// <summary>
  /// A missing diamond component counts as 0, so AddDiamond and SubDiamond on a fresh entity start
  /// from 0.
  /// </summary>
  public static int GetDiamond() {
    if (!userEntity.hasDiamond) { return 0; }
    return userEntity.diamond.value;
  }
  public static bool IsDiamondEnough(int needDiamond) {
    return GetDiamond() >= needDiamond;
  }
  public static void UpdateDiamond(int diamond) {
    userEntity.ReplaceDiamond(diamond);
  }
  // 增加钻石
  public static void AddDiamond(int addend) {
    userEntity.ReplaceDiamond(GetDiamond() + addend);
  }
  // 减少钻石
  public static void SubDiamond(int subtrahend) {
    userEntity.ReplaceDiamond(GetDiamond() - subtrahend);
  }

  public static BigNumber GetMoney() {
    if (!userEntity.hasMoney) { return BigNumber.zero; }
    return userEntity.money.value;
  }
  /// <summary>
  /// Adds the same addend to spendable money and to history money. SubMoney lowers only money, so
  /// history is the running total earned: earn 100, spend 40, earn 10 leaves money 70 and history
  /// 110.
  /// </summary>
  public static void AddMoney(BigNumber addend) {
    BigNumber newMoney = addend;
    if (userEntity.hasMoney) {
      newMoney += userEntity.money.value;
    }
    userEntity.ReplaceMoney(newMoney);
    AddHistoryMoney(addend);
  }
  public static BigNumber GetHistoryMoney() {
    if (!userEntity.hasHistoryMoney) { return BigNumber.zero; }
    return userEntity.historyMoney.value;
  }
  public static void AddHistoryMoney(BigNumber addend) {
    BigNumber newMoney = addend;
    if (userEntity.hasHistoryMoney) {
      newMoney += userEntity.historyMoney.value;
      // Logs whenever the sum moves into a different unit from the one the stored history had.
      if (newMoney.unit != userEntity.historyMoney.value.unit) {
        LogUtils.LogUserMoneyUnit(newMoney.unit);
      }
    }
    userEntity.ReplaceHistoryMoney(newMoney);
  }
  // 减少沙土
  public static void SubMoney(BigNumber subtrahend) {
    userEntity.ReplaceMoney(GetMoney() - subtrahend);
  }
  /// <summary>
  /// Equal amounts give num 0 and count as enough; IsHistoryMoneyEnough uses the same test.
  /// </summary>
  public static bool IsMoneyEnough(BigNumber needMoney) {
    return (GetMoney() - needMoney).num >= 0;
  }
  public static bool IsHistoryMoneyEnough(BigNumber needMoney) {
    return (GetHistoryMoney() - needMoney).num >= 0;
  }
  // TechIds used for caluculation
  public static SortedSet<int> GetTechList() {
    // Returns the stored set itself, not a copy, so a caller that adds to it changes entity state;
    // a missing component or null set gives a new empty set.
    if (!userEntity.hasTech || userEntity.tech.techIdList == null) { return new SortedSet<int>(); }
    return userEntity.tech.techIdList;
  }
  // TechIds unlocked in history
  public static SortedSet<int> GetHistoryTechList() {
    if (!userEntity.hasHistoryTech) { return new SortedSet<int>(); }
    return userEntity.historyTech.techIdList;
  }
  public static bool IsTechUnlocked(int techId) {
    return GetTechList().Contains(techId);
  }
  public static bool IsTechUnlockedInHistory(int techId) {
    return GetHistoryTechList().Contains(techId);
  }
  /// <summary>
  /// Writes back through Replace only when the id was new to the set, and a fresh set made for a
  /// missing component is stored on the first add. The history set is updated the same way, whether
  /// or not the current set already had the id.
  /// </summary>
  public static void AddNewUnlockedTech(int techId) {
    SortedSet<int> techList = GetTechList();
    if (techList.Add(techId)) {
      userEntity.ReplaceTech(techList);
    }
    SortedSet<int> historyTechList = GetHistoryTechList();
    if (historyTechList.Add(techId)) {
      userEntity.ReplaceHistoryTech(historyTechList);
    }
  }
  public static BigNumber GetNormalSoul() {
    if (!userEntity.hasSoul) { return BigNumber.zero; }
    return userEntity.soul.normal;
  }
  public static BigNumber GetSuperSoul() {
    if (!userEntity.hasSoul) { return BigNumber.zero; }
    return userEntity.soul.super;
  }
  /// <summary>
  /// The rate defaults to 0 before any soul is loaded, and UpdateAllWithData passes this value back
  /// when it reloads soul.
  /// </summary>
  public static double GetSoulRate() {
    if (!userEntity.hasSoul) { return 0; }
    return userEntity.soul.rateForNormal;
  }
  public static void UpdateSoul(BigNumber newSoul, BigNumber newSuperSoul, double newRate) {
    userEntity.ReplaceSoul(newSoul, newSuperSoul, newRate);
  }
  // 增加神格
  public static void AddSoul(BigNumber addendNormalSoul, BigNumber addendSuperSoul) {
    // AddSoul keeps the rate, and AddSoulRate keeps both soul amounts; each rewrites all three
    // soul fields in a single ReplaceSoul call.
    UpdateSoul(GetNormalSoul() + addendNormalSoul, GetSuperSoul() + addendSuperSoul, GetSoulRate());
  }
  // 增加轮回倍数
  public static void AddSoulRate(double addendRate) {
    BigNumber normalSoul = GetNormalSoul();
    BigNumber superSoul = GetSuperSoul();
    double oldRate = GetSoulRate();
    double newRate = oldRate + addendRate;
    userEntity.ReplaceSoul(normalSoul, superSoul, newRate);
  }
  /// <summary>
  /// Zero when the speed component is missing, which makes offline payouts zero.
  /// </summary>
  public static BigNumber GetTotalOutputSpeed() {
    BigNumber totalOutputSpeed = BigNumber.zero;
    if (userEntity.hasTotalOutputSpeed) {
      totalOutputSpeed = userEntity.totalOutputSpeed.value;
    }
    return totalOutputSpeed;
  }
  #region [Score LifeCycle]
  /// <summary>
  /// Zero when there is no score component; UpdateScore replaces the stored value without adding to
  /// it.
  /// </summary>
  public static double GetScore() {
    if (!userEntity.hasScore) { return 0; }
    return userEntity.score.value;
  }
  public static void UpdateScore(double newScore) {
    userEntity.ReplaceScore(newScore);
  }
  #endregion
}
