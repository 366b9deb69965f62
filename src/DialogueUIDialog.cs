/*
 * Shows a chain of guide dialogue lines in a text panel, typing each line out and advancing on
 * clicks. ShowDialogue stores the current config and either shows it at once or, when it has a
 * delay, through a coroutine that keeps the content panel hidden while waiting. A click first
 * finishes the typing tween, and only a later click follows next_id to the next config. A missing
 * next config ends the shot. Ending clears the current config, sets needsRemoving and raises
 * dialogueShotEndEvent with the config that just ended.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;
using Belsaro;

public class DialogueUIDialog : UIBinderGenerator.DialogueUIDialogGen {

    /// <summary>
    /// Set on awake and cleared on destroy, so it is null while no instance exists.
    /// </summary>
    public static DialogueUIDialog Instance { get; private set; }

    /// <summary>
    /// 当前对白
    /// </summary>

    public GuideDialogueConfig dialogue { get; private set; }

    public delegate void DialogueEvent(GuideDialogueConfig currentDialog);
    public event DialogueEvent dialogueShowEvent;
    public event DialogueEvent dialogueShotEndEvent;
    /// <summary>
    /// False while a line is active; it becomes true only when the shot ends in EndProcess.
    /// </summary>
    public bool needsRemoving { get; private set; }

    DG.Tweening.Tweener dialogueTextTweener;

    #region Lieftcycle
    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
    }

    protected override void OnDestroy() {
        Instance = null;
        base.OnDestroy();
    }

    public override void OnShowDialog(object param = null) {
        base.OnShowDialog(param);
    }

    public override void OnHideDialog() {
        base.OnHideDialog();
    }
    #endregion

    #region Innner Functions

    /// <summary>
    /// Delays at or below 0.01 seconds are treated as none, so the line appears in the same frame.
    /// </summary>
    public void ShowDialogue(GuideDialogueConfig newDialogue) {
        needsRemoving = false;
        dialogue = newDialogue;

        if (dialogue.time_delay > 0.01f) {
            StartCoroutine(ShowDialogueContentRoutine());
        } else {
            ShowDialogueContent();
        }
    }

    /// <summary>
    /// Invokes the callback immediately; nothing is animated before it.
    /// </summary>
    public void HideDialogue(UnityAction complete) {
        complete?.Invoke();
    }

    public void EndDialogueShot() {
        HideDialogue(EndProcess);
    }

    void EndProcess() {
        needsRemoving = true;
        // The config is cleared before the event fires, so listeners get the finished line through
        // the argument, not through the dialogue property.
        var currentConfig = dialogue;
        dialogue = null;
        dialogueShotEndEvent?.Invoke(currentConfig);
    }

    IEnumerator ShowDialogueContentRoutine() {
        if(dialogue == null) {
            EndDialogueShot();
            yield break;
        }

        // 等待延时
        if (dialogue.time_delay > 0f) {
            c_panel_content.gameObject.SetActiveIfNeeded(false);
            yield return new WaitForSeconds(dialogue.time_delay);
        }

        ShowDialogueContent();
    }

    void ShowDialogueContent() {
        if (dialogue == null) {
            EndDialogueShot();
            return;
        }

        c_panel_content.gameObject.SetActiveIfNeeded(true);
        dialogueShowEvent?.Invoke(dialogue);
        PlayAnim_DialogText();
    }

    void PlayAnim_DialogText(UnityAction complete = null) {
        // Kills any earlier tween so two typing animations never write to the label at once.
        dialogueTextTweener?.Kill();
        c_text_dialogue_content.text = "";
        string text = dialogue?.dialogue_content ?? "NO DIALOG";
        // Typing speed is fixed at 0.03 seconds per character, so a 40-character line takes 1.2
        // seconds.
        float duration = text.Length * 0.03f;
        dialogueTextTweener =
            c_text_dialogue_content
            .DOText(text, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() => {
                complete?.Invoke();
            });
    }

    void DoDialogueContinue() {
        // A click during typing only completes the tween, showing the full line, and does not
        // advance.
        if (dialogueTextTweener != null && dialogueTextTweener.IsPlaying()) {
            dialogueTextTweener.Complete();
            return;
        }

        if (dialogue == null) {
            EndDialogueShot();
            return;
        }

        // 不存在，则关闭
        var id = dialogue.next_id;
        GuideDialogueConfig nextConfig = null;
        // A negative next_id marks the end of the chain without a lookup.
        if (id >= 0) {
            nextConfig = GuideDialogueConfig.Get(id);
        }
        if (nextConfig == null) {
            EndDialogueShot();
            return;
        }

        ShowDialogue(nextConfig);
    }

    #endregion

    #region UI Actions

    protected override void _OnClickButton_dialog_continue() {
        base._OnClickButton_dialog_continue();
        DoDialogueContinue();
    }

    #endregion
}
