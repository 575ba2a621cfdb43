/*
 * Each frame, plays its event while the player is below height 16 and stops it above; isPlaying
 * makes each post happen once per crossing.
 */
using UnityEngine;


public class DownstairsOnlyOcclusion : MonoBehaviour
{

    public string playEventName;
    public string stopEventName;

    bool isPlaying = false;
    void Update()
    {
        Vector3 playerPos = GameObject.FindWithTag("Player").transform.position;

        // At exactly 16 neither branch runs, so the current state holds.
        if (playerPos.y > 16 && isPlaying)
        {
            isPlaying = false;
            AkSoundEngine.PostEvent(stopEventName, gameObject);
        }
        else if (GameObject.FindWithTag("Player").transform.position.y < 16 && !isPlaying)
        {
            isPlaying = true;
            AkSoundEngine.PostEvent(playEventName, gameObject);
        }
    }
}
