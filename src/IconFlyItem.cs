/*
 * Moves an icon in a straight line over a fixed time, one step per frame in Update, then runs an
 * optional callback once and destroys whatever was placed under its Image child. Init must be
 * called after the item has been positioned, because the path is measured from where it stands at
 * that moment.
 */
using UnityEngine;
using Belsaro;

public class IconFlyItem : MonoBehaviour
{
    private float _left_time;
    private float _total_time;

    private Vector3 _distance;
    private System.Action _callback;

    private GameObjectPool<IconFlyItem> _pool;
    public Transform Image;

    void Awake()
    {
        Image = transform.Find("Image");
    }

    private void Update()
    {
        if (_left_time <= 0f)
        {
            return;
        }
        _left_time -= Time.deltaTime;
        // Each frame covers deltaTime/_total_time of the path, so the steps add up to the whole
        // distance; with time 0.5 and 0.1-second frames, each frame moves one fifth.
        transform.position += _distance * Time.deltaTime / _total_time;

        if (_left_time <= 0f)
        {
            _callback?.Invoke();
            _callback = null;
            for (int i = Image.childCount - 1; i >= 0; i--)
            {
                Image.GetChild(i).gameObject.DestroyIfNeed();
            }
        }
    }

    public void Init(float time, Vector3 start_pos, Vector3 target_pos, GameObjectPool<IconFlyItem> pool, System.Action callback = null)
    {
        _left_time = time;
        _total_time = time;
        _pool = pool;
        _callback = callback;
        // The distance is taken from the current position, not from start_pos, so the caller sets
        // the item's position before calling Init.
        _distance = target_pos - transform.position;
    }
}
