/*
 * Keeps red-dot indicators in step with game state. UI listeners register under an integer id, and
 * a scheduler created in the constructor calls _AutoCheck at a fixed interval to recompute every
 * auto-checked listener. Each id maps to one rule in _DoCheck: affordable tech, a challengeable
 * monster, a ready sacrifice, or a stored new-badge flag. The result is pushed to the listener
 * through SetRedDotShow. Check runs the same rule for one id on demand, including listeners
 * registered without auto-check. SwitchDotState sets the state directly without evaluating any
 * rule.
 */
using System;
using System.Collections.Generic;
using Belsaro;

public class RedDotCheckManager : Singleton<RedDotCheckManager>
{
    private const string RED_DOT_CHECK_SCHEDULER_KEY = "SCHEDUER_KEY_RED_DOT_CHECK";
    /// <summary>
    /// Read only when the constructor creates the scheduler, so changing it afterwards does not
    /// affect the running check.
    /// </summary>
    private static float CHECK_RED_DOT_INTERVAL = 2.0f; //检测间隔
    /// <summary>
    /// Subset of _listener_dict holding only the listeners registered with auto_check; these are
    /// the only ones _AutoCheck visits.
    /// </summary>
    private Dictionary<int, List<IRedDotListener>> _listener_dict_auto_check = new Dictionary<int, List<IRedDotListener>>();
    /// <summary>
    /// Every registered listener per id; used by Check and SwitchDotState.
    /// </summary>
    private Dictionary<int, List<IRedDotListener>> _listener_dict = new Dictionary<int, List<IRedDotListener>>();

    public RedDotCheckManager()
    {
        SingletonBehaviour<Scheduler>.Instance.CreateScheduler(RED_DOT_CHECK_SCHEDULER_KEY, _AutoCheck, 0, 0, CHECK_RED_DOT_INTERVAL);
    }

    ~RedDotCheckManager()
    {
        // Runs as a finalizer, so the scheduler entry is removed only when the garbage collector
        // collects this instance, not at a predictable time.
        SingletonBehaviour<Scheduler>.Instance.Unregister(RED_DOT_CHECK_SCHEDULER_KEY);
    }

    //注册红点监听
    public void Register(int name, IRedDotListener listener, bool auto_check = true)
    {
        List<IRedDotListener> listeners;
        if (_listener_dict.TryGetValue(name, out listeners) == false)
        {
            listeners = new List<IRedDotListener>();
            _listener_dict.Add(name, listeners);
        }
        // A second registration of the same listener under the same id is ignored, even with a
        // different auto_check. A listener first added without auto-check therefore cannot be
        // moved into auto-check by registering again.
        if (listeners.Contains(listener))
        {
            return;
        }
        listeners.Add(listener);
        if (auto_check)
        {
            List<IRedDotListener> check_listeners;
            if (_listener_dict_auto_check.TryGetValue(name, out check_listeners) == false)
            {
                check_listeners = new List<IRedDotListener>();
                _listener_dict_auto_check.Add(name, check_listeners);
            }
            if (check_listeners.Contains(listener))
            {
                return;
            }
            check_listeners.Add(listener);
        }
    }

    /// <summary>
    /// Removes every listener for the id from both dictionaries; there is no removal of a single
    /// listener, and an unknown id does nothing.
    /// </summary>
    public void UnRegister(int name)
    {
        if (_listener_dict.ContainsKey(name))
        {
            _listener_dict.Remove(name);
        }
        if (_listener_dict_auto_check.ContainsKey(name))
        {
            _listener_dict_auto_check.Remove(name);
        }
    }

    //检测
    public void Check(int name)
    {
        List<IRedDotListener> listeners;
        if (_listener_dict.TryGetValue(name, out listeners) == false)
        {
            return;
        }
        // Unlike _AutoCheck, this also covers listeners registered with auto_check false.
        foreach (IRedDotListener listener in listeners)
        {
            _DoCheck(name, listener);
        }
    }

    //状态切换
    public void SwitchDotState(int name, bool state)
    {
        List<IRedDotListener> listeners;
        if (_listener_dict.TryGetValue(name, out listeners) == false)
        {
            return;
        }
        foreach (IRedDotListener listener in listeners)
        {
            listener.SetRedDotShow(state);
        }
    }

    #region inner function

    private void _AutoCheck()
    {
        foreach (KeyValuePair<int, List<IRedDotListener>> pair in _listener_dict_auto_check)
        {
            foreach (IRedDotListener listener in pair.Value)
            {
                _DoCheck(pair.Key, listener);
            }
        }
    }

    private void _DoCheck(int name, IRedDotListener listener)
    {
        // For ids not listed here, the listener is left untouched and can only be driven through
        // SwitchDotState.
        switch (name)
        {
            case (int)RedDotCheckName.MAIN_UI_TECH:
                listener.SetRedDotShow(_CheckMainUI_Tech());
                break;
            case (int)RedDotCheckName.MAIN_UI_MONSTER:
                listener.SetRedDotShow(_CheckMainUI_Challenge());
                break;
            case (int)RedDotCheckName.MAIN_UI_SACRIFICE:
                listener.SetRedDotShow(_CheckMainUI_Sacrifice());
                break;
            case (int)RedDotCheckName.MAIN_UI_BADGE:
                listener.SetRedDotShow(_CheckMainUI_Badge());
                break;
            default:
                break;
        }
    }

    private bool _CheckMainUI_Tech()
    {
        List<MoneyTechConfig> showingTechList = new List<MoneyTechConfig>();

        // The list is filled by ref. The dot shows as soon as any remaining tech is affordable
        // with current money.
        TechUtils.GetRemainingTechList(ref showingTechList);

        for (int i = 0; i < showingTechList.Count; i++)
        {
            MoneyTechConfig config = showingTechList[i];

            BigNumber techPrice = TechUtils.GetTechPrice(config);

            if (UserUtils.IsMoneyEnough(techPrice))
            {
                return true;
            }
        }

        return false;
    }
    private bool _CheckMainUI_Challenge()
    {
        List<bool> isAbleList = ChallengeUtils.GetMonsterAbleToChallenge();
        foreach (bool isAble in isAbleList)
        {
            if (isAble)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Uses the same threshold rule as the sacrifice page: the fixed first threshold when times is
    /// 0, the derived one otherwise.
    /// </summary>
    private bool _CheckMainUI_Sacrifice()
    {
        SacrificeInfoComponent sacrificeInfo = SacrificeUtils.GetSacrificeInfo();

        bool isTimePassed = SacrificeUtils.GetNextTimeRemains() <= 0;

        BigNumber sacrificeNeedCount;
        if (sacrificeInfo.times == 0)
        {
            sacrificeNeedCount = new BigNumber(GameConst.FIRST_HEAVEN_COUNT, GameConst.FIRST_HEAVEN_UNIT);
        }
        else
        {
            sacrificeNeedCount = SacrificeUtils.CalcHistoryMoneyNeededForSacrifice();
        }
        bool isEnoughMoney = UserUtils.IsHistoryMoneyEnough(sacrificeNeedCount); //魔晶足够

        return isTimePassed && isEnoughMoney;
    }
    private bool _CheckMainUI_Badge()
    {
        // Shown when the string stored under this user's open id plus the badge suffix is
        // non-empty and not just whitespace.
        if (string.IsNullOrWhiteSpace(LocalSave.GetString(UserUtils.GetOpenId() + "_new_badge", "")))
        {
            return false;
        }
        return true;
    }

    #endregion
}
