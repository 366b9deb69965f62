/*
 * Exposes the most recently awakened WorldRoot as Instance and clears it again when that object is
 * destroyed.
 */
using UnityEngine;

public class WorldRoot : MonoBehaviour
{
    public static WorldRoot Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
