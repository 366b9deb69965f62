/*
 * Loading scene that plays a dragon animation, optionally runs a forced-upgrade check, then loads
 * the common asset modules while filling a progress bar. When loading finishes, custom login mode
 * or an empty platform UUID leads to the login scene. Otherwise it logs in with that UUID and
 * replaces the current scene with the main scene once login succeeds.
 */
using System;
using Belsaro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingUIScene : UIBinderGenerator.LoadingUISceneGen {
    
    private float AVATAR_X_MAX = 563f;
    private int assetsCountMax;
    private int assetsCountCurrent;
    public static LoadingUIScene Instance { get; private set; }

    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    public static void Load() {
        string strPath = PathUtils.GetUIPrefabPath("Loading/LoadingUIScene");
        // The scene object is created inactive, named, and with the component attached.
        GameObject obj = GameObject.Instantiate(AssetManager.getInstance().loadSync(strPath) as GameObject);

        obj.name = "LoadingUIScene";
        obj.AddComponentIfNeeded<LoadingUIScene>();
        obj.SetActive(false);
    }

    public override void OnShowScene(object param = null)
    {
        base.OnShowScene(param);

        c_node_dragon.transform.Find("MonsterSpine_8").GetComponent<MonsterSpine>().PlayAnimation();

        if (GameRunner.Instance.EnableUpdatePatch) {
            InitCheckVersionUpdate();
        } else {
            StartLoading();
        }
    }

    private void InitCheckVersionUpdate() {
        // StartLoading is passed as the continuation, so loading begins only when the version
        // check calls it back.
        VersionUpdatemanager.Instance.CheckForceUpgrade(StartLoading);
    }

    private void StartLoading() {
        // Progress only sets the fill image, not the percentage text.
        CommonAssetLoaderManager.Instance.LoadModules(OnLoadFinished, prg => UpdateProgressBar(prg));
    }

    private void OnLoadFinished() {
        InitializeModules();
        if (GameRunner.Instance.CustomLoginMode) {
            SceneManager.getInstance().replaceScene(LoginUIScene.Instance);
        } else {
            var telradexUUID = PlatformHelper.GetTelradexUUID();
            if (string.IsNullOrWhiteSpace(telradexUUID)) {
                SceneManager.getInstance().replaceScene(LoginUIScene.Instance);
            } else {
                // The success lambda is the only path to the main scene here.
                LoginManager.Instance.Login(telradexUUID, "", () => {
                    SceneManager.getInstance().replaceScene(MainUIScene.Instance);
                });
            }
        }
    }

    private void InitializeModules() {
    }

    public void RestartApplication() {
    }

    public float UpdateProgressBar(float progress)
    {
        c_image_progress_bar_fill.fillAmount = progress;
        return progress;
    }
    public void UpdateProgressText(float prg) {
        // Rounds up: 0.001 shows 1%, and 0.999 shows 100%.
        c_text_progress_value.text = Mathf.CeilToInt(prg * 100) + "%";
    }

    void UpdateAvatarPosition(float prg) {
    }

    public void SetTips(string text) {
        // Turns literal backslash-n sequences in the text into real line breaks.
        c_text_tips.text = text.Replace("\\n", "\n");
    }
}
