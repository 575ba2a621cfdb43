/*
 * Checks every frame and quits the application while Escape is held.
 */
using System;
using UnityEngine;

[Serializable]
public class Escape : MonoBehaviour {
    public virtual void Update() {
        if (Input.GetKey("escape")) Application.Quit();
    }
}
