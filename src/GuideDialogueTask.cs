/// <summary>
/// Guide tree task: plays one dialogue shot and succeeds when the shot ends, recording the step.
/// </summary>
public class GuideDialogueTask : GuideStepTask {

    public int shotId;

    public override void OnStart() {
        RunStep(GuideStepType.Dialogue, shotId, done => GuideManager.Instance.StartDialogue(shotId, dialogue => done()));
    }
}
