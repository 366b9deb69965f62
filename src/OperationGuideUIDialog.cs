/*
 * Shows one step of an operation guide. After a configured delay it finds the target object by
 * hierarchy path and projects its position from the camera that renders it into the guide layer.
 * It then places a highlight frame, a dummy button and an optional text bubble over the target.
 * Tapping the dummy forwards a pointer click to the real control when that control is clickable,
 * then ends the guide. Ending clears the end event before raising it, so each subscriber hears at
 * most one end. Update drives the delay, which ShowOperationGuide arms.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationGuideUIDialog : UIBinderGenerator.OperationGuideUIDialogGen {

    /// <summary>
    /// isWaiting and timeDelay form the countdown that ShowOperationGuide arms and Update consumes.
    /// </summary>
    private bool isWaiting = false;
    private float timeDelay = 0;
    
    private int EventBlockerClickNum = 0;
    private const int EventBlockerClickNumMax = 10;
    
    public static OperationGuideUIDialog Instance { get; private set; }

    public GuideOperationConfig operationGuide { get; private set; }

    public GameObject highlightingObjOriginal { get; private set; }  // 可能为null
    private static readonly Vector2 MID_VEC2 = new Vector2(0.5f, 0.5f);
    private Vector2 highlightingObjPivot = MID_VEC2;
    private Vector2 highlightingObjViewportPoint = Vector2.zero;
    private Vector2 highlightingObjCenterOffset = Vector2.zero;

    public delegate void OperationGuideEvent(GuideOperationConfig currentGuide);
    public event OperationGuideEvent onOperationGuideEnd;

    public bool isShowing {
        get { return gameObject.activeInHierarchy; }
    }

    protected override void OnAwake() {
        base.OnAwake();
        Instance = this;
        
        c_text_continue.text = Lang.Get("TAP_SCREEN_TO_CONTINUE");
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

    private void Update() {
        if(!isWaiting){
            return;
        }

        // Subtracts frame time each frame and shows the content on the first frame where the
        // remaining time is zero or below; a delay of 0 shows on the next Update.
        if (timeDelay <= 0) {
            isWaiting = false;
            ShowGuideContent();
        } else {
            timeDelay -= Time.deltaTime;
        }
    }
    
    public void ShowOperationGuide(GuideOperationConfig operationConfig) {
        operationGuide = operationConfig;
        // A null config ends at once, and subscribers are told with null.
        if (operationGuide == null) {
            EndOperationGuide();
            return;
        }
        // Moves the indicators off view so the previous step's indicators don't linger during the
        // delay.
        ResetIndicatorViews();
        EventBlockerClickNum = 0;
        timeDelay = operationGuide.time_delay;
        isWaiting = true;
    }

    public void EndOperationGuide() {    // 正常结束或显示出错都调用此方法
        // Copying and clearing before invoking means a handler that subscribes again for the next
        // guide is not wiped out, and each subscriber is called once.
        var invoker = onOperationGuideEnd;
        onOperationGuideEnd = null;
        if(invoker == null) return;
        invoker(operationGuide);
    }

    private void ShowGuideContent(){
        // ProcessHighlightingObject sets operationGuide to null on failure, so this check stops
        // the rest of the setup.
        ProcessHighlightingObject();
        if (operationGuide == null) return;
        SetupHighlightAreaAndDummyButton();
        SetupBubble();
    }

    private void ProcessHighlightingObject() {
        // The config's path goes straight to GameObject.Find; if nothing is found, the error is
        // logged and the guide ends with a null config.
        highlightingObjOriginal = GameObject.Find(operationGuide.highlight_obj);
        if (highlightingObjOriginal == null) {
            Debug.LogError($"[OperationGuideUIDialog] id: {operationGuide.operation_id}, obj not found: {operationGuide.highlight_obj}");
            operationGuide = null;
            EndOperationGuide();
            return;
        }

        // Objects without a RectTransform fall back to a center pivot and no offset.
        var rectTransform = highlightingObjOriginal?.GetComponent<RectTransform>();
        if (rectTransform) {
            highlightingObjPivot = rectTransform.pivot;
            // Offset from the pivot to the rect's center, so the highlight sits on the center
            // whatever the pivot.
            highlightingObjCenterOffset = _getRectCenterOffset(rectTransform);
        } else {
            highlightingObjPivot = MID_VEC2;
            highlightingObjCenterOffset = Vector2.zero;
        }

        // The camera is picked by path prefix; a path under none of the three roots gives null.
        var sourceCamera = _getSourceCamera(operationGuide.highlight_obj);
        highlightingObjViewportPoint = sourceCamera.WorldToViewportPoint(highlightingObjOriginal.transform.position);
    }

    private void SetupHighlightAreaAndDummyButton(){
        //设置遮罩位置和大小
        var anchoredPositionWithOffset = highlightingObjCenterOffset + _floatsToVec2(operationGuide.arrow_offset);
        _setPositionWithViewportPoint(c_indicator_highlight_area, highlightingObjViewportPoint, anchoredPositionWithOffset);
        _setSize(c_indicator_highlight_area, _floatsToVec2(operationGuide.highlight_size));

        //设置假按钮的位置和大小
        var dummyBtnRectTransform = c_button_dummy.GetComponent<RectTransform>();
        // The dummy button copies the highlight's position and size, so taps on the highlighted
        // area land on it.
        dummyBtnRectTransform.anchoredPosition = c_indicator_highlight_area.anchoredPosition;
        dummyBtnRectTransform.sizeDelta = c_indicator_highlight_area.sizeDelta;
    }

    private void _SetupArrow() {
        //设置箭头位置和方向
        c_indicator_arrow.anchoredPosition = c_indicator_highlight_area.anchoredPosition;
        switch (operationGuide.arrow_dir) {
            case 1:
                c_indicator_arrow.localRotation = Quaternion.Euler(0, 0, 90);   // Vector3.forward
                break;
            case 2:
                c_indicator_arrow.localRotation = Quaternion.Euler(0, 0, 180);
                break;
            case 3:
                c_indicator_arrow.localRotation = Quaternion.Euler(0, 0, -90);  // -Vector3.forward
                break;
            default:
                c_indicator_arrow.localRotation = Quaternion.identity;
                break;
        }   
    }

    private void _SetupMasks() {
        var canvasRectransform = rectTransform.GetCanvas()?.GetComponent<RectTransform>();
        if (canvasRectransform == null) return;

        float rootW = canvasRectransform.sizeDelta.x;
        float rootH = canvasRectransform.sizeDelta.y;
        var highlightPos = c_indicator_highlight_area.anchoredPosition;
        var highlightSize = c_indicator_highlight_area.sizeDelta;
        float rootTopY = highlightPos.y - highlightSize.y / 2f;
        float rootBottomY = rootH - rootTopY - highlightSize.y;
        float rootLeftX = highlightPos.x - highlightSize.x / 2f;
        float rootRightX = rootW - rootLeftX - highlightSize.x;

        var bottomRt = c_image_mask_bottom.rectTransform;
        var topRt = c_image_mask_top.rectTransform;
        var leftRt = c_image_mask_left.rectTransform;
        var rightRt = c_image_mask_right.rectTransform;

        bottomRt.sizeDelta = new Vector2(bottomRt.sizeDelta.x, rootTopY);
        topRt.sizeDelta = new Vector2(topRt.sizeDelta.x, rootBottomY);
        leftRt.anchoredPosition = new Vector2(0, highlightPos.y);
        leftRt.sizeDelta = new Vector2(rootLeftX, highlightSize.y);
        rightRt.anchoredPosition = new Vector2(0, highlightPos.y);
        rightRt.sizeDelta = new Vector2(rootRightX, highlightSize.y);
    }

    private void SetupBubble(){
        //设置气泡
        if (operationGuide.text_pos.Length >= 2) {
            GameObjectEx.SetActiveIfNeeded(c_indicator_bubble.gameObject, true);
            var anchoredPositionWithOffset = _floatsToVec2(operationGuide.text_pos);
            // The position is relative to the highlight unless a third element above zero marks it
            // absolute; for example, [10, 20] over a highlight at (300, 400) gives (310, 420),
            // while [10, 20, 1] gives (10, 20).
            if (!_isAbsolutePos(operationGuide.text_pos)) {
                anchoredPositionWithOffset += c_indicator_highlight_area.anchoredPosition;
            }
            c_indicator_bubble.anchoredPosition = anchoredPositionWithOffset;

            // 检测气泡是否出界，出界的话，翻转方向
            var canvasWidth = c_indicator_bubble.GetCanvas().GetComponent<RectTransform>().sizeDelta.x;
            // If the dummy button's x is past half the canvas width, the background x scale is 1;
            // otherwise it is -1, which mirrors the background.
            var isBubbleBgOnRightSide = c_button_dummy.GetComponent<RectTransform>().anchoredPosition.x > canvasWidth / 2f;
            c_image_bubble_bg.rectTransform.localScale = new Vector3(isBubbleBgOnRightSide ? 1 : -1, 1, 1);

            c_text_bubble_tips.text = operationGuide.text_content;
        } else {
            GameObjectEx.SetActiveIfNeeded(c_indicator_bubble.gameObject, false);
        }
    }

    private void ResetIndicatorViews() {
        // Position (0, -300) is used to park the indicators until the delay ends.
        var anywhereOutSideScreen = new Vector2(0, -300);
        var dummyBtnRectTransform = c_button_dummy.GetComponent<RectTransform>();
        dummyBtnRectTransform.anchoredPosition = anywhereOutSideScreen;
        c_indicator_bubble.anchoredPosition = anywhereOutSideScreen;
        c_indicator_highlight_area.anchoredPosition = anywhereOutSideScreen;
        c_indicator_arrow.anchoredPosition = anywhereOutSideScreen;
    }

    private void DoClicking() {
        // Does nothing when the target has no active, interactable Button or Toggle, so the guide
        // stays open.
        if(!_isClickable(highlightingObjOriginal)) return;

        // Sends a click built on the current EventSystem to the first IPointerClickHandler in the
        // target or its children, then ends the guide.
        highlightingObjOriginal.GetComponentInChildren<IPointerClickHandler>()?.OnPointerClick(new PointerEventData(EventSystem.current));
        EndOperationGuide();
    }
    


    #region 事件处理

    protected override void _OnClickButton_dummy() {
        DoClicking();
    }

    protected override void _OnClickEvent_blocker() {
    }

    #endregion

    #region helpers

    private Camera _getSourceCamera(string objFullname) {
        Camera cam = null;
        if (objFullname.StartsWith("GUIRoot/SceneUIRoot")) {
            cam = LayerManager.Instance.getLayerCamera(LayerType.Scene);
        } else if (objFullname.StartsWith("GUIRoot/PopupUIRoot")) {
            cam = PopUpManager.Instance.GetTopLayerData()?.depth_ui_root?.uiCamera;
        } else if (objFullname.StartsWith("GUIRoot/OverrideUIRoot/Float Layer")) {
            cam = LayerManager.Instance.getLayerCamera(LayerType.FLOAT);
        }
        return cam;
    }

    /// <summary>
    /// Anchors to the bottom-left corner and converts the viewport point to world space through the
    /// GUIDE layer camera. It then sets local z to 0 and adds the offset in anchored units.
    /// </summary>
    private void _setPositionWithViewportPoint(RectTransform rtransform, Vector2 viewportPoint, Vector2 offset) {
        if (rtransform) {
            rtransform.anchorMin = Vector2.zero;
            rtransform.anchorMax = Vector2.zero;
            var cam = LayerManager.Instance.getLayerCamera(LayerType.GUIDE);
            rtransform.position = cam.ViewportToWorldPoint(viewportPoint);
            var p = rtransform.localPosition;
            p.z = 0;
            rtransform.localPosition = p;
            rtransform.anchoredPosition += offset;
        }
    }

    private static void _setPivot(RectTransform rtransform, Vector2 pivot) {
        if (rtransform) {
            rtransform.pivot = pivot;
        }
    }

    private static void _setSize(RectTransform rtransform, Vector2 size) {
        if (rtransform) {
            rtransform.sizeDelta = size;
        }
    }

    /// <summary>
    /// For example, pivot (0, 0) with size 100×50 gives (50, 25), and pivot (0.5, 0.5) gives zero.
    /// </summary>
    private static Vector2 _getRectCenterOffset(RectTransform rtransform) {
        if (rtransform) {
            return new Vector2((0.5f - rtransform.pivot.x) * rtransform.sizeDelta.x,
                (0.5f - rtransform.pivot.y) * rtransform.sizeDelta.y);
        }

        return Vector2.zero;
    }

    private static Vector2 _floatsToVec2(float[] floats) {
        // A null or too-short array gives zero.
        if (floats == null || floats.Length < 2) return Vector2.zero;
        return new Vector2(floats[0], floats[1]);
    }

    private static bool _isAbsolutePos(float[] floats) {
        // 自定义原始坐标
        return floats != null && floats.Length >= 3 && floats[2] > float.Epsilon;
    }

    private static bool _isClickable(GameObject obj) {
        // A Button anywhere in the children decides the result; a Toggle is checked only when no
        // Button is found.
        var button = obj.GetComponentInChildren<Button>();
        if (button) {
            return button.isActiveAndEnabled && button.interactable;
        }

        var toggle = obj.GetComponentInChildren<Toggle>();
        return toggle && (toggle.isActiveAndEnabled && toggle.interactable);
    }
    #endregion
}
