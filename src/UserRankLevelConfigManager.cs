/*
 * Manages rank rows from "cfg_user_rank_level" and finds the rank that follows a given one by id.
 */
using Belsaro;

public class UserRankLevelConfigManager : GameConfigManager<int, UserRankLevelConfig>
{
    /// <summary>
    /// Scans ConfigMap for the entry whose id is cur_rank.id + 1, so id 5 finds 6; returns null for
    /// a null input or when no such id exists, as at the top rank.
    /// </summary>
    public UserRankLevelConfig GetNextRank(UserRankLevelConfig cur_rank)
    {
        if (cur_rank == null)
            return null;
        UserRankLevelConfig rankConfig = null;
        int nextRank = cur_rank.id + 1;
        foreach (var value in ConfigMap)
        {
            var item = value.Value;
            if (item != null && item.id == nextRank)
            {
                rankConfig = item;
                break;
            }
        }

        return rankConfig;
    }
    
    #region static method
    public static UserRankLevelConfigManager Instance
    {
        get
        {
            return Singleton<UserRankLevelConfigManager>.Instance;
        }
    }
    public static UserRankLevelConfigManager getInstance()
    {
        return Singleton<UserRankLevelConfigManager>.Instance;
    }
    #endregion
    
    public UserRankLevelConfigManager() : base("cfg_user_rank_level")
    {
    }
}
