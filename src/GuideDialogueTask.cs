using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Guide tree task: plays one dialogue shot and succeeds when the shot ends, recording the step.
/// </summary>
public class GuideDialogueTask : BehaviorDesigner.Runtime.Tasks.Action {

    public GuideType guideType;
    public int shotId;

    private bool isComplete;

    public override void OnStart() {
        isComplete = GuideManager.Instance.IsGuideStepCompleted(guideType, GuideStepType.Dialogue, shotId);
        if (isComplete) return;

        GuideManager.Instance.StartDialogue(shotId, dialogue => {
            GuideManager.Instance.AddCompletedGuideStep(guideType, new GuideStep(GuideStepType.Dialogue, shotId));
            isComplete = true;
        });
    }

    public override TaskStatus OnUpdate() {
        return isComplete ? TaskStatus.Success : TaskStatus.Running;
    }
}
