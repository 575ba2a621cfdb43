/*
 * When the object starts, sets its animation to loop, then plays it.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimLoop : MonoBehaviour {
    public virtual void Start() {
        animation.wrapMode = WrapMode.Loop;
        animation.Play();
    }
}
