/// <summary>
/// Guide tree task: highlights one control and succeeds when the player taps it, recording the step.
/// With addMonsterId the tree's MonsterId variable is added to operationId (one row per monster).
/// </summary>
public class GuideOperationTask : GuideStepTask {

    public int operationId;
    public bool addMonsterId;

    public override void OnStart() {
        var id = operationId;
        if (addMonsterId) {
            id += (int)Owner.GetVariable("MonsterId").GetValue();
        }

        RunStep(GuideStepType.Operation, id, done => GuideManager.Instance.StartOperationGuide(id, operation => done()));
    }
}
