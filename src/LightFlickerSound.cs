/*
 * Tracks whether a Player-tagged collider is inside this trigger. When TimeClip runs, it posts
 * playEventName on playOnGameObj only if one is.
 */
using UnityEngine;

public class LightFlickerSound : MonoBehaviour
{
    public string playEventName;
    public GameObject playOnGameObj;
    private bool playerInCollider;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInCollider = true;

        }
    }

    /// <summary>
    /// Stay sets the flag again on every physics step, so it holds even if an enter was missed.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInCollider = true;

        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInCollider = false;
        }
    }


    private void TimeClip()
    {
        if (playerInCollider)
        {
            AkSoundEngine.PostEvent(playEventName, playOnGameObj);
        }
    }

}
