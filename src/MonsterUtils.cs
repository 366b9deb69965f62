/*
 * Keeps monster entities in the Entitas game context in step with server data and player actions.
 * JSON updates create missing monsters and set weight, breakthrough level and multipliers, and
 * feeding spends money to add weight. Each multiplier family (feed cost, output value, output
 * time) is a per-entity dictionary whose Total entry is the product of the other entries,
 * rewritten whenever one of them changes. Feed costs follow a geometric series in the monster's
 * weight: CalculateCost sums it in closed form and CalculateFeedTimesMax inverts it, both building
 * powers from a lazily filled table of each growth rate raised to powers of two.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class MonsterUtils
{
    /// <summary>
    /// Maps a growth rate to a list whose entry i holds rate^(2^i), for i from 0 to
    /// COST_PRE_CALC_TIMES - 1; filled once by InitializeCostPreCalc.
    /// </summary>
    private static Dictionary<double, List<BigNumber>> _costPreCalcRateMap = new Dictionary<double, List<BigNumber>>();
    private static bool _costPreCalcRateMapInitialized = false;

    private const int COST_PRE_CALC_TIMES = 64;
    /// <summary>
    /// Monster ids run from 1 to this count in CreateAllMonsters and InitializeCostPreCalc.
    /// </summary>
    private const int MONSTER_COUNT = 10;

    public static GameContext gameContext {
        get { return Contexts.sharedInstance.game; }
    }

    public static IGroup<GameEntity> monsterGroup {
        get { return gameContext.GetGroup(GameMatcher.Monster); }
    }

    public static void UpdateMonstersWithData(JObject data)
    {
        if (data.TryGetValue("anim_list", out var animListToken))
        {
            foreach (var monsterToken in (JArray)animListToken)
            {
                if (monsterToken != null)
                    UpdateMonsterWithData((JObject)monsterToken);
            }
        }

        // Runs after the anim_list loop so that monsters created there also get the shop
        // multiplier, which is applied to every entity in the monster group.
        if (data.TryGetValue("shop_rate", out var shopRateToken))
        {
            var rate = (double)shopRateToken;
            UpdateOutputValueMultipliersForAll(OutputValueMultiplierType.Shop, new BigNumber(rate, 0));
        }
    }
    
    public static void UpdateMonsterWithData(JObject data)
    {
        int monsterId = 0;
        // Every later step needs the entity found by this id, so without an id the update is
        // logged and dropped.
        if (data.TryGetValue("id", out var idToken))
        {
            monsterId = (int)idToken;
        }
        else
        {
            Debug.Log($"[MonsterUtils] UpdateMonsterWithData: id is null.");
            return;
        }

        // Creation comes first so the weight, breakthrough and multiplier updates below find an
        // entity instead of silently doing nothing.
        CreateMonsterIfNeeded(monsterId);
        
        if (data.TryGetValue("weight", out var weightToken))
        {
            UpdateWeight(monsterId, (int)weightToken);
        }

        if (data.TryGetValue("breakthrough_level", out var breakthroughLevelToken))
        {
            UpdateBreakthrough(monsterId, (int)breakthroughLevelToken);
        }
        
        CreateOutputProceedIfNeeded(monsterId);

        if (data.TryGetValue("feed_cost_reduce_rate", out var feedCostReduceRateToken))
        {
            var rate = (double)feedCostReduceRateToken;
            // The rate is stored as the Tech entry, so it is multiplied with the other feed cost
            // entries into Total rather than replacing it.
            UpdateFeedCostMultipliers(monsterId, FeedCostMultiplierType.Tech, rate);
        }
    }

    public static void CreateMonsterIfNeeded(int monsterId)
    {
        if (gameContext.GetEntityWithMonster(monsterId) != null)
        {
            return;
        }

        // A new monster starts with weight 0, which IsUnlocked treats as locked, and an output of
        // zero over a time of 1.0.
        var monsterEntity = gameContext.CreateEntity();
        var cfg = MonsterConfig.Get(monsterId);
        monsterEntity.AddMonster(monsterId, cfg);
        monsterEntity.AddWeight(0);
        monsterEntity.AddOutput(BigNumber.zero, 1.0, BigNumber.zero);
    }

    public static void CreateAllMonsters()
    {
        for (var i = 1; i <= MONSTER_COUNT; i++)
        {
            CreateMonsterIfNeeded(i);
        }
    }

    public static void DestroyAllMonsters()
    {
        var group = monsterGroup;
        foreach (var entity in group.GetEntities())
        {
            entity.Destroy();
        }
    }

    public static void UpdateWeight(int monsterId, int weight)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        // An unknown id is ignored through the null-conditional call; the breakthrough and output
        // updates below behave the same way.
        monsterEntity?.ReplaceWeight(weight);
    }

    public static void UpdateBreakthrough(int monsterId, int breakthroughLevel)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        UpdateBreakthrough(monsterEntity, breakthroughLevel);
    }

    public static void UpdateBreakthrough(GameEntity monsterEntity, int breakthroughLevel)
    {
        monsterEntity?.ReplaceBreakthrough(breakthroughLevel);
    }

    public static void UpdateOutput(int monsterId, BigNumber value, double time)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        UpdateOutput(monsterEntity, value, time);
    }

    public static void UpdateOutput(GameEntity monsterEntity, BigNumber value, double time)
    {
        // Value per second is value divided by time, e.g. 300 over 60 gives 5.
        var valuePerSecond = value / time;
        monsterEntity?.ReplaceOutput(value, time, valuePerSecond);
    }

    public static void CreateOutputProceedIfNeeded(int monsterId)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        // The zero progress component is added only once, so later calls leave stored progress
        // untouched.
        if (monsterEntity != null && !monsterEntity.hasOutputProceed)
        {
            monsterEntity.AddOutputProceed(0);
        }
    }

    public static void UpdateFeedCostMultipliersForAll(FeedCostMultiplierType multiplierType, double multiplierValue)
    {
        var group = monsterGroup;
        foreach (var entity in group.GetEntities())
        {
            UpdateFeedCostMultipliers(entity, multiplierType, multiplierValue);
        }
    }
    
    public static void UpdateFeedCostMultipliers(int monsterId, FeedCostMultiplierType multiplierType, double multiplierValue)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        UpdateFeedCostMultipliers(monsterEntity, multiplierType, multiplierValue);
    }
    
    public static void UpdateFeedCostMultipliers(GameEntity monsterEntity, FeedCostMultiplierType multiplierType, double multiplierValue)
    {
        if (monsterEntity == null)
            return;
        
        // An existing dictionary is changed in place and then passed back through Replace so the
        // component change is still raised; a new dictionary is made only the first time.
        var multipliers = monsterEntity.hasFeedCostMultipliers ? monsterEntity.feedCostMultipliers.multipliers : new Dictionary<FeedCostMultiplierType, double>();
        multipliers[multiplierType] = multiplierValue;

        // Total is the product of every other entry, e.g. entries 0.8 and 0.5 give Total 0.4.
        // Writing Total directly skips this, and the given value stays until the next non-Total
        // update recomputes it.
        if (multiplierType != FeedCostMultiplierType.Total)
        {
            var result = 1.0;
            foreach (var pair in multipliers)
            {
                if (pair.Key != FeedCostMultiplierType.Total)
                {
                    result *= pair.Value;
                }
            }
            multipliers[FeedCostMultiplierType.Total] = result;
        }

        monsterEntity.ReplaceFeedCostMultipliers(multipliers);
    }

    public static void ResetFeedCostMultipliers(GameEntity monsterEntity)
    {
        if (monsterEntity == null)
            return;

        var multipliers = monsterEntity.hasFeedCostMultipliers ? monsterEntity.feedCostMultipliers.multipliers : new Dictionary<FeedCostMultiplierType, double>();
        // After a reset only Total remains, at 1.0, so GetFeedCostMultiplierTotal reads 1.0 until
        // new entries arrive.
        multipliers.Clear();
        multipliers[FeedCostMultiplierType.Total] = 1.0;
        monsterEntity.ReplaceFeedCostMultipliers(multipliers);
    }

    public static void UpdateOutputValueMultipliersForAll(OutputValueMultiplierType multiplierType, BigNumber multiplierValue)
    {
        var group = monsterGroup;
        foreach (var entity in group.GetEntities())
        {
            UpdateOutputValueMultipliers(entity, multiplierType, multiplierValue);
        }
    }
    
    public static void UpdateOutputValueMultipliers(int monsterId, OutputValueMultiplierType multiplierType, BigNumber multiplierValue)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        if (monsterEntity == null)
            return;
        UpdateOutputValueMultipliers(monsterEntity, multiplierType, multiplierValue);
    }
    
    public static void UpdateOutputValueMultipliers(GameEntity monsterEntity, OutputValueMultiplierType multiplierType, BigNumber multiplierValue)
    {
        if (monsterEntity == null)
            return;
        
        var multipliers = monsterEntity.hasOutputValueMultipliers ? monsterEntity.outputValueMultipliers.multipliers : new Dictionary<OutputValueMultiplierType, BigNumber>();
        multipliers[multiplierType] = multiplierValue;

        // Same product rule as for feed cost but in BigNumber: entries 2 and 3 give Total 6.
        if (multiplierType != OutputValueMultiplierType.Total)
        {
            var result = BigNumber.one;
            foreach (var pair in multipliers)
            {
                if (pair.Key != OutputValueMultiplierType.Total)
                {
                    result *= pair.Value;
                }
            }
            multipliers[OutputValueMultiplierType.Total] = result;
        }

        monsterEntity.ReplaceOutputValueMultipliers(multipliers);
    }

    public static void ResetOutputValueMultipliers(GameEntity monsterEntity)
    {
        if (monsterEntity == null)
            return;

        var multipliers = monsterEntity.hasOutputValueMultipliers ? monsterEntity.outputValueMultipliers.multipliers : new Dictionary<OutputValueMultiplierType, BigNumber>();
        multipliers.Clear();
        multipliers[OutputValueMultiplierType.Total] = BigNumber.one;
        monsterEntity.ReplaceOutputValueMultipliers(multipliers);
    }

    public static void UpdateOutputTimeMultipliersForAll(OutputTimeMultiplierType multiplierType, double multiplierValue)
    {
        var group = monsterGroup;
        foreach (var entity in group.GetEntities())
        {
            UpdateOutputTimeMultipliers(entity, multiplierType, multiplierValue);
        }
    }
    
    public static void UpdateOutputTimeMultipliers(int monsterId, OutputTimeMultiplierType multiplierType, double multiplierValue)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        UpdateOutputTimeMultipliers(monsterEntity, multiplierType, multiplierValue);
    }
    
    public static void UpdateOutputTimeMultipliers(GameEntity monsterEntity, OutputTimeMultiplierType multiplierType, double multiplierValue)
    {
        if (monsterEntity == null)
            return;
        
        var multipliers = monsterEntity.hasOutputTimeMultipliers ? monsterEntity.outputTimeMultipliers.multipliers : new Dictionary<OutputTimeMultiplierType, double>();
        multipliers[multiplierType] = multiplierValue;

        // Same product rule again, for output time multipliers held as doubles.
        if (multiplierType != OutputTimeMultiplierType.Total)
        {
            var result = 1.0;
            foreach (var pair in multipliers)
            {
                if (pair.Key != OutputTimeMultiplierType.Total)
                {
                    result *= pair.Value;
                }
            }
            multipliers[OutputTimeMultiplierType.Total] = result;
        }

        monsterEntity.ReplaceOutputTimeMultipliers(multipliers);
    }

    public static void ResetOutputTimeMultipliers(GameEntity monsterEntity)
    {
        if (monsterEntity == null)
            return;

        var multipliers = monsterEntity.hasOutputTimeMultipliers ? monsterEntity.outputTimeMultipliers.multipliers : new Dictionary<OutputTimeMultiplierType, double>();
        multipliers.Clear();
        multipliers[OutputTimeMultiplierType.Total] = 1.0;
        monsterEntity.ReplaceOutputTimeMultipliers(multipliers);
    }

    // -- feed cost
    public static void UpdateFeedCost(int monsterId)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        UpdateFeedCost(monsterEntity);
    }

    public static void UpdateFeedCost(GameEntity monsterEntity)
    {
        if (monsterEntity == null)
            return;
        var monsterId = monsterEntity.monster.id;
        var feeder = FeederUtils.feederEntity.feeder;
        var feederOption = feeder.option;
        var feedTimes = 0;
        // In Max mode the count is as many feeds as current money covers, but never below 1, so a
        // player who cannot afford one still sees the cost of a single feed. Other modes use the
        // fixed count from the feeder option.
        if (feederOption.type == FeederType.Max)
        {
            feedTimes = CalculateFeedTimesMax(monsterId, UserUtils.GetMoney());
            if (feedTimes <= 0)
                feedTimes = 1;
        }
        else
        {
            feedTimes = feederOption.feedTimes;
        }

        var feedCost = CalculateCost(monsterId, feedTimes);
        // Feed and Unlock later read both the count and the total cost stored here.
        monsterEntity.ReplaceFeedCost(feedTimes, feedCost);
    }

    public static void UpdateFeedCostForAll()
    {
        var group = monsterGroup;
        foreach (var entity in group.GetEntities())
        {
            UpdateFeedCost(entity);
        }
    }
    
    public static void UpdateUnlockedWithAd(int monsterId, bool unlockedWithAd)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        if (monsterEntity == null)
            return;
        monsterEntity.isUnlockedWithAd = unlockedWithAd; 
    }

    public static bool Feed(int monsterId)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        if (monsterEntity == null || !monsterEntity.hasFeedCost)
            return false;

        var feedCostComponent = monsterEntity.feedCost;
        var cost = feedCostComponent.cost;
        var money = UserUtils.GetMoney();
        var leftMoney = money - cost;
        // The purchase is refused when the cost is zero or less, when the player has no money, or
        // when money would go negative; spending exactly all the money is allowed.
        if (cost <= BigNumber.zero 
            || money <= BigNumber.zero
            || leftMoney < BigNumber.zero)
            return false;

        // Weight rises by the number of feeds the cost covered, e.g. weight 3 with times 2 becomes
        // 5. The stored cost reflects the weight at the last UpdateFeedCost call, not necessarily
        // the current weight.
        var newWeight = monsterEntity.weight.value + feedCostComponent.times;
        monsterEntity.ReplaceWeight(newWeight);
        UserUtils.SubMoney(cost);
        return true;
    }

    /// <summary>
    /// Applies the same checks and the same weight and money changes as Feed, using the stored feed
    /// cost.
    /// </summary>
    public static bool Unlock(int monsterId)
    {
        var monsterEntity = gameContext.GetEntityWithMonster(monsterId);
        if (monsterEntity == null || !monsterEntity.hasFeedCost)
            return false;
        
        var feedCostComponent = monsterEntity.feedCost;
        var cost = feedCostComponent.cost;
        
        var money = UserUtils.GetMoney();
        var leftMoney = money - cost;
        if (cost <= BigNumber.zero 
            || money <= BigNumber.zero
            || leftMoney < BigNumber.zero)
            return false;

        var newWeight = monsterEntity.weight.value + feedCostComponent.times;
        monsterEntity.ReplaceWeight(newWeight);
        UserUtils.SubMoney(cost);
        return true;
    }

    
    public static void AddOutputValueMultiplier(GameEntity monsterEntity, OutputValueMultiplierType multiplierType, BigNumber multiplier)
    {
        if (monsterEntity == null)
            return;
        // A missing entry counts as 1, so the first call stores the multiplier itself; an existing
        // 2 multiplied by 3 becomes 6, and the update then recomputes Total.
        var cur = BigNumber.one;
        if (monsterEntity.hasOutputValueMultipliers && monsterEntity.outputValueMultipliers.multipliers.ContainsKey(multiplierType))
        {
            cur = monsterEntity.outputValueMultipliers.multipliers[multiplierType];
        }
        
        cur *= multiplier;
        UpdateOutputValueMultipliers(monsterEntity, multiplierType, cur);
    }

    public static void AddFeedCostTechMultiplier(GameEntity monsterEntity, FeedCostMultiplierType multiplierType,
        double multiplier)
    {
        if (monsterEntity == null)
            return;
        // Same compounding as AddOutputValueMultiplier, for a feed cost entry held as a double.
        var cur = 1.0;
        if (monsterEntity.hasFeedCostMultipliers && monsterEntity.feedCostMultipliers.multipliers.ContainsKey(multiplierType))
        {
            cur = monsterEntity.feedCostMultipliers.multipliers[multiplierType];
        }
        
        cur *= multiplier;
        UpdateFeedCostMultipliers(monsterEntity, multiplierType, cur);
    }
    
    public static GameEntity GetMonster(int monsterId)
    {
        return gameContext.GetEntityWithMonster(monsterId);
    }

    public static void ForeachMonster(Action<GameEntity> action)
    {
        if(action == null)
            return;
        
        var group = gameContext.GetGroup(GameMatcher.Monster);
        foreach (var entity in group.GetEntities())
        {
            action(entity);
        }
    }
    
    public static string GetName(this GameEntity monsterEntity)
    {
        return monsterEntity != null && monsterEntity.hasMonster
            ? monsterEntity.monster.config.name
            : "Unknown";
    }
    
    public static GameEntity GetThinnestMonster()
    {
        GameEntity target = null;
        var group = gameContext.GetGroup(GameMatcher.Monster);
        foreach (var entity in group.GetEntities())
        {
            // Strict greater-than keeps the first of equally light monsters; null is returned when
            // the group is empty.
            if(target == null || target.weight.value > entity.weight.value)
                target = entity;
        }

        return target;
    }
    
    public static int GetWeight(this GameEntity monsterEntity)
    {
        return monsterEntity != null && monsterEntity.hasWeight
            ? monsterEntity.weight.value
            : 0;
    }

    public static bool IsUnlocked(GameEntity monsterEntity)
    {
        // A monster is unlocked only once its weight is above zero; null or weightless entities
        // count as locked, which HasLockedMonster, CalculateScore and CalculateTotalOutput rely
        // on.
        return monsterEntity != null && monsterEntity.hasWeight && monsterEntity.weight.value > 0;
    }
    
    public static bool IsLocked(GameEntity monsterEntity)
    {
        return !IsUnlocked(monsterEntity);
    }

    public static bool HasLockedMonster()
    {
        var group = gameContext.GetGroup(GameMatcher.Monster);
        foreach (var entity in group.GetEntities())
        {
            if (IsLocked(entity))
                return true;
        }

        return false;
    }

    public static int GetBreakthroughLevel(int monsterId)
    {
        return GetBreakthroughLevel(GetMonster(monsterId));
    }

    public static int GetBreakthroughLevel(this GameEntity monsterEntity)
    {
        return monsterEntity != null && monsterEntity.hasBreakthrough ? monsterEntity.breakthrough.level : 0;
    }

    public static OutputComponent GetOutputInfo(GameEntity monsterEntity)
    {
        // When missing, a default output (zero value over 1.0 time) is added so callers always get
        // a component; the entity must not be null.
        if (!monsterEntity.hasOutput)
        {
            monsterEntity.AddOutput(BigNumber.zero, 1.0,
                BigNumber.zero);
        }

        return monsterEntity.output;
    }

    public static double GetFeedCostMultiplierTotal(int monsterId)
    {
        return GetFeedCostMultiplierTotal(GetMonster(monsterId));
    }
    
    public static double GetFeedCostMultiplierTotal(GameEntity monster)
    {
        if (monster == null)
            return 1.0;

        if (!monster.hasFeedCostMultipliers)
            return 1.0;
        
        // Total is read directly; the update and reset methods here always write it, so a
        // component made through them has it.
        return monster.feedCostMultipliers.multipliers[FeedCostMultiplierType.Total];
    }
    
    
    public static double GetScore(GameEntity monsterEntity)
    {
        // A monster without a score component counts as 0 in GetTotalScore.
        if (!monsterEntity.hasScore)
        {
            return 0;
        }

        return monsterEntity.score.value;
    }

    public static double GetTotalScore()
    {
        double totalScore = 0;
        foreach (GameEntity monster in monsterGroup)
        {
            totalScore += GetScore(monster);
        }

        return totalScore;
    }
    
    public static double CalculateScore(GameEntity monsterEntity)
    {
        if (IsLocked(monsterEntity))
        {
            return 0;
        }
        
        // The score is 1000 times log10 of output per second plus 10 per weight point, e.g. 1e6
        // per second and weight 5 give 6000 + 50 = 6050.
        return (BigNumber.Log10(GetOutputInfo(monsterEntity).valuePerSecond) * 1000) + GetWeight(monsterEntity) * 10; 
    }

    public static BigNumber CalculateTotalOutput()
    {
        var totalOutput = BigNumber.zero;
        var group = gameContext.GetGroup(GameMatcher.Monster);
        foreach (var entity in group.GetEntities())
        {
            // Locked monsters add nothing to the total even when they hold an output component.
            if (IsLocked(entity))
                continue;
            totalOutput += entity.output.valuePerSecond;
        }

        return totalOutput;
    }

    /// <summary>
    /// 计算投喂times次的花费
    /// </summary>
    public static BigNumber CalculateCost(int monsterId, int feedTimes)
    {
        // The power table is built on the first cost query, since _pow depends on it.
        if (!_costPreCalcRateMapInitialized)
            InitializeCostPreCalc();
        // Zero feeds cost nothing. A negative count also ends at zero, because _pow returns one
        // and p2 becomes zero.
        if (feedTimes == 0)
            return BigNumber.zero;
        
        var monster = GetMonster(monsterId);
        if (monster == null)
            return BigNumber.zero;

        var multi = GetFeedCostMultiplierTotal(monster);
        var weight = monster.weight.value;
        
        // p1 is the cost of the next single feed: base cost times the Total multiplier times
        // growth^weight.
        var p1 = monster.monster.config.baseCost * multi * _pow(monster.monster.config.cost_add, weight);

       /**
       * p2 = M*C^n+M*C^n+1+...+M*C^n+t-1
       * 
       *    = M*C^n*(1+C^1+...+C^t-1)
       *    = M*C^n*(C^t-1)/(C-1)
       **/
        var growth = monster.monster.config.cost_add;
        // With base 10, multiplier 1, growth 2, weight 3 and 2 feeds: p1 = 80, p2 = 2^2 - 1 = 3,
        // result 240 / (2 - 1) = 240, which equals 80 + 160.
        var p2 = _pow(growth, feedTimes) - BigNumber.one;
        var result = p1 * p2;
        var divider = new BigNumber(growth -1, 0);
        return result / divider;
    }

    public static int CalculateFeedTimesMax(int monsterId, BigNumber money)
    {
        if (!_costPreCalcRateMapInitialized)
            InitializeCostPreCalc();
        
        var monster = GetMonster(monsterId);
        if (monster == null)
            return 0;
        var multi = GetFeedCostMultiplierTotal(monster);
        var weight = monster.weight.value;
        
        var M = monster.monster.config.baseCost;
        var growth = monster.monster.config.cost_add;
        var feedTimes = 0;
        //计算经过n次增长后，钱还剩多少（违背成本*公比^n = 钱）
        var lastMoneyDivG = _getMoneyDivGrowLeft(money, growth, weight);
        // Dividing money by growth^weight and multiplying by (growth - 1)/(base × multiplier)
        // leaves x with growth^t ≤ x + 1, the inverse of CalculateCost.
        var divider = new BigNumber(growth - 1.0, 0) / M / multi;
        lastMoneyDivG *= divider;
        // When the unit exponent is above 100, x is not converted to a double and the count is set
        // to 1000 instead.
        if (lastMoneyDivG.unit > 100)
        {
            feedTimes = 1000;
        }
        else
        {
            // t = log(x + 1)/log(growth), truncated by the cast, with x rebuilt as num ×
            // UNIT_BASE^unit. With the CalculateCost example numbers and money 240, x = 240 / 8 ×
            // 1 / 10 = 3, and t = log 4 / log 2 = 2, exactly the two feeds costing 240.
            feedTimes = (int)(Math.Log((lastMoneyDivG.num * Math.Pow( GameConst.UNIT_BASE,  lastMoneyDivG.unit )) + 1) / Math.Log(growth));
        }
        return feedTimes;
    }

    /// <summary>
    /// 计算n^pow
    /// </summary>
    private static BigNumber _pow(double num, int pow)
    {
        var result = BigNumber.one;
        // Zero or negative powers return one.
        if (pow <= 0)
        {
            return result;
        }
        
        var index = 0;
        while (true)
        {
            // Binary exponentiation: bit i of pow selects table entry num^(2^i); e.g. pow 5
            // (binary 101) multiplies entries 0 and 2, num × num^4. An int has at most 31 value
            // bits, so index stays below COST_PRE_CALC_TIMES.
            if ((pow & 1) != 0)
            {
                var preCalc = _findRatePreCalc(num, index);
                result *= preCalc;
            }
            pow = pow >> 1;
            if (pow == 0)
            {
                break;
            }
            index += 1;
        }
        
        return result;
    }

    /// <summary>
    /// 计算钱在除以 增长率的weight次 后，还剩多少钱
    /// </summary>
    private static BigNumber _getMoneyDivGrowLeft(BigNumber money, double grow, int weight)
    {
        // A weight of 0 or less leaves money unchanged, matching growth^0 = 1.
        if (weight <= 0)
        {
            return money;
        }
        
        var preC = _pow(grow, weight);
        money /= preC;
        return money;
    }

    /// <summary>
    /// 找到增长率预先计算中的结果
    /// </summary>
    /// <returns>结果， 没有找到返回BigNumber.ONE</returns>
    private static BigNumber _findRatePreCalc(double grow, int offset)
    {
        // A rate without a table gives one, so _pow returns one for every exponent of such a rate;
        // only rates from monster configs 1 to MONSTER_COUNT get tables.
        if (!_costPreCalcRateMap.ContainsKey(grow))
        {
            return BigNumber.one;
        }

        if (offset >= COST_PRE_CALC_TIMES)
        {
            return BigNumber.one;
        }
        
        return _costPreCalcRateMap[grow][offset];
    }

    /// <summary>
    /// 初始化成本计算中需要提前计算结果
    /// </summary>
    public static void InitializeCostPreCalc()
    {
        if (_costPreCalcRateMapInitialized)
        {
            return;
        }
    
        //这些值在所有游戏阶段都是不变的，可以预先计算
        //用增长率 及 增长率的2的N次幂 缓存计算结果，
        for (var monsterId = 1; monsterId <= MONSTER_COUNT; monsterId++)
        {
            var cfg = MonsterConfig.Get(monsterId);
            var rate = cfg.cost_add;
            // Each step squares the previous entry, so entry i is rate^(2^i): for rate 2 the list
            // starts 2, 4, 16, 256. Monsters that share a rate overwrite the key with an equal
            // list.
            var cached = new BigNumber(rate, 0);
            cached.AdjustUnit();
            var list = new List<BigNumber>();
            _costPreCalcRateMap[rate] = list;
            for (var index = 0; index < COST_PRE_CALC_TIMES; index++)
            {
                list.Add(cached);
                cached = cached * cached;
            }
        }
        // Set only after every list is built, so the early return above never skips a partly
        // filled table.
        _costPreCalcRateMapInitialized = true;
    }
}
