// Stands in for the Unity engine: the built-in components the code touches (Camera, Canvas,
// CanvasGroup, Animator, ParticleSystem) and the asset types (Sprite, Texture, TextAsset), as state.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    // An orthographic camera: viewport (0..1) maps onto a box of 2*orthographicSize high around its position.
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public float orthographicSize { get; set; } = 5;
        float halfH => orthographicSize;
        float halfW => orthographicSize * Screen.width / Screen.height;

        /// <summary>
        /// Ignores the camera's rotation and projection type: it treats the camera as orthographic
        /// and looking down +z, and returns z as the raw offset from its position, where Unity
        /// gives the distance along the view direction.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = position - transform.position;
            return new Vector3(p.x / (2 * halfW) + 0.5f, p.y / (2 * halfH) + 0.5f, p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2 * halfW, c.y + (position.y - 0.5f) * 2 * halfH, c.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    // Keeps the state last played, readable through GetCurrentAnimatorStateInfo(layer).IsName(name).
    public class Animator : Behaviour
    {
        string m_State;
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        /// <summary>
        /// Layer and normalizedTime are ignored and a single state is kept for all layers, so
        /// IsName matches only this exact string and not a layer-qualified path as in Unity.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class ParticleSystem : Component { }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => data;
        public string text
        {
            get
            {
                using var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true);
                return r.ReadToEnd();
            }
        }
        public override string ToString() => text;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
