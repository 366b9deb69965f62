using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Guide tree task of one recorded step: skipped when the step is already recorded; otherwise it starts
/// the step and succeeds when the step ends, recording it.
/// </summary>
public abstract class GuideStepTask : BehaviorDesigner.Runtime.Tasks.Action {

    public GuideType guideType;

    private bool isComplete;

    protected void RunStep(GuideStepType stepType, int id, System.Action<System.Action> start) {
        isComplete = GuideManager.Instance.IsGuideStepCompleted(guideType, stepType, id);
        if (isComplete) return;

        start(() => {
            GuideManager.Instance.AddCompletedGuideStep(guideType, new GuideStep(stepType, id));
            isComplete = true;
        });
    }

    public override TaskStatus OnUpdate() {
        return isComplete ? TaskStatus.Success : TaskStatus.Running;
    }
}
