/// <summary>
/// Gameplay tuning values, timings and scheduler keys shared across modules. The ADD_TYPE codes
/// fall in bands of hundreds: 0 for output, 100 for egg rate and money, 200 for weight, 300 for
/// cost reduction and 400 for speed, with each MAX code ten above its ALL code, so 400 pairs with
/// 410. Timing values are in seconds: HEAVEN_CD_TIME of 10800 is three hours, and both sync
/// intervals are 5. Each scheduler key string equals its constant's name, so keys stay distinct
/// only while those names differ.
/// </summary>
public static class GameConst
{
    /// <summary>
    /// 图鉴数量
    /// </summary>
    public const int MONSTER_COUNT = 10;

    /// <summary>
    /// 单位基数
    /// </summary>
    public const int UNIT_BASE = 1000;

    /// <summary>
    /// 突破阶段开始编号前缀
    /// </summary>
    public const int BREAK_THROUGH_START_NUM_PRE = 17;

    /// <summary>
    /// 触发弹窗编号前缀
    /// </summary>
    public const int UNLOCK_TEXT_EFFECT_NUM_PRE = 33;

    /// <summary>
    /// 紫兰的描述
    /// </summary>
    public const int MONSTER_SHULAN_ID = 5;

    #region 动画间隔

    /// <summary>
    /// 紫兰聊天间隔
    /// </summary>
    public const float SHULAN_CHAT_TIME_GAP = 1.5f;

    /// <summary>
    /// 聊天显示时间
    /// </summary>
    public const float CHAT_DISPLAY_TIME = 3;

    /// <summary>
    /// 连续点击动画间隔限制(秒)
    /// </summary>
    public const float CONTINUE_CLICK_GAP = 0.5f;

    /// <summary>
    /// 长按动画间隔时间(秒)
    /// </summary>
    public const float LONG_TOUCH_GAP = 0.7f;

    #endregion

    /// <summary>
    /// 附加值倍数
    /// </summary>
    public const double DOUBLE_BUFF_MULTIPLIER = 2;

    /// <summary>
    /// 流量产出的广告系数
    /// </summary>
    public const double AD_INIT_RATE = 1.0;

    /// <summary>
    /// 献祭基础倍率
    /// </summary>
    public const double SACRIFICE_BASE_MULTIPLIER = 0.02;

    /// <summary>
    /// 全局收益加成
    /// </summary>
    public const int ADD_TYPE_ALL_OUTPUT = 0;

    /// <summary>
    /// 收益上限
    /// </summary>
    public const int ADD_TYPE_MAX_OUTPUT = 10;

    /// <summary>
    /// 蛟龙蛋出现几率
    /// </summary>
    public const int ADD_TYPE_EGG_NUMBER_RATE = 100;

    /// <summary>
    /// 每日的金币奖励倍数
    /// </summary>
    public const int ADD_TYPE_MONEY = 101;

    /// <summary>
    /// 负重总加成
    /// </summary>
    public const int ADD_TYPE_ALL_WEIGHT = 200;

    /// <summary>
    /// 负重上线加成
    /// </summary>
    public const int ADD_TYPE_MAX_WEIGHT = 210;

    /// <summary>
    /// 总猪仔能耗降低
    /// </summary>
    public const int ADD_TYPE_ALL_COST_REDUCE = 300;

    /// <summary>
    /// 喂养上限猪仔能耗降低
    /// </summary>
    public const int ADD_TYPE_MAX_COST_REDUCE = 310;

    /// <summary>
    /// 全局速度加成
    /// </summary>
    public const int ADD_TYPE_ALL_SPEED = 400;

    /// <summary>
    /// 速度上限加成
    /// </summary>
    public const int ADD_TYPE_MAX_SPEED = 410;

    /// <summary>
    /// 在线时长的间隔
    /// </summary>
    public const int ONLINE_TIME_INTERVAL = 90;

    /// <summary>
    /// 速通参数N
    /// </summary>
    public const int FIRST_HEAVEN_COUNT = 100;

    /// <summary>
    /// 应用签到任务编号
    /// </summary>
    public const int FIRST_HEAVEN_UNIT = 4;

    /// <summary>
    /// 天上人间的速通之后CD时间（秒）
    /// </summary>
    public const int HEAVEN_CD_TIME = 10800;

    /// <summary>
    /// 猫猫虫
    /// </summary>
    public const int MONSTER_ID_CAT = 6;

    /// <summary>
    /// 至少触发几次疾通天庭
    /// </summary>
    public const int SHOW_FAST_TECH_HEAVEN_TIMES = 3;

    /// <summary>
    /// 离线时长展示Ui天上人间离线时间倍率
    /// </summary>
    public const int SHOW_OFFLINE_UI_TIME = 180; // 12 * 15

    /// <summary>
    /// 技能重解锁折扣
    /// </summary>
    public const double TECH_REUNLOCK_DISCOUNT = 0.001;

    /// <summary>
    /// 上传服务间隔
    /// </summary>
    public const float SCHEDULER_INTERVAL_SYNC_TO_SERVER = 5;

    /// <summary>
    /// 上传服务key
    /// </summary>
    public const string SCHEDULER_KEY_SYNC_TO_SERVER = "SCHEDULER_KEY_SYNC_TO_SERVER";

    /// <summary>
    /// 上传本地间隔
    /// </summary>
    public const float SCHEDULER_INTERVAL_SYNC_TO_LOCAL = 5;

    /// <summary>
    /// 上传本地key
    /// </summary>
    public const string SCHEDULER_KEY_SYNC_TO_LOCAL = "SCHEDULER_KEY_SYNC_TO_LOCAL";

    /// <summary>
    /// 特殊勋章变更的定时间隔
    /// </summary>
    public const float BADGE_UPDATE_INTERVAL = 1f;

    /// <summary>
    /// 记录一次在线情况的定时器key
    /// </summary>
    public const string SCHEDUER_KEY_LOG_ONLINE_INFO = "SCHEDUER_KEY_LOG_ONLINE_INFO";
    /// <summary>
    /// 红点更新定时器key
    /// </summary>
    public const string SCHEDUER_KEY_RED_DOT_CHECK = "SCHEDUER_KEY_RED_DOT_CHECK";
}
