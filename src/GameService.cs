/*
 * Sends game requests to the server as signed form posts and routes each reply to a success or
 * failure callback. JsonPost turns an anonymous parameter object into form fields, adds the
 * session key when one is set, signs the fields and shows the waiting overlay until a reply or
 * error arrives. A reply counts as success only when its "succ" field is 1. On failure the
 * caller's fail callback runs if one is given; otherwise the server message is shown as an alert.
 * CheckForceUpgrade uses the same form building, but it has no signing, session key, overlay or
 * succ check; only a reply that is not JSON fails.
 */
using Belsaro;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Reflection;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

public class GameService
{
    /// <summary>
    /// Only read in this class: when it is non-null, every JsonPost includes it as "session_key"
    /// before signing, so the sign covers it.
    /// </summary>
    private static string _sessionKey;

    private static string _userOpenId;

    public static void SetUserOpenId(string openId)
    {
        _userOpenId = openId;
    }

    public static void JsonPost(string actionName, object paramData, Action<JObject> successCallback = null, Action<JObject> failCallback = null, bool showWaitingUI = true)
    {
        if (showWaitingUI)
        {
            NetWaitingUI.Instance.Show();
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        if (paramData != null)
        {
            // Each public property of the parameter object becomes one form field with its string
            // value. Every property value must be non-null, because ToString is called on it.
            PropertyInfo[] properties = paramData.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                dict.Add(propertyInfo.Name, propertyInfo.GetValue(paramData, null).ToString());
            }
        }

        if (_sessionKey != null)
        {
            dict["session_key"] = _sessionKey;
        }

        // Signing must come after session_key is added, because the sign is built from the final
        // field set.
        AddRequestSign(ref dict);
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> item in dict)
        {
            form.AddField(item.Key, item.Value);
        }

        // The openid is sent in the query string rather than the form, so it is not part of the
        // sign.
        string url = GameGlobal.requestUrl + actionName + "?openid=" + _userOpenId;
        Debug.Log("url=" + url);

        HttpService.Instance.Post(url, form, resultContent =>
        {
            // The overlay is hidden before parsing, so it also closes when the reply turns out to
            // be malformed.
            if (showWaitingUI)
            {
                NetWaitingUI.Instance.Hide();
            }

            JObject data = null;
            try
            {
                JObject result = JsonConvert.DeserializeObject(resultContent) as JObject;
                // Data is taken before the succ check. If "data" is missing or is not an object,
                // it stays null and the success callback receives null.
                data = result["data"] as JObject;
                int succ = (int)result["succ"];
                string msg = (string)result["msg"];

                // On failure, the fail callback receives the whole reply, including succ and msg.
                // The automatic alert appears only when no fail callback was given.
                if (succ != 1)
                {
                    Debug.Log(string.Format("succ = {0}, action={1}, msg={2}", succ, actionName, msg));
                    LogUtils.LogServerError(succ, actionName, msg);

                    if (failCallback != null)
                    {
                        failCallback(result);
                    }
                    else
                    {
                        Prompt.AutoAlert(msg);
                    }

                    return;
                }
            }
            catch (Exception exc)
            {
                // JSON parse errors or a missing or non-integer "succ" end up here. The fail
                // callback gets a synthetic reply with succ -1, and no alert is shown.
                if (failCallback != null)
                {
                    failCallback(CreateErrorJson(exc.Message));
                }

                Debug.LogErrorFormat("JsonPost Process result:{0}", exc.StackTrace);
                return;
            }

            if (successCallback != null)
            {
                successCallback(data);
            }
        }, error_message =>
        {
            // On a transport error with no fail callback, only the overlay is closed and the user
            // sees nothing.
            if (showWaitingUI)
            {
                NetWaitingUI.Instance.Hide();
            }

            if (failCallback != null)
            {
                failCallback(CreateErrorJson(error_message));
            }
        });
    }

    /// <summary>
    /// Builds the sign from the fields sorted by key, skipping "name". For example, {b=2, a=1}
    /// becomes "a=1&amp;b=2", the secret is appended, and the MD5 hash in upper case is added as
    /// "sign".
    /// </summary>
    private static void AddRequestSign(ref Dictionary<string, string> param_dict)
    {
        string str = "";
        string secret = "YOUR_REQUEST_SIGN_SECRET";
        List<string> keys = param_dict.Keys.ToList();
        keys.Sort();
        foreach (string key in keys)
        {
            if (key == "name")
            {
                continue;
            }

            str = str + key + "=" + param_dict[key] + "&";
        }

        str = str.TrimEnd('&');
        str = str + secret;
        param_dict.Add("sign", MathUtil.MD5(str).ToUpper());
    }

    /// <summary>
    /// Has the same shape as a server reply, with succ -1, so fail callbacks can read "msg" the
    /// same way for local and server errors.
    /// </summary>
    private static JObject CreateErrorJson(string msg)
    {
        JObject result = new JObject();
        result["data"] = null;
        result["msg"] = msg;
        result["succ"] = -1;
        return result;
    }

    public static void CheckForceUpgrade(object paramData, Action<JObject> successCallback, Action<JObject> failCallback = null)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        if (paramData != null)
        {
            PropertyInfo[] properties = paramData.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                dict.Add(propertyInfo.Name, propertyInfo.GetValue(paramData, null).ToString());
            }
        }

        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> item in dict)
        {
            form.AddField(item.Key, item.Value);
        }

        HttpService.Instance.Post(GameGlobal.checkForceUpgradeUrl, form, resultContent =>
        {

            JObject result;
            try
            {
                result = JsonConvert.DeserializeObject(resultContent) as JObject;
            }
            catch (Exception exc)
            {
                failCallback?.Invoke(CreateErrorJson(exc.Message));
                return;
            }

            // The success callback receives the whole parsed reply, not just "data", and is called
            // whatever JSON the reply holds; a reply that is not JSON goes to the fail callback.
            successCallback?.Invoke(result);
        }, error_message =>
        {
            failCallback?.Invoke(CreateErrorJson(error_message));
        });
    }
}
