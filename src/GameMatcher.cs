/*
 * Supplies one cached GameEntity matcher for each component index listed in GameComponentsLookup,
 * plus pass-through factories for combined all-of and any-of matchers. Each static property checks
 * its own backing field and builds a matcher only on its first read. That matcher is an all-of
 * matcher over that single index, with the lookup's component name table attached, and it is
 * stored so that every later read returns the same instance. The backing fields are the only
 * state, and each is filled on its own, in whatever order the properties are first read. The four
 * methods at the end build a fresh matcher on each call and store nothing.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Holds only static members, so an instance of the class carries no state, and callers reach the
/// matchers as GameMatcher.Money and so on.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Backing caches for the properties below, one per component. Each starts null and is assigned
    /// by its getter on first read, and nothing in this class sets one back to null.
    /// </summary>
    static IMatcher<GameEntity> _matcherAnyBreakthroughListener;
    static IMatcher<GameEntity> _matcherBadgeInfo;
    static IMatcher<GameEntity> _matcherBadgeTimeCheck;
    static IMatcher<GameEntity> _matcherBreakthrough;
    static IMatcher<GameEntity> _matcherChallengeInfo;
    static IMatcher<GameEntity> _matcherConnectingTestServer;
    static IMatcher<GameEntity> _matcherCreateTime;
    static IMatcher<GameEntity> _matcherDiamond;
    static IMatcher<GameEntity> _matcherDiamondListener;
    static IMatcher<GameEntity> _matcherDoubleBuffTime;
    static IMatcher<GameEntity> _matcherFeedCost;
    static IMatcher<GameEntity> _matcherFeedCostListener;
    static IMatcher<GameEntity> _matcherFeedCostMultipliers;
    static IMatcher<GameEntity> _matcherFeeder;
    static IMatcher<GameEntity> _matcherFeederListener;
    static IMatcher<GameEntity> _matcherGlobalEvent;
    static IMatcher<GameEntity> _matcherHistoryMoney;
    static IMatcher<GameEntity> _matcherHistoryTech;
    static IMatcher<GameEntity> _matcherInitializing;
    static IMatcher<GameEntity> _matcherLevelInfo;
    static IMatcher<GameEntity> _matcherLevelInfoListener;
    static IMatcher<GameEntity> _matcherLoginFinished;
    static IMatcher<GameEntity> _matcherLoginRewardReceived;
    static IMatcher<GameEntity> _matcherMoney;
    static IMatcher<GameEntity> _matcherMoneyListener;
    static IMatcher<GameEntity> _matcherMonster;
    static IMatcher<GameEntity> _matcherNewbieGuideRewardReceived;
    static IMatcher<GameEntity> _matcherOutput;
    static IMatcher<GameEntity> _matcherOutputListener;
    static IMatcher<GameEntity> _matcherOutputProceed;
    static IMatcher<GameEntity> _matcherOutputProceedListener;
    static IMatcher<GameEntity> _matcherOutputReady;
    static IMatcher<GameEntity> _matcherOutputTimeMultipliers;
    static IMatcher<GameEntity> _matcherOutputValueMultipliers;
    static IMatcher<GameEntity> _matcherParcelTime;
    static IMatcher<GameEntity> _matcherQuestionAnswerInfo;
    static IMatcher<GameEntity> _matcherSacrificeInfo;
    static IMatcher<GameEntity> _matcherSacrificing;
    static IMatcher<GameEntity> _matcherScore;
    static IMatcher<GameEntity> _matcherScoreListener;
    static IMatcher<GameEntity> _matcherServerTime;
    static IMatcher<GameEntity> _matcherSoul;
    static IMatcher<GameEntity> _matcherTech;
    static IMatcher<GameEntity> _matcherTechListener;
    static IMatcher<GameEntity> _matcherTomorrowTime;
    static IMatcher<GameEntity> _matcherTotalOutputSpeed;
    static IMatcher<GameEntity> _matcherTotalOutputSpeedListener;
    static IMatcher<GameEntity> _matcherUnlockedWithAd;
    static IMatcher<GameEntity> _matcherUser;
    static IMatcher<GameEntity> _matcherWatchAdsInfo;
    static IMatcher<GameEntity> _matcherWeight;
    static IMatcher<GameEntity> _matcherWeightListener;

    public static IMatcher<GameEntity> AnyBreakthroughListener {
        get {
            // A null field means this matcher has not been built yet, and this is the only branch
            // in the getter that allocates.
            if (_matcherAnyBreakthroughListener == null) {
                // AllOf with a single index matches any entity that has this component, whatever
                // else it holds. The cast to the concrete Matcher type reaches componentNames,
                // which the returned interface does not offer.
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.AnyBreakthroughListener);
                // The name table is indexed by the same component indices as GameComponentsLookup,
                // so the matcher can show component names rather than bare numbers when printed.
                // The shared array reference is assigned, not copied.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stored only after componentNames is set, so a cached matcher already has its
                // names attached when a later read returns it.
                _matcherAnyBreakthroughListener = matcher;
            }

            // Every read after the first returns this same instance, so repeated use of the
            // property costs no new allocation.
            return _matcherAnyBreakthroughListener;
        }
    }

    /// <summary>
    /// Requires only the BadgeInfo index. An entity matched here may also be matched by
    /// BadgeTimeCheck, because each matcher tests one index and ignores the rest.
    /// </summary>
    public static IMatcher<GameEntity> BadgeInfo {
        get {
            if (_matcherBadgeInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.BadgeInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBadgeInfo = matcher;
            }

            return _matcherBadgeInfo;
        }
    }

    /// <summary>
    /// Built from a separate backing field, so reading BadgeInfo first neither creates nor reuses
    /// this matcher.
    /// </summary>
    public static IMatcher<GameEntity> BadgeTimeCheck {
        get {
            if (_matcherBadgeTimeCheck == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.BadgeTimeCheck);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBadgeTimeCheck = matcher;
            }

            return _matcherBadgeTimeCheck;
        }
    }

    /// <summary>
    /// Tests the Breakthrough index only, apart from AnyBreakthroughListener. An entity needs both
    /// components to satisfy AllOf(Breakthrough, AnyBreakthroughListener).
    /// </summary>
    public static IMatcher<GameEntity> Breakthrough {
        get {
            if (_matcherBreakthrough == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Breakthrough);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBreakthrough = matcher;
            }

            return _matcherBreakthrough;
        }
    }

    /// <summary>
    /// The first read allocates the matcher and assigns the shared name table, and later reads go
    /// straight to the return.
    /// </summary>
    public static IMatcher<GameEntity> ChallengeInfo {
        get {
            if (_matcherChallengeInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.ChallengeInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChallengeInfo = matcher;
            }

            return _matcherChallengeInfo;
        }
    }

    public static IMatcher<GameEntity> ConnectingTestServer {
        get {
            if (_matcherConnectingTestServer == null) {
                // The argument is wrapped onto its own line, but the call still passes exactly one
                // index, as the single-line getters do.
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.ConnectingTestServer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherConnectingTestServer = matcher;
            }

            return _matcherConnectingTestServer;
        }
    }

    /// <summary>
    /// Like every property here, it builds nothing until first read, so a component whose matcher
    /// is never requested costs no allocation.
    /// </summary>
    public static IMatcher<GameEntity> CreateTime {
        get {
            if (_matcherCreateTime == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.CreateTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCreateTime = matcher;
            }

            return _matcherCreateTime;
        }
    }

    /// <summary>
    /// Matches holders of Diamond whether or not they also carry DiamondListener.
    /// </summary>
    public static IMatcher<GameEntity> Diamond {
        get {
            if (_matcherDiamond == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Diamond);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDiamond = matcher;
            }

            return _matcherDiamond;
        }
    }

    /// <summary>
    /// Matches on the listener index alone, so an entity qualifies even if it has no Diamond
    /// component.
    /// </summary>
    public static IMatcher<GameEntity> DiamondListener {
        get {
            if (_matcherDiamondListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.DiamondListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDiamondListener = matcher;
            }

            return _matcherDiamondListener;
        }
    }

    /// <summary>
    /// Declared as IMatcher, so callers get the narrow interface even though the cached object is
    /// the concrete Matcher built below.
    /// </summary>
    public static IMatcher<GameEntity> DoubleBuffTime {
        get {
            if (_matcherDoubleBuffTime == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.DoubleBuffTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDoubleBuffTime = matcher;
            }

            return _matcherDoubleBuffTime;
        }
    }

    /// <summary>
    /// One of three feed-cost matchers. Each tests its own index, so FeedCost, FeedCostListener and
    /// FeedCostMultipliers never imply one another.
    /// </summary>
    public static IMatcher<GameEntity> FeedCost {
        get {
            if (_matcherFeedCost == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.FeedCost);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFeedCost = matcher;
            }

            return _matcherFeedCost;
        }
    }

    /// <summary>
    /// For combined queries, AllOf(FeedCost, FeedCostListener) through the matcher overload at the
    /// end of the class requires both indices on the same entity.
    /// </summary>
    public static IMatcher<GameEntity> FeedCostListener {
        get {
            if (_matcherFeedCostListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.FeedCostListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFeedCostListener = matcher;
            }

            return _matcherFeedCostListener;
        }
    }

    public static IMatcher<GameEntity> FeedCostMultipliers {
        get {
            if (_matcherFeedCostMultipliers == null) {
                // Uses the same componentNames array as every other property, so all cached
                // matchers share one table rather than each holding its own.
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.FeedCostMultipliers);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFeedCostMultipliers = matcher;
            }

            return _matcherFeedCostMultipliers;
        }
    }

    /// <summary>
    /// Tests only the Feeder index. AnyOf(Feeder, FeederListener) would instead match an entity
    /// holding either one.
    /// </summary>
    public static IMatcher<GameEntity> Feeder {
        get {
            if (_matcherFeeder == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Feeder);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFeeder = matcher;
            }

            return _matcherFeeder;
        }
    }

    /// <summary>
    /// Cached apart from Feeder, so the two getters can be read in any order with the same results.
    /// </summary>
    public static IMatcher<GameEntity> FeederListener {
        get {
            if (_matcherFeederListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.FeederListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFeederListener = matcher;
            }

            return _matcherFeederListener;
        }
    }

    /// <summary>
    /// A single-index all-of matcher, so other components on the entity have no effect on whether
    /// it matches.
    /// </summary>
    public static IMatcher<GameEntity> GlobalEvent {
        get {
            if (_matcherGlobalEvent == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.GlobalEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGlobalEvent = matcher;
            }

            return _matcherGlobalEvent;
        }
    }

    /// <summary>
    /// Separate from Money because each reads its own lookup index, so an entity holding only Money
    /// fails this matcher.
    /// </summary>
    public static IMatcher<GameEntity> HistoryMoney {
        get {
            if (_matcherHistoryMoney == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.HistoryMoney);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHistoryMoney = matcher;
            }

            return _matcherHistoryMoney;
        }
    }

    /// <summary>
    /// Likewise separate from Tech, since only GameComponentsLookup.HistoryTech is required.
    /// </summary>
    public static IMatcher<GameEntity> HistoryTech {
        get {
            if (_matcherHistoryTech == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.HistoryTech);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHistoryTech = matcher;
            }

            return _matcherHistoryTech;
        }
    }

    /// <summary>
    /// Matching needs the Initializing component to be present, so an entity stops matching once
    /// that component is removed from it.
    /// </summary>
    public static IMatcher<GameEntity> Initializing {
        get {
            if (_matcherInitializing == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Initializing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInitializing = matcher;
            }

            return _matcherInitializing;
        }
    }

    /// <summary>
    /// Same single-index rule. When an entity must hold both, combine this matcher with
    /// LevelInfoListener through the AllOf overload that takes matchers.
    /// </summary>
    public static IMatcher<GameEntity> LevelInfo {
        get {
            if (_matcherLevelInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.LevelInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLevelInfo = matcher;
            }

            return _matcherLevelInfo;
        }
    }

    /// <summary>
    /// The listener matchers follow the same lazy path as the data matchers, and nothing in this
    /// getter treats them differently.
    /// </summary>
    public static IMatcher<GameEntity> LevelInfoListener {
        get {
            if (_matcherLevelInfoListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.LevelInfoListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLevelInfoListener = matcher;
            }

            return _matcherLevelInfoListener;
        }
    }

    /// <summary>
    /// Separate from LoginRewardReceived, with its own index and its own cache field.
    /// </summary>
    public static IMatcher<GameEntity> LoginFinished {
        get {
            if (_matcherLoginFinished == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.LoginFinished);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLoginFinished = matcher;
            }

            return _matcherLoginFinished;
        }
    }

    public static IMatcher<GameEntity> LoginRewardReceived {
        get {
            if (_matcherLoginRewardReceived == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.LoginRewardReceived);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLoginRewardReceived = matcher;
            }

            return _matcherLoginRewardReceived;
        }
    }

    /// <summary>
    /// Reading Money twice returns the same reference, so comparing the two results with == gives
    /// true.
    /// </summary>
    public static IMatcher<GameEntity> Money {
        get {
            if (_matcherMoney == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Money);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoney = matcher;
            }

            return _matcherMoney;
        }
    }

    /// <summary>
    /// Does not require Money, so entities holding only the listener component match.
    /// </summary>
    public static IMatcher<GameEntity> MoneyListener {
        get {
            if (_matcherMoneyListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.MoneyListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMoneyListener = matcher;
            }

            return _matcherMoneyListener;
        }
    }

    /// <summary>
    /// Matches every entity holding Monster. To require further components as well, use the
    /// combining methods at the end of the class.
    /// </summary>
    public static IMatcher<GameEntity> Monster {
        get {
            if (_matcherMonster == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Monster);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonster = matcher;
            }

            return _matcherMonster;
        }
    }

    public static IMatcher<GameEntity> NewbieGuideRewardReceived {
        get {
            if (_matcherNewbieGuideRewardReceived == null) {
                // The wrapped call still passes one index, exactly like the one-line getters.
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.NewbieGuideRewardReceived);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNewbieGuideRewardReceived = matcher;
            }

            return _matcherNewbieGuideRewardReceived;
        }
    }

    /// <summary>
    /// Output, OutputProceed and OutputReady are separate indices, so holding one of them does not
    /// satisfy the matchers of the others.
    /// </summary>
    public static IMatcher<GameEntity> Output {
        get {
            if (_matcherOutput == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Output);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutput = matcher;
            }

            return _matcherOutput;
        }
    }

    public static IMatcher<GameEntity> OutputListener {
        get {
            if (_matcherOutputListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.OutputListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputListener = matcher;
            }

            return _matcherOutputListener;
        }
    }

    /// <summary>
    /// Separate from OutputProceedListener below, with its own cache field and index.
    /// </summary>
    public static IMatcher<GameEntity> OutputProceed {
        get {
            if (_matcherOutputProceed == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.OutputProceed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputProceed = matcher;
            }

            return _matcherOutputProceed;
        }
    }

    public static IMatcher<GameEntity> OutputProceedListener {
        get {
            if (_matcherOutputProceedListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.OutputProceedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputProceedListener = matcher;
            }

            return _matcherOutputProceedListener;
        }
    }

    /// <summary>
    /// Built on first read only, so the cached field stays null until this property is used.
    /// </summary>
    public static IMatcher<GameEntity> OutputReady {
        get {
            if (_matcherOutputReady == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.OutputReady);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputReady = matcher;
            }

            return _matcherOutputReady;
        }
    }
    
    /// <summary>
    /// The time and value multiplier components are matched separately, so AllOf over both matchers
    /// is needed to find entities holding both.
    /// </summary>
    public static IMatcher<GameEntity> OutputTimeMultipliers {
        get {
            if (_matcherOutputTimeMultipliers == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.OutputTimeMultipliers);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputTimeMultipliers = matcher;
            }

            return _matcherOutputTimeMultipliers;
        }
    }

    public static IMatcher<GameEntity> OutputValueMultipliers {
        get {
            if (_matcherOutputValueMultipliers == null) {
                // Wrapped across two lines with the same single-index result as the other getters.
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.OutputValueMultipliers);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOutputValueMultipliers = matcher;
            }

            return _matcherOutputValueMultipliers;
        }
    }

    /// <summary>
    /// A single-index matcher over ParcelTime, cached after the first read like the rest.
    /// </summary>
    public static IMatcher<GameEntity> ParcelTime {
        get {
            if (_matcherParcelTime == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.ParcelTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherParcelTime = matcher;
            }

            return _matcherParcelTime;
        }
    }

    /// <summary>
    /// Requires QuestionAnswerInfo only. Any other components on the entity are ignored.
    /// </summary>
    public static IMatcher<GameEntity> QuestionAnswerInfo {
        get {
            if (_matcherQuestionAnswerInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestionAnswerInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestionAnswerInfo = matcher;
            }

            return _matcherQuestionAnswerInfo;
        }
    }

    /// <summary>
    /// Separate from Sacrificing. AnyOf(SacrificeInfo, Sacrificing) would match an entity holding
    /// either one.
    /// </summary>
    public static IMatcher<GameEntity> SacrificeInfo {
        get {
            if (_matcherSacrificeInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SacrificeInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSacrificeInfo = matcher;
            }

            return _matcherSacrificeInfo;
        }
    }

    /// <summary>
    /// Tests only the Sacrificing index. Combine it with SacrificeInfo via AllOf when both must be
    /// present.
    /// </summary>
    public static IMatcher<GameEntity> Sacrificing {
        get {
            if (_matcherSacrificing == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Sacrificing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSacrificing = matcher;
            }

            return _matcherSacrificing;
        }
    }

    /// <summary>
    /// Matches on the Score index alone, whether or not ScoreListener is also attached.
    /// </summary>
    public static IMatcher<GameEntity> Score {
        get {
            if (_matcherScore == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Score);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherScore = matcher;
            }

            return _matcherScore;
        }
    }

    /// <summary>
    /// Needs only the listener index, so it is satisfied even without a Score component on the same
    /// entity.
    /// </summary>
    public static IMatcher<GameEntity> ScoreListener {
        get {
            if (_matcherScoreListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.ScoreListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherScoreListener = matcher;
            }

            return _matcherScoreListener;
        }
    }

    /// <summary>
    /// Separate from TomorrowTime and the other time-named components, each of which has its own
    /// index.
    /// </summary>
    public static IMatcher<GameEntity> ServerTime {
        get {
            if (_matcherServerTime == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.ServerTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherServerTime = matcher;
            }

            return _matcherServerTime;
        }
    }

    /// <summary>
    /// Lazily built single-index matcher over Soul, returned unchanged on every later read.
    /// </summary>
    public static IMatcher<GameEntity> Soul {
        get {
            if (_matcherSoul == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Soul);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSoul = matcher;
            }

            return _matcherSoul;
        }
    }

    /// <summary>
    /// Does not match entities that hold only HistoryTech, because the two are different indices.
    /// </summary>
    public static IMatcher<GameEntity> Tech {
        get {
            if (_matcherTech == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Tech);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTech = matcher;
            }

            return _matcherTech;
        }
    }

    /// <summary>
    /// Tests TechListener alone. AllOf(Tech, TechListener) narrows to entities holding both.
    /// </summary>
    public static IMatcher<GameEntity> TechListener {
        get {
            if (_matcherTechListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TechListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTechListener = matcher;
            }

            return _matcherTechListener;
        }
    }

    /// <summary>
    /// First access creates the matcher and every later access returns that same cached instance.
    /// </summary>
    public static IMatcher<GameEntity> TomorrowTime {
        get {
            if (_matcherTomorrowTime == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TomorrowTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTomorrowTime = matcher;
            }

            return _matcherTomorrowTime;
        }
    }

    /// <summary>
    /// Matches holders of TotalOutputSpeed, whether or not they also carry the listener component.
    /// </summary>
    public static IMatcher<GameEntity> TotalOutputSpeed {
        get {
            if (_matcherTotalOutputSpeed == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TotalOutputSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTotalOutputSpeed = matcher;
            }

            return _matcherTotalOutputSpeed;
        }
    }

    public static IMatcher<GameEntity> TotalOutputSpeedListener {
        get {
            if (_matcherTotalOutputSpeedListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(
                    GameComponentsLookup.TotalOutputSpeedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTotalOutputSpeedListener = matcher;
            }

            return _matcherTotalOutputSpeedListener;
        }
    }

    /// <summary>
    /// A single-index matcher, so any entity with UnlockedWithAd matches no matter what else it
    /// holds.
    /// </summary>
    public static IMatcher<GameEntity> UnlockedWithAd {
        get {
            if (_matcherUnlockedWithAd == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockedWithAd);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnlockedWithAd = matcher;
            }

            return _matcherUnlockedWithAd;
        }
    }

    /// <summary>
    /// Requires only the User index, with caching as in every other property.
    /// </summary>
    public static IMatcher<GameEntity> User {
        get {
            if (_matcherUser == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.User);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUser = matcher;
            }

            return _matcherUser;
        }
    }

    /// <summary>
    /// Builds its matcher on first read and returns the stored one afterward.
    /// </summary>
    public static IMatcher<GameEntity> WatchAdsInfo {
        get {
            if (_matcherWatchAdsInfo == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WatchAdsInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWatchAdsInfo = matcher;
            }

            return _matcherWatchAdsInfo;
        }
    }

    /// <summary>
    /// Matches entities holding Weight, independent of WeightListener.
    /// </summary>
    public static IMatcher<GameEntity> Weight {
        get {
            if (_matcherWeight == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Weight);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWeight = matcher;
            }

            return _matcherWeight;
        }
    }

    /// <summary>
    /// Needs the listener index only, so it matches even when the entity has no Weight component.
    /// </summary>
    public static IMatcher<GameEntity> WeightListener {
        get {
            if (_matcherWeightListener == null) {
                var matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WeightListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWeightListener = matcher;
            }

            return _matcherWeightListener;
        }
    }

    /// <summary>
    /// Builds a new all-of matcher from raw component indices on every call and caches nothing. For
    /// example, AllOf(GameComponentsLookup.Money, GameComponentsLookup.Tech) matches only entities
    /// holding both, and unlike the properties this method does not assign componentNames.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one all-of matcher over their indices, so
    /// AllOf(GameMatcher.Score, GameMatcher.ScoreListener) requires both components. It is also
    /// uncached, so repeated calls allocate each time.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers) {
        return Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An any-of matcher over raw indices matches an entity that holds at least one listed
    /// component. For example, AnyOf(GameComponentsLookup.Soul, GameComponentsLookup.Weight)
    /// accepts an entity that has only Soul.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// An any-of matcher built from matchers, so passing Diamond and Money yields a matcher
    /// satisfied by either component. The result is created afresh on each call and is not stored.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params IMatcher<GameEntity>[] matchers) {
        return Matcher<GameEntity>.AnyOf(matchers);
    }
}
