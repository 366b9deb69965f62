using Belsaro;

/// <summary>
/// Guide tree task: records the guide as over and ends it; the newbie guide then fetches its reward
/// and shows its completion dialog.
/// </summary>
public class GuideEndTask : BehaviorDesigner.Runtime.Tasks.Action {

    public GuideType guideType;

    public override void OnStart() {
        GuideManager.Instance.AddCompletedGuideStep(guideType, new GuideStep(GuideStepType.Over, 0));
        GuideManager.Instance.OnGuideEnd(guideType);

        if (guideType == GuideType.Newbie) {
            if (!GameRunner.FromInstance().OfflineMode) {
                GuideManager.Instance.FetchNewbieGuideReward();
            }
            PopUpManager.Instance.AddPopUp(NewbieGuideCompleteUIDialog.Instance);
        }
    }
}
