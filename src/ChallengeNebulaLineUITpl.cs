/*
 * Draws one straight segment between two anchored points by moving, stretching and rotating its
 * own RectTransform, and lights it only at full progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using UIBinderGenerator;

// 星云连接线模板
public class ChallengeNebulaLineUITpl : ChallengeNebulaLineUITplGen
{
    private Vector2 startPoint;
    private Vector2 endPoint;
    private float progress;

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();

        ChallengeNebulaLinePool.Instance.SetTemplatePrefab(gameObject);
    }

    public void Initialize(Vector2 start, Vector2 end, float progress)
    {
        SetStartEnd(start, end);
        SetProgress(progress);
    }

    public void SetStartEnd(Vector2 start, Vector2 end)
    {
        startPoint = start;
        endPoint = end;
        UpdateView();
    }

    public void SetProgress(float value)
    {
        progress = value;
        // Partial progress such as 0.5 still shows the unlit image; only a value of 1 or more
        // lights the line.
        bool isBright = progress >= 1;
        c_image_line_on.enabled = isBright;
        c_image_line_off.enabled = !isBright;
    }

    public void UpdateView()
    {
        // Example: start (0,0) and end (300,400) give center (150,200), length 500, an x scale of
        // 5 and about 53.13 degrees. The 0.01 factor means one unit of scale per 100 units of
        // distance.
        Vector2 vecDistance = endPoint - startPoint;
        Vector2 vecCenter = (startPoint + endPoint) / 2;
        float magnitude = vecDistance.magnitude;
        float degrees = Mathf.Atan2(vecDistance.y, vecDistance.x) * Mathf.Rad2Deg;

        rectTransform.anchoredPosition = vecCenter;
        rectTransform.localScale = new Vector3(magnitude * 0.01f, 1, 1);
        rectTransform.localRotation = Quaternion.Euler(0f, 0f, degrees);
    }
}
