/*
 * Provides a modal waiting overlay with a spinning circle that blocks input while requests are
 * pending. Show and Hide are reference-counted, so nested requests keep it open until the last
 * Hide. It hides itself after 10 seconds of unscaled time, even if Hide calls are still pending.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class NetWaitingUI : SingletonBehaviour<NetWaitingUI>
{
    private Image mask;
    private Image circle;
    private int refCount;
    private float time;
    private bool _show;

    public override void Initialize()
    {
        base.Initialize();

        string path = Belsaro.PathUtils.GetUIPrefabPath("Common/NetWaitingUI");
        var prefab = AssetManager.Instance.loadSync<GameObject>(path);
        var go = GameObject.Instantiate<GameObject>(prefab, transform);

        Canvas canvas = go.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        // The override sorting with a high order and the added GraphicRaycaster let the
        // half-transparent mask draw over other UI and catch its clicks.
        canvas.sortingOrder = UIConst.SortingOrder_NetWaiting;
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        go.AddComponent<GraphicRaycaster>();

        mask = go.transform.Find("Image_mask") ? go.transform.Find("Image_mask").GetComponent<Image>() : null;
        circle = go.transform.Find("Image_circle") ? go.transform.Find("Image_circle").GetComponent<Image>() : null;
        mask.raycastTarget = true;

        refCount = 0;
        Hide();
    }

    private void Update()
    {
        if (!_show) return;
        // The spin uses scaled time and stops when timeScale is 0, while the timeout below uses
        // unscaled time and keeps counting.
        circle.transform.Rotate(0, 0, Time.deltaTime * -200);

        time -= Time.unscaledDeltaTime;
        if (time <= 0)
        {
            // Resetting the count on timeout means later Hide calls from slow requests just clamp
            // at zero.
            refCount = 0;
            Hide();
        }
    }

    public void Show(bool show_mask = true, bool show_anim = true)
    {
        refCount++;
        // Only the first Show sets the look and starts the 10-second timer. Later calls only raise
        // the count, so their mask and animation flags are ignored.
        if (refCount > 1) return;

        _show = true;
        mask.gameObject.SetActive(true);
        circle.gameObject.SetActive(show_anim);
        mask.color = new Color(0, 0, 0, show_mask ? 0.5f : 0f);

        time = 10;
    }

    public void Hide()
    {
        refCount--;
        if (refCount < 0) refCount = 0;
        if (refCount > 0) return;

        _show = false;
        mask.gameObject.SetActive(false);
        circle.gameObject.SetActive(false);
    }
}
