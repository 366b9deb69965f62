/*
 * Boots the game from Awake: user trace, ad SDK, frame rate and sleep settings, logger, layers,
 * then the loading scene. After that it reacts to regained focus and to Escape in the Windows
 * editor.
 */
using Belsaro;
using UnityEngine;

// ReSharper disable Unity.PerformanceCriticalCodeInvocation

public class GameRunner : SingletonBehaviour<GameRunner>
{
    public bool OfflineMode;
    public bool CustomLoginMode;
    public bool EnableUpdatePatch = true;

    private void Awake()
    {
        Enter();
    }

    private void Enter()
    {
        LogUtils.LogUserTrace(NewUserTrace.Active_Game);
        InitSDK();
        
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Belsaro.Logger.Init();
        Singleton<LayerManager>.getInstance().resetLayers();

        LoadingUIScene.Load();
        Singleton<SceneManager>.getInstance().pushScene(LoadingUIScene.Instance, null, true);
        
        // The first access constructs EventStopLayerManager, which loads its prefab into the
        // layers reset above; this call then leaves the layer hidden.
        Singleton<EventStopLayerManager>.getInstance().SwitchState(false);
    }

    private void InitSDK()
    {
        AdManager.NativeInitialize();
    }

    private void OnApplicationFocus(bool isFocus)
    {
        // Offline rewards are checked each time focus returns, but only after login has finished.
        if (Contexts.sharedInstance.game.isLoginFinished == false)
        {
            return;
        }
        if (isFocus)
        {
            UserUtils.CheckOfflineReward();
        }
    }

    private void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKeyDown(KeyCode.Escape) &&
            Singleton<GuideManager>.Instance.IsAllNewbieGuideStepsCompleted())
        {
            PopUpManager.Instance.AddPopUp(ExitConfirmUIDialog.Instance);
        }

    }
}
