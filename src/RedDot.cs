/*
 * A notification dot registers itself once with RedDotManager, shows or hides its GameObject,
 * optionally posts the new state to the manager, and unregisters when destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedDot : MonoBehaviour
{
    public RedDotType type;

    public List<RedDotType> observeTypeList;

    bool _registed = false;

    void _checkRegist()
    {
        if (!_registed)
        {
            RedDotManager.getInstance().regist(this);
            _registed = true;
        }
    }

    public void Awake()
    {
        _checkRegist();

    }

    /// <summary>
    /// show also registers because Unity does not call Awake on an inactive object, so show can run
    /// first.
    /// </summary>
    public void show(bool value, bool update = true)
    {
        _checkRegist();
        this.gameObject.SetActive(value);
        if (update)
        {
            RedDotManager.getInstance().postEvent(this, value);
        }
    }
    public void OnDestroy()
    {
        RedDotManager.getInstance().unregist(this);
    }
  
}
