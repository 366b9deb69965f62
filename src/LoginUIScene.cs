/*
 * Login screen that passes the trimmed account text and the password to LoginManager. Once login
 * and data processing complete, it replaces the current scene with MainUIScene. A separate button
 * deletes all encrypted local save data.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsaro;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class LoginUIScene : UIBinderGenerator.LoginUISceneGen
{
    public static LoginUIScene Instance { get; private set; }

    protected override void OnAwake()
    {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy()
    {
        Instance = null;
        base.OnDestroy();
    }

    protected override void _OnClickButton_delete_save()
    {
        base._OnClickButton_delete_save();
        EncryptLocalSave.DeleteAll();
    }

    protected override void _OnClickButton_login()
    {
        base._OnClickButton_login();
        string uid = c_input_passport.text.Trim();
        string password = c_input_password.text;
        // An account left empty after trimming is ignored, but an empty password is still passed
        // on.
        if (string.IsNullOrEmpty(uid))
        {
            return;
        }

        LoginManager.FromInstance().Login(uid, password, OnLoginAndProcessComplete);
    }

    void OnLoginAndProcessComplete()
    {
        SceneManager.getInstance().replaceScene(MainUIScene.Instance);
    }

}
