/*
 * Checks at startup whether the server requires an upgrade before loading begins. It sends the
 * version, device type and channel "0". A positive need_upgrade opens the force-upgrade dialog,
 * and loading is never started. Otherwise the loading action runs once. Network failures are
 * retried, and after three failed attempts loading starts anyway.
 */
using Belsaro;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;

public class VersionUpdatemanager : Singleton<VersionUpdatemanager>
{
    private int _retry_times = 3;
    private Action _start_loading;
     
    public void CheckForceUpgrade(Action start_loading)
    {
        _start_loading = start_loading;
        // The counter is reset so that each new check gets its own three attempts.
        _retry_times = 3;
        GameService.CheckForceUpgrade(new
        {
            version = VersionConfig.Instance.version,
            type = Platform.getDeviceType(),
            channel_id = "0"
        }, OncheckForceUpgrade, RecheckForceUpgrade);
    }

    private void OncheckForceUpgrade(JObject data)
    {
        JToken value;
        // If the reply has no need_upgrade field, neither the dialog nor the loading action
        // happens.
        if (data.TryGetValue("need_upgrade", out value))
        {
            int need_upgrade = (int)value;

            if (need_upgrade > 0)
            {
                string uprade_url = (string)data.GetValue("upgrade_url");
                string path = PathUtils.GetUIPrefabPath("Common/ForceUpgradeUIDialog");
                GameObject go = GameObject.Instantiate(AssetManager.getInstance().loadSync(path) as GameObject);
                go.name = "ForceUpgradeUIDialog";
                go.AddComponentIfNeeded<ForceUpgradeUIDialog>();
                go.SetActive(false);
                PopUpManager.Instance.AddPopUp(ForceUpgradeUIDialog.Instance, false, new { upgrade_url = uprade_url }, true, smooth_time: 0.5f);
            }
            else
            {
                _start_loading?.Invoke();
                // The action is cleared so that it runs at most once per check.
                _start_loading = null;
            }
        }
    }

    private void RecheckForceUpgrade(JObject data)
    {
        // Counting down from 3, the first failure leaves 2 and retries, the second leaves 1 and
        // retries, and the third reaches 0 and proceeds to loading.
        _retry_times--;

        if (_retry_times <= 0)
        {
            _start_loading?.Invoke();
            _start_loading = null;
            return;
        }

        GameService.CheckForceUpgrade(new
        {
            version = VersionConfig.Instance.version,
            type = Platform.getDeviceType(),
            channel_id = "0"
        }, OncheckForceUpgrade, RecheckForceUpgrade);
    }

}
