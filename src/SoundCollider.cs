/*
 * Plays collision sounds at the contact point: impacts on enter and scraping while contact stays.
 * Clips come from a SoundMaterial loaded from a text asset and are looked up by the other
 * collider's physics material. Each sound lives on a new GameObject that is destroyed after the
 * clip length. The returned AudioSource is kept, so only one impact sound and one drag sound play
 * at a time.
 */
using UnityEngine;

public class SoundCollider : MonoBehaviour
{
    public TextAsset soundMaterialFile;
    SoundMaterial soundMaterial;
    AudioSource currentContactSource;
    AudioSource currentDraggingSource;

    void Start()
    {
        soundMaterial = SoundMaterialManager.Load(soundMaterialFile);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.material == null)
            return;

        // Blocks overlapping contact sounds.
        if (currentContactSource == null || !currentContactSource.isPlaying)
        {
            // A destroyed source compares equal to null in Unity, so a finished and destroyed clip
            // lets the next impact play; a null result from a failed lookup also allows a retry.
            currentContactSource = playContactSound(collision.contacts[0].point, collision.relativeVelocity, collision.collider.material);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.material == null)
            return;

        if (currentDraggingSource == null || !currentDraggingSource.isPlaying)
        {
            currentDraggingSource = playDragSound(collision.contacts[0].point, collision.relativeVelocity, collision.collider.material);
        }
    }

    void OnCollisionExit()
    {
        if (currentDraggingSource != null)
        {
            currentDraggingSource.Stop();
        }
        // This destroys only the AudioSource component; its GameObject still goes away at its
        // timed destroy.
        Destroy(currentDraggingSource);
        currentDraggingSource = null;
    }

    AudioSource playContactSound(Vector3 position, Vector3 relVel, PhysicMaterial phyMat)
    {
        AudioClip clip = null;
        float refVel = 0;

        // The clip index is the random value times the clip count, capped at the last index: with
        // 4 clips, 0.6 gives 2 and 1.0 gives 3.
        if (!soundMaterial.getContact(phyMat, Random.value, out clip, out refVel))
            return null;

        // Volume scales with impact speed and caps at 1: a speed of 3 against a reference of 6
        // gives 0.5, and a speed of 12 gives 1.
        float volume = Mathf.Min(relVel.magnitude / refVel, 1);

        return Play(clip, position, volume);
    }//playContactSound()

    AudioSource playDragSound(Vector3 position, Vector3 relVel, PhysicMaterial phyMat)
    {
        AudioClip clip = null;
        float refVel = 0;

        if (!soundMaterial.getDrag(phyMat, Random.value, out clip, out refVel))
            return null;

        float volume = Mathf.Min(relVel.magnitude / refVel, 1);

        return Play(clip, position, volume);
    }//playDragSound()

    AudioSource Play(AudioClip clip, Vector3 position, float volume)
    {
        GameObject go = new GameObject("One shot audio");
        go.transform.position = position;
        AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));

        source.clip = clip;
        source.volume = volume;
        source.Play();
        Object.Destroy(go, clip.length);
        return source;
    }
}
