/*
 * Shows a ChallengeCompleteUIFlow for each challenge carried by the CHALLENGE_COMPLETE event,
 * listening from Start until the component is destroyed.
 */
using System.Collections.Generic;
using Belsaro;
using UnityEngine;

public class ClientEventListener : MonoBehaviour
{
    public static ClientEventListener Instance { get; private set; }
    
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ClientEventManager.Instance.Attach("CHALLENGE_COMPLETE", OnChallengeComplete);
    }

    private void OnDestroy()
    {
        ClientEventManager.Instance.Detach("CHALLENGE_COMPLETE", OnChallengeComplete);
    }

    /// <summary>
    /// Events that arrive before login finishes are dropped. data must be an enumerable of
    /// ChallengeConfig; a failed cast or show is logged rather than thrown, and it skips the
    /// remaining items.
    /// </summary>
    private void OnChallengeComplete(object data)
    {
        if (Contexts.sharedInstance.game.isLoginFinished == false)
        {
            return;
        }

        try
        {
            foreach (var challengeCfg in (IEnumerable<ChallengeConfig>) data)
            {
                ChallengeCompleteUIFlow.Show(challengeCfg);
            }
        }   
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
