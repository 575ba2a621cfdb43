/*
 * Holds a doppler ratio and a listener transform set in the inspector.
 */
using UnityEngine;

public class RZWwiseDoppler : MonoBehaviour 
{

	public float	dopplerRatio;
	public Transform listenerTransform;
	
	void Start () 
	{

	}
	
	void FixedUpdate () 
	{

	}
}
