using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps the name of the other collider's PhysicMaterial to contact and drag clip sets, with a
/// default set for names not in the map.
/// </summary>
public class SoundMaterial
{

    public class Collision
    {
        public AudioClip[] audioClips;
        public float referenceVelocity;
    }// class

    public class CollidedMaterial
    {
        public Collision contact;
        public Collision drag;
    }// class

    public string name;
    CollidedMaterial defaultCollidedMaterial;
    Dictionary<string, CollidedMaterial> collidedMaterials = new Dictionary<string, CollidedMaterial>();

    public SoundMaterial(string name, CollidedMaterial defaultCollidedMaterial, Dictionary<string, CollidedMaterial> cm)
    {
        this.name = name;
        this.defaultCollidedMaterial = defaultCollidedMaterial;
        // Keeps the caller's dictionary rather than copying it, so later changes to it show up
        // here.
        collidedMaterials = cm;
    }// SoundMaterial()

    /// <summary>
    /// Returns false with a null clip and 0 velocity when the material has no entry and no default,
    /// or when its clip list is empty; also false, with a null clip, when the picked clip is missing.
    /// </summary>
    public bool getContact(PhysicMaterial material, float random, out AudioClip clip, out float refVel)
    {
        CollidedMaterial collidedMaterial;

        // pick between default contact or material dependent contact
        if (!collidedMaterials.TryGetValue(material.name, out collidedMaterial))
        {
            if (defaultCollidedMaterial != null)
            {
                collidedMaterial = defaultCollidedMaterial;
            }
            else
            {
                clip = null;
                refVel = 0.0f;
                return false;
            }
        }// if

        if (collidedMaterial.contact.audioClips.Length == 0)
        {
            clip = null;
            refVel = 0.0f;
            return false;
        }

        // pick the audio clip properties 
        int index = (int)Mathf.Min(random * collidedMaterial.contact.audioClips.Length, collidedMaterial.contact.audioClips.Length - 1);
        clip = collidedMaterial.contact.audioClips[index];
        refVel = collidedMaterial.contact.referenceVelocity;
        if (clip == null)
            return false;
        return true;
    }// getContact()

    public bool getDrag(PhysicMaterial material, float random, out AudioClip clip, out float refVel)
    {
        CollidedMaterial collidedMaterial;

        // pick between default contact or material dependent contact
        if (!collidedMaterials.TryGetValue(material.name, out collidedMaterial))
        {
            if (defaultCollidedMaterial != null)
            {
                collidedMaterial = defaultCollidedMaterial;
            }
            else
            {
                clip = null;
                refVel = 0.0f;
                return false;
            }
        }// if

        if (collidedMaterial.drag.audioClips.Length == 0)
        {
            clip = null;
            refVel = 0.0f;
            return false;
        }

        // pick the audio clip properties 
        int index = (int)Mathf.Min(random * collidedMaterial.drag.audioClips.Length, collidedMaterial.drag.audioClips.Length - 1);
        clip = collidedMaterial.drag.audioClips[index];
        refVel = collidedMaterial.drag.referenceVelocity;
        if (clip == null)
            return false;
        return true;
    }// getDrag()

}// class
