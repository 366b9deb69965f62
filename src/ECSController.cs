/*
 * Unity component that owns the Entitas system tree: Start builds all systems from the shared
 * Contexts and initializes them, Update runs Execute then Cleanup each frame, and OnDestroy tears
 * them down.
 */
using Entitas;
using UnityEngine;

public class ECSController : MonoBehaviour
{
    public static ECSController Instance { get; private set; }
    
    public Systems systems { get; private set; }
    public Contexts contexts { get; private set; }

    private void Awake()
    {
        // Set in Awake, before any Start runs; systems and contexts stay null until this object's
        // Start.
        Instance = this;
    }

    private void Start()
    {
        contexts = Contexts.sharedInstance;
        systems = CreateAllSystems(contexts);
        systems.Initialize();
    }

    private void Update()
    {
        systems.Execute();
        systems.Cleanup();
    }

    private void OnDestroy()
    {
        systems.TearDown();
        Instance = null;
    }
    
    private static Systems CreateAllSystems(Contexts contexts)
    {
        return new Feature("Systems")
            .Add(new GameSystems(contexts));
    }
}
