using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Guide tree task: highlights one control and succeeds when the player taps it, recording the step.
/// With addMonsterId the tree's MonsterId variable is added to operationId (one row per monster).
/// </summary>
public class GuideOperationTask : BehaviorDesigner.Runtime.Tasks.Action {

    public GuideType guideType;
    public int operationId;
    public bool addMonsterId;

    private bool isComplete;

    public override void OnStart() {
        var id = operationId;
        if (addMonsterId) {
            id += (int)Owner.GetVariable("MonsterId").GetValue();
        }

        isComplete = GuideManager.Instance.IsGuideStepCompleted(guideType, GuideStepType.Operation, id);
        if (isComplete) return;

        GuideManager.Instance.StartOperationGuide(id, operation => {
            GuideManager.Instance.AddCompletedGuideStep(guideType, new GuideStep(GuideStepType.Operation, id));
            isComplete = true;
        });
    }

    public override TaskStatus OnUpdate() {
        return isComplete ? TaskStatus.Success : TaskStatus.Running;
    }
}
