/*
 * Static game settings with built-in defaults, some of which UnpackWithData overwrites from a
 * server JSON object. Only keys present in that object are applied; absent keys keep the current
 * value.
 */
using Newtonsoft.Json.Linq;

public static class GameGlobal
{
    /// <summary>请求主URL</summary>
    public static string requestUrl { get; private set; } = System.Environment.GetEnvironmentVariable("GAME_REQUEST_URL") ?? "https://game.example/";

    /// <summary>
    /// Static initializers run in textual order, so requestUrl is set before this value is built,
    /// and it is built only once.
    /// </summary>
    public static string checkForceUpgradeUrl { get; private set; } = requestUrl + "check_force_upgrade.php";
    /// <summary>解锁的怪物-广告因子</summary>
    public static int adUnlockMonster { get; private set; } = 0;
    /// <summary>献祭CD-广告因子</summary>
    public static int sacrificeCdTime { get; private set; } = GameConst.HEAVEN_CD_TIME; //3小时*60分钟*60秒
    /// <summary>献祭前多少灵魂</summary>
    public static BigNumber soulBeforeSacrifice = BigNumber.one;
    /// <summary>服务器版本号</summary>
    public static string serverVersion { get; private set; } = "";

    public static int loginRewardOpen { get; private set; } = 0;

    public static bool check_match_guide { get; set; } = false;

    public static string customerServiceText { get; private set; } = "";
    /// <summary>离线时间-公式</summary>
    public static int offline_time { get; set; } = 0;

    public static int breakthroughGuideMonsterId { get; set; } = 0;


    #region 服务器配置
    /// <summary> 控制开发环境变量的开启 </summary>
    public static bool devOpen { get; set; } = false;

    #endregion
    
    /// <summary>
    /// Reads only these six keys. check_match_guide, offline_time, breakthroughGuideMonsterId and
    /// soulBeforeSacrifice are not touched here. Values are converted with JToken explicit casts.
    /// </summary>
    public static void UnpackWithData(JObject data)
    {
        
        if (data.TryGetValue("ad_unlock_monster", out var ad_unlock_monster))
        {
            adUnlockMonster = (int) ad_unlock_monster;
        }

        if (data.TryGetValue("heaven_cd_time", out var heaven_cd_time))
        {
            // Replaces the GameConst.HEAVEN_CD_TIME default.
            sacrificeCdTime = (int) heaven_cd_time;
        }

        if (data.TryGetValue("server_version", out var server_version))
        {
            serverVersion = (string) server_version;
        }

        if (data.TryGetValue("login_reward_open", out var login_reward_open))
        {
            loginRewardOpen = (int) login_reward_open;
        }

        if (data.TryGetValue("customer_text", out var customer_text))
        {
            customerServiceText = (string) customer_text;
        }
        
        #region 服务器开发配置

        if (data.TryGetValue("dev_open", out var dev_open))
        {
            devOpen = (bool) dev_open;
        }
        
        #endregion
    }
}
