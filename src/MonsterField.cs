/*
 * Owns a camera that renders into a render texture created for it, which callers fetch through
 * GetCameraTargetTexture and switch on or off through SetRenderingEnabled.
 */
using UnityEngine;

public class MonsterField : MonoBehaviour {

    [SerializeField]
    Camera camera;

    [SerializeField]
    Transform monsterMounter;

    public Monster3DModel model { get; private set; }

    public void Initialize()
    {
        AddTargetTextureForCamera();
    }
    public RenderTexture GetCameraTargetTexture()
    {
        return camera?.targetTexture;
    }
    private void AddTargetTextureForCamera()
    {
        if (!camera) return;
        // Any texture already on the camera is released before a new one replaces it, so repeated
        // Initialize calls free the earlier one first.
        camera.targetTexture?.Release();
        camera.targetTexture = new RenderTexture(UIConst.MonsterFieldRenderingWidth, UIConst.MonsterFieldRenderingHeight, 24);
    }
    void OnDestroy()
    {
        camera?.targetTexture?.Release();
    }
    public void SetRenderingEnabled(bool enabled)
    {
        if (camera.enabled != enabled)
        {
            camera.enabled = enabled;
        }
    }
}
