/*
 * Records which steps of each guide type are finished and starts guides run by behavior trees.
 * Progress is stored per user as a '|'-joined string. Initialize loads the saved steps for every
 * GuideType. Each Start*IfNeeded method checks completion and the shared isDuringGuide flag,
 * creates its tree prefab once, and enables it; OnGuideEnd clears the flag. Story dialogues and
 * operation guides show a dialog on the guide layer and listen for its end event, then pass the
 * finished config to a single pending callback. The newbie reward is fetched from the server; the
 * result sets a user flag and grants diamonds.
 */
using Belsaro;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.Events;

public class GuideManager : Singleton<GuideManager> {

    public GuideStep triggerStep { get; private set; } = new GuideStep(GuideStepType.Null, 0);

    // {guideType: [GuideStep]}
    public readonly Dictionary<GuideType, List<GuideStep>> completedStepsMap = new Dictionary<GuideType, List<GuideStep>>();

    /// <summary>
    /// Filled by InitGuideTree, one tree per guide type; a prefab without a BehaviorTree component
    /// leaves a null entry, which StartGuideTree treats as no tree.
    /// </summary>
    public readonly Dictionary<GuideType, BehaviorTree> behaviorTreeMap = new Dictionary<GuideType, BehaviorTree>();

    // 是否进入了某个引导（summon/sacrifice/...）
    public bool isDuringGuide { get; private set; } = false;

    // 剧情对话回调
    private UnityAction<GuideDialogueConfig> onDialogueComplete;

    // 操作引导回调
    private UnityAction<GuideOperationConfig> onOperationGuideComplete;

    /// <summary>
    /// Completion queries read the in-memory lists, so this must run before them; calling it again
    /// reloads every type from storage.
    /// </summary>
    public void Initialize() {
        InitCompletedStepsMap();
    }

    private void InitCompletedStepsMap() {
        // Enum.GetValues covers every declared GuideType, so each type gets a list even when
        // nothing was saved for it.
        foreach (GuideType guideType in Enum.GetValues(typeof (GuideType))) {
            InitCompletedGuideSteps(guideType);
        }
    }

    /// <summary>
    /// Creates and stores an empty list on first use, so callers get the shared live list and never
    /// null; changes made through it show up in later queries.
    /// </summary>
    public List<GuideStep> GetCompletedSteps(GuideType guideType) {
        if (!completedStepsMap.TryGetValue(guideType, out var steps)) {
            steps                        = new List<GuideStep>();
            completedStepsMap[guideType] = steps;
        }

        return steps;
    }

    private string GetKeyForGuideSaveData(GuideType guideType) {
        // The key holds the guide type number and the user's open id, so each account keeps
        // separate progress; for example, type 2 for open id abc gives guide_2_abc.
        return $"guide_{(int)guideType}_{UserUtils.GetOpenId()}";
    }

    public void InitCompletedGuideSteps(GuideType guideType) {
        var completedHistories = GetCompletedSteps(guideType);
        // Clearing first makes a reload replace the list instead of appending to it.
        completedHistories.Clear();

        // Splitting on '|' reverses the join in SaveGuideStep; a missing key still yields one
        // element, which goes to CreateFromString like any other.
        var histories = EncryptLocalSave.GetString(GetKeyForGuideSaveData(guideType), "").Split('|');

        foreach (var historyString in histories) {
            completedHistories.Add(GuideStep.CreateFromString(historyString));
        }
    }

    public void AddCompletedGuideStep(GuideType guideType, GuideStep step) {
        // Null-type steps are dropped before saving and logging.
        if (step.type == GuideStepType.Null) return;

        var completedSteps = GetCompletedSteps(guideType);
        // Duplicates are not checked; adding the same step twice stores and saves it twice.
        completedSteps.Add(step);

        // 记录新手引导进度
        SaveGuideStep(guideType);

        // Packs the three values into one number, type*1000000 + stepType*1000 + id; for example,
        // type 1, step type 2 and id 5 give 1002005. Values stay distinct only while id and step
        // type are below 1000.
        LogUtils.LogUserGuide((int)guideType * 1000000 + (int)step.type * 1000 + step.id);
    }

    public void SaveGuideStep(GuideType guideType) {
        var list = new List<string>();
        foreach (var step in GetCompletedSteps(guideType)) {
            list.Add(step.Serialized());
        }

        // The separator must match the Split in InitCompletedGuideSteps, so a serialized step must
        // not contain '|'.
        var value = string.Join("|", list);
        EncryptLocalSave.SetString(GetKeyForGuideSaveData(guideType), value);
    }

    /// <summary>
    /// Linear scan; a step matches only when both its type and its id are equal.
    /// </summary>
    public bool IsGuideStepCompleted(GuideType guideType, GuideStepType stepType, int stepId) {
        var completedSteps = GetCompletedSteps(guideType);
        foreach (var step in completedSteps) {
            if (step.type == stepType && step.id == stepId) return true;
        }

        return false;
    }

    public bool IsAllNewbieGuideStepsCompleted() {
        // A received reward counts as completion even when no Over step is stored locally.
        if (UserUtils.userEntity.isNewbieGuideRewardReceived) return true;
        // An Over step with id 0 marks the whole guide as finished.
        return IsGuideStepCompleted(GuideType.Newbie, GuideStepType.Over, 0);
    }

    public bool IsGuideCompleted(GuideType guideType) {
        return IsGuideStepCompleted(guideType, GuideStepType.Over, 0);
    }

    public BehaviorTree GetGuideBehaviorTree(GuideType guideType) {
        behaviorTreeMap.TryGetValue(guideType, out var behaviorTree);
        return behaviorTree;
    }

    private void InitGuideTree(GuideType guideType, string prefabName) {
        // Instantiates at most once per guide type; later calls reuse the cached tree.
        if (behaviorTreeMap.ContainsKey(guideType)) return;

        var path = PathUtils.GetPrefabPath("Function/" + prefabName);
        // The prefab is loaded synchronously and parented under the parent of GameRunner's
        // transform.
        var obj  = GameObject.Instantiate(
            AssetManager.Instance.loadSync<GameObject>(path),
            GameRunner.Instance.transform.parent);

        behaviorTreeMap[guideType] = obj?.GetComponent<BehaviorTree>();
    }

    public void InitNewbieGuideTree() {
        InitGuideTree(GuideType.Newbie, "NewbieGuideBehavior");
    }

    public void InitBreakthroughGuideTree() {
        InitGuideTree(GuideType.Breakthrough, "BreakthroughGuideBehavior");
    }

    public void InitSacrificeGuideTree() {
        InitGuideTree(GuideType.Sacrifice, "SacrificeGuideBehavior");
    }

    public void StartGuideTree(GuideType guideType) {
        var behaviorTree = GetGuideBehaviorTree(guideType);
        // Unity's bool conversion also treats a destroyed tree as absent; while the flag is set,
        // every Start*IfNeeded method returns early until OnGuideEnd runs.
        if (behaviorTree) {
            isDuringGuide             = true;
            behaviorTree.enabled = true;
        }
        else {
            isDuringGuide = false;
        }
    }

    // Callback after guide is over
    public void OnGuideEnd(GuideType guideType) {
        // guideType is ignored: one flag covers all guides, so ending any guide lets any other
        // start.
        isDuringGuide = false;
    }

    public void StartNewbieGuideIfNeeded() {
        if (UserUtils.userEntity.isNewbieGuideRewardReceived) return;
        if (isDuringGuide) return;

        if (IsGuideCompleted(GuideType.Newbie)) return;
        InitNewbieGuideTree();
        StartGuideTree(GuideType.Newbie);
    }

    public void StartBreakthroughGuideIfNeeded() {
        if (isDuringGuide) return;
        if (IsGuideCompleted(GuideType.Breakthrough)) return;
        // A monster id of zero or below stops here, before the tree is created.
        if (GameGlobal.breakthroughGuideMonsterId <= 0) return;

        InitBreakthroughGuideTree();
        
        // The index needs the entry stored by InitBreakthroughGuideTree; the MonsterId variable is
        // set before the tree is enabled.
        behaviorTreeMap[GuideType.Breakthrough].SetVariableValue("MonsterId", GameGlobal.breakthroughGuideMonsterId);
        StartGuideTree(GuideType.Breakthrough);
    }
    public void StartSacrificeGuideIfNeeded() {
        if (isDuringGuide) return;
        if (IsGuideCompleted(GuideType.Sacrifice)) return;
        // Goes on only once the sacrifice wait time has run out and the player's history money
        // covers the next sacrifice.
        if (SacrificeUtils.GetNextTimeRemains() > 0) return;

        if (!UserUtils.IsHistoryMoneyEnough(SacrificeUtils.CalcHistoryMoneyNeededForSacrifice())) return;

        InitSacrificeGuideTree();
        StartGuideTree(GuideType.Sacrifice);
    }

    #region 剧情对话
    private void AddUIToGuideLayer(UIDialog ui, object param = null)
    {
        // Adds the dialog to the GUIDE layer, then shows it with the given parameter.
        LayerManager.Instance.addToLayer(ui, LayerType.GUIDE);
        ui.OnShowDialog(param);
    }

    private void MoveUIToHideLayer(UIDialog ui)
    {
        // Only hides the dialog; no layer change happens here.
        ui.OnHideDialog();
    }

    /// <summary>
    /// Only one pending callback is kept; starting another dialogue before the first ends replaces
    /// it.
    /// </summary>
    public void StartDialogue(int shotId, UnityAction<GuideDialogueConfig> onComplete = null) {
        onDialogueComplete = onComplete;
        var shotBeginingDialogue = GuideDialogueConfig.Manager.getShotBeginingDialogue(shotId);
        if (shotBeginingDialogue == null) {
            Debug.LogError("[GuideManager] Get dialog config failed.");
            // A missing config still fires the callback, with null, so callers must accept null.
            onDialogueComplete?.Invoke(null);
            onDialogueComplete = null;
            return;
        }
        // Each call adds one pair of handlers, and OnStoryDialogEnd removes that pair when the
        // shot ends.
        DialogueUIDialog.Instance.dialogueShowEvent += OnStoryDialogShow;
        DialogueUIDialog.Instance.dialogueShotEndEvent += OnStoryDialogEnd;
        AddUIToGuideLayer(DialogueUIDialog.Instance);
        DialogueUIDialog.Instance.ShowDialogue(shotBeginingDialogue);
    }
    
    private void OnStoryDialogShow(GuideDialogueConfig currentDialogue) {
        
    }

    private void OnStoryDialogEnd(GuideDialogueConfig completedDialogue) {
        DialogueUIDialog.Instance.dialogueShowEvent -= OnStoryDialogShow;
        DialogueUIDialog.Instance.dialogueShotEndEvent -= OnStoryDialogEnd;
        // The hide is deferred to a coroutine, so the callback below runs before the dialog is
        // hidden.
        CoroutineRunner.Instance.StartCoroutine(RemoveDialogueUI_Deferred());

        onDialogueComplete?.Invoke(completedDialogue);
        onDialogueComplete = null;
    }

    private System.Collections.IEnumerator RemoveDialogueUI_Deferred()
    {
        // Resumes one frame later; the dialog is hidden only if its needsRemoving flag is still
        // set at that point.
        yield return null;
        //N帧后再移除，避免导致UI一闪而过的情况
        if (DialogueUIDialog.Instance.needsRemoving)
        {
            MoveUIToHideLayer(DialogueUIDialog.Instance);
        }
    }
    #endregion

    #region 操作引导
    /// <summary>
    /// As with dialogues, a single pending callback is kept and a new call replaces it.
    /// </summary>
    public void StartOperationGuide(int operationId, UnityAction<GuideOperationConfig> onComplete = null) {
        onOperationGuideComplete = onComplete;
        var operationConfig = GuideOperationConfig.Get(operationId);
        if (operationConfig == null) {
            Debug.LogError("[GuideManager] Get operation guide config failed.");
            onOperationGuideComplete?.Invoke(null);
            onOperationGuideComplete = null;
            return;
        }
        
        OperationGuideUIDialog.Instance.onOperationGuideEnd += OnOperationGuideEnd;
        AddUIToGuideLayer(OperationGuideUIDialog.Instance);
        OperationGuideUIDialog.Instance.ShowOperationGuide(operationConfig);
    }

    private void OnOperationGuideEnd(GuideOperationConfig completedOperationGuide) {
        // Hides, unsubscribes, then runs the callback; the dialog also clears its whole end event
        // before raising it.
        MoveUIToHideLayer(OperationGuideUIDialog.Instance);
        OperationGuideUIDialog.Instance.onOperationGuideEnd -= OnOperationGuideEnd;

        onOperationGuideComplete?.Invoke(completedOperationGuide);
        onOperationGuideComplete = null;
    }

    #endregion
    
    #region 新手引导奖励
    
    public void FetchNewbieGuideReward() {
        // Posts with no body; the parsed JSON response goes to OnReceiveNewbieGuideReward.
        GameService.JsonPost("game/api/v1.0/guide/gain_guide_reward", null, OnReceiveNewbieGuideReward);
    }

    private void OnReceiveNewbieGuideReward(JObject data) {
        // The flag is set before parsing, so even a malformed response marks the reward as
        // received, and StartNewbieGuideIfNeeded then returns early.
        UserUtils.userEntity.isNewbieGuideRewardReceived = true;
        try {
            // Expects reward.reward_list to be an array; only entries of type diamond are applied,
            // and others are ignored.
            foreach (var item in data["reward"]["reward_list"] as JArray) {
                if ((string) item["reward_type"] == "diamond") {
                    UserUtils.AddDiamond((int) item["reward"]);
                }
            }
        }
        catch (Exception e) {
            // The error is printed, then rethrown to the caller.
            Console.WriteLine(e);
            throw;
        }
    }
    
    #endregion
}
