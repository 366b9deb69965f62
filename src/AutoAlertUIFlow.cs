/// <summary>
/// Alert popup that serves as its own pool template. On awake it registers its GameObject with
/// AutoAlertPool and records its starting local position. On hide it returns itself to the pool and
/// restores that position.
/// </summary>
public class AutoAlertUIFlow : UIBinderGenerator.AutoAlertUIFlowGen
{
    /// <summary>
    /// This is static, so the first alert to awake sets the restore position for all alerts.
    /// </summary>
    static UnityEngine.Vector3? _localPosition = null;

    protected override void OnAwake()
    {
        base.OnAwake();
        AutoAlertPool.Instance.SetTemplatePrefab(this.gameObject);
        
        if (null == _localPosition)
        {
            _localPosition = this.transform.localPosition;
        }
        

    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
        AutoAlertPool.Instance.DespawnToHideLayer(this);
        

        if (null != _localPosition)
            this.transform.localPosition = _localPosition.Value;

        
    }

    public void SetText(string text)
    {
        c_text_msg.text = text;
    }
}

public class AutoAlertPool : Belsaro.GameObjectPool<AutoAlertUIFlow>
{
    public static AutoAlertPool Instance { get; } = new AutoAlertPool();
    public AutoAlertPool() : base(null)
    {
    }
}
