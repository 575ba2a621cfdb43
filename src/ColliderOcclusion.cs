/*
 * Posts a Wwise play event when a Player-tagged collider enters this trigger, and the stop event
 * when it leaves; both events are posted on this object.
 */
using UnityEngine;

public class ColliderOcclusion : MonoBehaviour
{
    public string playEventName;
    public string stopEventName;

    bool isPlaying = false;

    void OnTriggerEnter(Collider other)
    {
        // isPlaying keeps a second enter from posting play again before a stop.
        if (other.CompareTag("Player") && !isPlaying)
        {
            isPlaying = true;
            AkSoundEngine.PostEvent(playEventName, gameObject);
            Debug.Log("Played");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && isPlaying)
        {
            isPlaying = false;
            AkSoundEngine.PostEvent(stopEventName, gameObject);
            Debug.Log("Stop");

        }
    }
}
