/*
 * Turns on the attached particle emitter whenever OnSignal is called.
 */
using System;
using UnityEngine;

[Serializable]
public class EmitParticles : MonoBehaviour {
    public virtual void OnSignal() => particleEmitter.emit = true;
}
