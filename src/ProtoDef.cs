/// <summary>
/// 服务器协议定义
/// </summary>
public static class ProtoDef
{
    /// <summary>
    /// 测试用登录
    /// </summary>
    public const string USER_ACTION_LOGIN_TEST = "game/api/sys/login/login_test";

    /// <summary>
    /// 猪仔投喂
    /// </summary>
    public const string USER_ACTION_FEED_MONSTER = "game/api/user/feed_shrimp";

    /// <summary>
    /// 获取用户信息
    /// </summary>
    public const string USER_ACTION_GET_USER_INFO = "game/api/v1.0/user/userinfo";

    /// <summary>
    /// 获取用户信息
    /// </summary>
    public const string USER_ACTION_GET_USER_INFO_V130 = "game/api/v1.0/user/userinfo_v130";


    /// <summary>
    /// 随机昵称
    /// </summary>
    public const string USER_ACTION_GET_USER_RANDOM_NAME = "game/api/v1.0/user/get_user_random_name";

    /// <summary>
    /// 用户信息更新
    /// </summary>
    public const string USER_ACTION_SET_USER_INFO = "game/api/v1.0/user/set_userinfo";

    /// <summary>
    /// 挑战胜利
    /// </summary>
    public const string USER_ACTION_CHALLENGE_COMPLETE = "game/api/v1.0/challenge/challenge_succ";

    /// <summary>
    /// 解锁金币技能
    /// </summary>
    public const string USER_ACTION_UNLOCK_MONEY_TECH = "game/api/v1.0/cointech/upgradetech";

    /// <summary>
    /// 解锁蛋技能
    /// </summary>
    public const string USER_ACTION_UNLOCK_EGG_TECH = "game/api/v1.0/eggtech/upgradetech";

    /// <summary>
    /// 产出广告请求
    /// </summary>
    public const string USER_ACTION_AD_BUFF = "game/api/v1.0/buff/time";

    /// <summary>
    /// 速通天庭和君临阵营
    /// </summary>
    public const string USER_ACTION_SPEED_UP = "game/api/v1.0/buff/speed";

    /// <summary>
    /// 献祭请求
    /// </summary>
    public const string USER_ACTION_SACRIFICE = "game/api/v1.0/sacrifice/reqsacrifice";

    /// <summary>
    /// 解锁妖兽
    /// </summary>
    public const string USER_ACTION_UNLOCK_MONSTER = "game/api/v1.0/monster/unlock";

    /// <summary>
    /// 任命总经管
    /// </summary>
    public const string USER_ACTION_BE_MANAGER = "game/api/v1.0/manager/be_manager";

    /// <summary>
    /// 突发事件
    /// </summary>
    public const string USER_ACTION_ACCIDENT = "game/api/v1.0/accident/accident_event";

    /// <summary>
    /// 通知成就勋章完成
    /// </summary>
    public const string USER_ACTION_BADGE_FINISH = "game/api/v1.0/badge/badge_finish";

    /// <summary>
    /// 奖励定制请求
    /// </summary>
    public const string USER_ACTION_OFFLINE = "game/api/v1.0/offline/offlinereward";

    /// <summary>
    /// 代码登录
    /// </summary>
    public const string USER_ACTION_LOGIN_WX = "game/api/sys/login/login_wx";

    /// <summary>
    /// 断线重连登录
    /// </summary>
    public const string USER_ACTION_RELOAD = "game/api/sys/v1.0/reload";

    /// <summary>
    /// 广告统计
    /// </summary>
    public const string USER_ACTION_SEND_AD_LOG = "log/api/v1.0/log_ad";

    /// <summary>
    /// 分享日志
    /// </summary>
    public const string USER_ACTION_SEND_SHARE_LOG = "log/api/v1.0/log_share";

    /// <summary>
    /// 注册日志
    /// </summary>
    public const string USER_ACTION_SEND_REGISTER_LOG = "log/api/v1.0/log_register";

    /// <summary>
    /// 登录日志
    /// </summary>
    public const string USER_ACTION_SEND_LOGIN_LOG = "log/api/v1.0/log_login";

    /// <summary>
    /// 在线日志
    /// </summary>
    public const string USER_ACTION_SEND_ONLINE_INFO = "log/api/v1.0/log_online";

    /// <summary>
    /// 在线日志 1.1.0
    /// </summary>
    public const string USER_ACTION_SEND_ONLINE_INFO_V110 = "log/api/v1.0/log_online_v110";

    /// <summary>
    /// 测试用增加金币
    /// </summary>
    public const string TEST_ACTION_ADD_MONEY = "game/api/test/test_add_money";

    /// <summary>
    /// 测试用增加离线金币
    /// </summary>
    public const string TEST_ACTION_OFFLINE_MONEY = "game/api/test/test_offline_money";

    /// <summary>
    /// 测试用重置
    /// </summary>
    public const string TEST_ACTION_RESET = "game/api/test/test_reset";

    /// <summary>
    /// 测试用加时间
    /// </summary>
    public const string TEST_ACTION_TIME_IS_FLY = "game/api/test/test_time_is_fly";

    /// <summary>
    /// 更新日期日志
    /// </summary>
    public const string USER_ACTION_PROCESS_EXCEPTION = "game/api/v1.0/process_exception";

    /// <summary>
    /// 判断用户是否存在
    /// </summary>
    public const string USER_ACTION_CHECK_HAVE_USER = "game/api/sys/login/check_has_user";

    /// <summary>
    /// 离线时上传数据
    /// </summary>
    public const string USER_ACTION_SYNC_DATA_TO_SERVER = "game/api/sys/sync/sync_data_to_server";

    /// <summary>
    /// 离线时上传数据
    /// </summary>
    public const string USER_ACTION_SYNC_DATA_TO_SERVER_V130 = "game/api/sys/sync/sync_data_to_server_v130";

    /// <summary>
    /// 获取Manager data
    /// </summary>
    public const string USER_ACTION_FETCH_MANAGER_DATA = "game/api/sys/manager/fetch_manager_data";

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    public const string USER_ACTION_GET_SERVER_TIME = "game/api/V1.0/get_server_time";

    /// <summary>
    /// C#通过该接口给服务记录报错信息
    /// </summary>
    public const string USER_ACTION_LOG_ERROR = "log/api/v1.0/log_error";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_USER_DATA_TRACE_LOG = "log/api/v1.0/log_user_data_trace";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_AD_SUCCESS_LOG = "log/api/v1.0/log_ad_success";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_AD_FINISH_LOG = "log/api/v1.0/log_ad_finish";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_AD_FAIL_LOG = "log/api/v1.0/log_ad_fail";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_SPREAD_INFO_LOG = "log/api/v1.0/log_spread";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_USER_STEP_LOG = "log/api/v1.0/log_user_step";

    /// <summary>
    /// 速通天庭时间
    /// </summary>
    public const string USER_ACTION_SPEED_HEAVEN_TIME = "game/api/v1.0/heaven/speed_heaven_time";

    /// <summary>
    /// 速通天庭时间   1.1.0
    /// </summary>
    public const string USER_ACTION_SPEED_HEAVEN_TIME_V110 = "game/api/v1.0/heaven/speed_heaven_time_v110";

    /// <summary>
    /// 速通天庭花费
    /// </summary>
    public const string USER_ACTION_GET_SPEED_HEAVEN_COST = "game/api/v1.0/heaven/get_speed_heaven_cost";

    /// <summary>
    /// 速通天庭花费
    /// </summary>
    public const string USER_ACTION_GET_SPEED_HEAVEN_COST_V110 = "game/api/v1.0/heaven/get_speed_heaven_cost_v110";

    /// <summary>
    /// 测试用增加钻石
    /// </summary>
    public const string TEST_ACTION_ADD_DIAMOND = "game/api/test/test_add_diamond";

    /// <summary>
    /// 获取好友信息
    /// </summary>
    public const string USER_ACTION_GET_FRIEND_INFO = "game/api/friend/get_friend_info";

    /// <summary>
    /// 被朋友邀请
    /// </summary>
    public const string USER_ACTION_INVITED_BY_FRIEND = "game/api/friend/invited_by_friend";

    /// <summary>
    /// 领取好友奖励(完成邀请)
    /// </summary>
    public const string USER_ACTION_GAIN_FRIEND_REWARD = "game/api/friend/gain_friend_reward";

    /// <summary>
    /// 领取进度好友奖励(点击右上角按钮)
    /// </summary>
    public const string USER_ACTION_GAIN_PROCESS_FRIEND_REWARD = "game/api/friend/gain_process_friend_reward";

    /// <summary>
    /// 清空用户消息
    /// </summary>
    public const string TEST_ACTION_CLEAR_USER = "game/api/test/test_clear_user";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_USER_FIRST_APP_NAVIGATE_LOG = "log/api/v1.0/log_first_app_navigate";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_USER_FIRST_CLICK_APP_NAVIGATE_LOG = "log/api/v1.0/log_first_click_app_navigate";

    /// <summary>
    /// 用户数据足迹
    /// </summary>
    public const string USER_ACTION_SEND_USER_FIRST_JUMP_APP_NAVIGATE_LOG = "log/api/v1.0/log_first_jump_app_navigate";

    /// <summary>
    /// 用户数据足迹 1.1.0
    /// </summary>
    public const string USER_ACTION_SEND_USER_DATA_TRACE_NEW_LOG = "log/api/v1.0/log_user_data_trace_new";

    /// <summary>
    /// 用户在线状态
    /// </summary>
    public const string USER_ACTION_SEND_USER_OVERTIME_LOG = "log/api/v1.0/log_user_overtime";

    /// <summary>
    /// 日志报错
    /// </summary>
    public const string USER_ACTION_LOG_RES_ERROR = "log/api/v1.0/log_res_error";

    /// <summary>
    /// 日志
    /// </summary>
    public const string USER_ACTION_SEND_APP_NAVIGATE_AD_LOG = "log/api/v1.0/log_app_navigate_ad";

    /// <summary>
    /// 日志
    /// </summary>
    public const string USER_ACTION_SEND_USER_FIRST_CLICK_APP_NAVIGATE_FROM_CAROUSEL_LOG = "log/api/v1.0/log_first_click_app_navigate_from_carousel";

    /// <summary>
    /// 日志
    /// </summary>
    public const string USER_ACTION_SEND_USER_FIRST_JUMP_APP_NAVIGATE_FROM_CAROUSEL_LOG = "log/api/v1.0/log_first_jump_app_navigate_from_carousel";

    /// <summary>
    /// 日志
    /// </summary>
    public const string USER_ACTION_SEND_USER_CLICK_JIANG_BTN = "log/api/v1.0/log_click_jiang_btn";

    /// <summary>
    /// 注册日志（1.1.0）
    /// </summary>
    public const string USER_ACTION_SEND_REGISTER_LOG_V110 = "log/api/v1.0/log_register_v110";

    /// <summary>
    /// 分享回调
    /// </summary>
    public const string USER_ACTION_SHARE_REWARD = "game/api/v1.0/share/sharereward";

    /// <summary>
    /// 获取跳转列表
    /// </summary>
    public const string USER_ACTION_GET_APP_NAVIGATE_INFO = "game/api/v1.0/get_app_navigate_info";

    /// <summary>
    /// 获取跳转列表v11
    /// </summary>
    public const string USER_ACTION_GET_APP_NAVIGATE_INFO_v11 = "game/api/v1.1/get_app_navigate_info";

    /// <summary>
    /// 获取跳转列表
    /// </summary>
    public const string USER_ACTION_UPDATE_CHANNEL_INFO = "game/api/v1.0/update_channel_info";

    /// <summary>
    /// 上报分享群逻辑（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_UPDATE_GROUP_SHARE_INFO = "game/api/v1.0/share/update_group_share_info";

    /// <summary>
    /// 获取宣传信息 （调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_GROUP_SHARE_INFO = "game/api/v1.0/share/get_group_share_info";

    /// <summary>
    /// 领取宣传信息 （调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_GROUP_SHARE_REWARD = "game/api/v1.0/share/get_group_share_reward";

    /// <summary>
    /// 解雇manager （调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FIRE_MANAGER = "game/api/v1.0/manager/fire_manager";

    /// <summary>
    /// 发放manager 奖励（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GIVE_MANAGER_REWARD = "game/api/v1.0/manager/give_manager_reward";

    /// <summary>
    /// 获取CEO相关的数据（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_CEO_DATA = "game/api/v1.0/manager/fetch_ceo_data";

    /// <summary>
    /// CEO辞职（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_RESIGN_CEO = "game/api/v1.0/manager/resign_manager_ceo";

    /// <summary>
    /// 检查manager event（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_CHECK_MANAGER_EVENT = "game/api/v1.0/manager/check_manager_event";

    /// <summary>
    /// 获取商城详情（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_SHOP = "game/api/v1.0/shop/fetch_shop";

    /// <summary>
    /// 请求购买道具（调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_BUY_SHOP_ITEM = "game/api/v1.0/shop/buy_shop_item";

    /// <summary>
    /// 进行留存献祭(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_SACRIFICE_WITH_RETAIN_WEIGHT = "game/api/v1.0/sacrifice/sacrifice_with_retain_weight";

    /// <summary>
    /// 进行留存献祭(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_SACRIFICE_WITH_RETAIN_WEIGHT_V110 = "game/api/v1.0/sacrifice/sacrifice_with_retain_weight_v110";

    /// <summary>
    /// 获取加速到当前的价格(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_FAST_MAIL_SPEED_COST = "game/api/v1.0/fast_mail/fetch_fast_mail_speed_cost";

    /// <summary>
    /// 加速邮差(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FAST_MAIL_SPEED = "game/api/v1.0/fast_mail/speed_fast_mail";

    /// <summary>
    /// manager事件（直接getAward）(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_REQUEST_REWARD = "game/api/v1.0/manager/request_reward";

    /// <summary>
    /// apollo礼包的请求(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_CHECK_GAIN_GONGZHONGHAO_GIFT = "game/api/v1.0/gift/gain_gongzhonghao_gift";

    /// <summary>
    /// 登录送礼(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GAIN_LOGIN_REWARD = "game/api/v1.0/login/gain_login_reward";

    /// <summary>
    /// 领取引导奖励(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GAIN_GUIDE_REWARD = "game/api/v1.0/guide/gain_guide_reward";

    /// <summary>
    /// 领取卷的奖励(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_TICKET_REWARD = "game/api/v1.0/ticket/get_ticket_reward";

    /// <summary>
    /// 用户数据足迹(大年三十) 1.1.0
    /// </summary>
    public const string USER_ACTION_SEND_USER_DATA_TRACE_NEW_LOG_V11 = "log/api/v1.1/log_user_data_trace_new";

    /// <summary>
    /// 金币数量(大年三十)
    /// </summary>
    public const string USER_ACTION_LOG_USER_MONEY_CHANGE = "log/api/v1.0/log_user_money_change";

    /// <summary>
    /// CEO辞职(立刻) （调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FORCE_RESIGN_CEO = "game/api/v1.0/manager/force_resign_manager_ceo";

    /// <summary>
    /// 获取日常任务列表(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_DAILY_TASK_LIST = "game/api/v1.0/daily_task/fetch_daily_task_list";

    /// <summary>
    /// 领取绩点(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_DAILY_TASK_REWARD = "game/api/v1.0/daily_task/get_daily_task_reward";

    /// <summary>
    /// 登陆送礼(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GAIN_LOGIN_REWARD_V110 = "game/api/v1.0/login/gain_login_reward_v110";

    /// <summary>
    /// 获取日常任务列表(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_DAILY_MISSION_LIST = "game/api/v1.0/daily_mission/fetch_daily_mission_list";

    /// <summary>
    /// 获取日常任务列表(调用方：client，作用范围：App端） 1.3.0
    /// </summary>
    public const string USER_ACTION_FETCH_DAILY_MISSION_LIST_V130 = "game/api/v1.0/daily_mission/fetch_daily_mission_list_v130";

    /// <summary>
    /// 领取绩点(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_DAILY_MISSION_REWARD = "game/api/v1.0/daily_mission/get_daily_mission_reward";

    /// <summary>
    /// 获取在线奖励(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_FETCH_ONLINE_DATA = "game/api/v1.0/online_reward/fetch_online_data";

    /// <summary>
    /// 领取绩点(调用方：client，作用范围：App端）
    /// </summary>
    public const string USER_ACTION_GET_ONLINE_REWARD = "game/api/v1.0/online_reward/get_online_reward";

    // ==================== 骁卡届活动 请求服务器接口 ====================
    /// <summary>
    /// xk凯发活动 请求服务器接口
    /// </summary>
    public const string XK_KF_ACTION_GET_LOGIN_INFO = "game/api/v1.0/xk_kf/get_login_info";

    /// <summary>
    /// Paths in this group are relative, with no leading slash, and all share the
    /// game/api/v1.0/xk_kf/ prefix; only the last segment tells them apart, and as plain strings a
    /// mistyped segment still compiles.
    /// </summary>
    public const string XK_KF_ACTION_GET_USER_INFO = "game/api/v1.0/xk_kf/get_user_info";

    /// <summary>
    /// The xk group below also has get_reward_info; this one resolves under xk_kf, so choosing the
    /// wrong constant reaches the other group's route with the same last segment.
    /// </summary>
    public const string XK_KF_ACTION_GET_REWARD_INFO = "game/api/v1.0/xk_kf/get_reward_info";

    /// <summary>
    /// Applying and creating an application are separate paths, user_apply and user_create_apply,
    /// in both the xk_kf and xk groups.
    /// </summary>
    public const string XK_KF_ACTION_USER_APPLY = "game/api/v1.0/xk_kf/user_apply";

    public const string XK_KF_ACTION_USER_CREATE_APPLY = "game/api/v1.0/xk_kf/user_create_apply";

    /// <summary>
    /// Here the constant name matches the path's last segment, fetch_reward, unlike the xk
    /// counterpart XK_ACTION_GET_FETCH_REWARD.
    /// </summary>
    public const string XK_KF_ACTION_FETCH_REWARD = "game/api/v1.0/xk_kf/fetch_reward";

    /// <summary>
    /// The same get_my_rank segment exists under xk, so the two rank paths differ only by xk_kf
    /// versus xk.
    /// </summary>
    public const string XK_KF_ACTION_GET_MY_RANK = "game/api/v1.0/xk_kf/get_my_rank";

    /// <summary>
    /// The test_ paths here keep the live prefix game/api/v1.0/xk_kf/, so only the test_ start of
    /// the last segment sets them apart, not the game/api/test/ prefix the TEST_ACTION constants
    /// use.
    /// </summary>
    public const string XK_KF_ACTION_TEST_GROUP = "game/api/v1.0/xk_kf/test_group";

    public const string XK_KF_ACTION_TEST_END = "game/api/v1.0/xk_kf/test_end";

    /// <summary>
    /// The xk_kf group ends here; it has no random_name or get_reward_config path, both of which
    /// only the xk group defines.
    /// </summary>
    public const string XK_KF_ACTION_TEST_CLEAR = "game/api/v1.0/xk_kf/test_clear";

    // 骁卡届活动 请求服务版 culture
    public const string XK_ACTION_USER_APPLY = "game/api/v1.0/xk/user_apply";

    /// <summary>
    /// The xk group uses get_info where the xk_kf group has get_login_info and get_user_info, so
    /// the two sets do not map one to one.
    /// </summary>
    public const string XK_ACTION_GET_INFO = "game/api/v1.0/xk/get_info";

    /// <summary>
    /// Same last segment as XK_KF_ACTION_GET_REWARD_INFO; only the xk versus xk_kf segment
    /// separates them.
    /// </summary>
    public const string XK_ACTION_GET_REWARD_INFO = "game/api/v1.0/xk/get_reward_info";

    public const string XK_ACTION_USER_CREATE_APPLY = "game/api/v1.0/xk/user_create_apply";

    /// <summary>
    /// The general random-name path is USER_ACTION_GET_USER_RANDOM_NAME under game/api/v1.0/user/
    /// ending in get_user_random_name, a different route from this one.
    /// </summary>
    public const string XK_ACTION_RANDOM_NAME = "game/api/v1.0/xk/random_name";

    /// <summary>
    /// An xk-only path with no xk_kf counterpart.
    /// </summary>
    public const string XK_ACTION_GET_REWARD_CONFIG = "game/api/v1.0/xk/get_reward_config";

    /// <summary>
    /// The name carries a GET_ prefix but the path ends in plain fetch_reward, the same segment
    /// XK_KF_ACTION_FETCH_REWARD uses under xk_kf, so match server routes by path rather than by
    /// constant name.
    /// </summary>
    public const string XK_ACTION_GET_FETCH_REWARD = "game/api/v1.0/xk/fetch_reward";

    /// <summary>
    /// Counterpart of XK_KF_ACTION_GET_MY_RANK, differing only in the xk segment.
    /// </summary>
    public const string XK_ACTION_GET_MY_RANK = "game/api/v1.0/xk/get_my_rank";

    /// <summary>
    /// test_apply exists only in this group; the xk_kf test set has just test_group, test_end and
    /// test_clear.
    /// </summary>
    public const string XK_ACTION_TEST_APPLY = "game/api/v1.0/xk/test_apply";

    /// <summary>
    /// Same test_group segment as in the xk_kf group, but under xk.
    /// </summary>
    public const string XK_ACTION_TEST_GROUP = "game/api/v1.0/xk/test_group";

    public const string XK_ACTION_TEST_END = "game/api/v1.0/xk/test_end";

    public const string XK_ACTION_TEST_CLEAR = "game/api/v1.0/xk/test_clear";


    //==================跑马灯二期=========================
    //请求跑马灯数据更新
    public const string USER_ACTION_UPDATE_HEADLINE_INDEX = "game/api/v1.0/headline/update_index";


    //==================邮件=========================
    //请求邮件列表
    public const string USER_ACTION_GET_MAIL_LIST = "game/api/v1.0/mail/get_mail_list";
    //请求阅读一封邮件
    public const string USER_ACTION_READ_MAIL = "game/api/v1.0/mail/read_mail";
    //请求删除一封邮件
    public const string USER_ACTION_DELETE_MAIL = "game/api/v1.0/mail/delete_mail";
    //一键获取所有奖励
    public const string USER_ACTION_ONE_KEY_MAIL = "game/api/v1.0/mail/one_key_mail";
}
