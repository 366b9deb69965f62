/*
 * Manages the feeder setting held on the game context's feeder entity and which of four preset
 * amounts may be chosen. Initialize gives a new game the single-feed option, then re-checks the
 * two conditional unlocks. The unlock flags live on the shared option objects, which are changed
 * in place.
 */
using System.Collections.Generic;

public static class FeederUtils {
    public static GameContext gameContext {
        get { return Contexts.sharedInstance.game; }
    }

    public static GameEntity feederEntity {
        get { return gameContext.feederEntity; }
    }

    public static void Initialize() {
        // 处理初始值
        if (feederEntity == null)
            gameContext.SetFeeder(options[FeederType.One]);

        CheckOptionUnlock_Ten();
        CheckOptionUnlock_Hundred();
    }

    /// <summary>
    /// Only One and Max start unlocked, which guarantees the cycling loop in ChangeToNextFeederType
    /// always finds a stop.
    /// </summary>
    static readonly Dictionary<FeederType, FeederOption> options = new Dictionary<FeederType, FeederOption> {
        { FeederType.One, new FeederOption{ type = FeederType.One, feedTimes = 1, showText = "1", unlocked = true } },
        { FeederType.Ten, new FeederOption{ type = FeederType.Ten, feedTimes = 10, showText = "10", unlocked = false } },
        { FeederType.Hundred, new FeederOption{ type = FeederType.Hundred, feedTimes = 100, showText = "100", unlocked = false } },
        { FeederType.Max, new FeederOption{ type = FeederType.Max, feedTimes = -1, showText = "最大", unlocked = true } },
    };

    public static void ChangeFeederType(FeederType feederType) {
        ChangeFeederOption(options[feederType]);
    }

    public static void ChangeFeederOption(FeederOption option) {
        gameContext.ReplaceFeeder(option);
    }

    /// <summary>
    /// 切换到下一档（如果可解锁的）
    /// </summary>
    public static void ChangeToNextFeederType() {
        if (feederEntity == null)
            return;

        var currentOption = feederEntity.feeder.option;
        do {
            var type = (int)currentOption.type;
            // With the types numbered 1 to 4 as this wrap expects: from Ten (2), if Hundred (3) is
            // locked the loop moves on to Max (4) and stops; from Max it returns to One (1).
            type = type + 1 > 4 ? 1 : type + 1;
            currentOption = options[(FeederType)type];
        } while (!currentOption.unlocked);

        ChangeFeederOption(currentOption);
    }

    public static void UnlockFeederOption(FeederType feederType) {
        UnlockFeederOption(options[feederType]);
    }

    public static void UnlockFeederOption(FeederOption option) {
        // Unlocking mutates the shared option, so every later lookup sees it; nothing here locks
        // an option again.
        option.unlocked = true;
    }

    public static void CheckOptionUnlock_Ten() {
        var option = options[FeederType.Ten];
        // Once unlocked the check is skipped, so a later change in monster state cannot re-lock
        // it.
        if (option.unlocked)
            return;

        // 6号怪物解锁后
        if (MonsterUtils.IsUnlocked(MonsterUtils.GetMonster(6))) {
            UnlockFeederOption(option);
        }
    }

    public static void CheckOptionUnlock_Hundred() {
        var option = options[FeederType.Hundred];
        if (option.unlocked)
            return;

        // 献祭次数达到2次
        if (SacrificeUtils.GetSacrificeTimes() >= 2) {
            UnlockFeederOption(option);
        }
    }
}
