using UnityEngine;

public class SoundOptimizer : MonoBehaviour {

	public float disableDistance = 100f;
	
	private AudioListener listener;
	private float stopTime;
	private float stopPos;

	// Use this for initialization
	void Start () {
		
		listener = (AudioListener)FindObjectOfType(typeof(AudioListener));
		if( listener == null ) {
			Debug.Log( "optimizer is unable to find audio listener", this );
			enabled = false;
			return;
		}
		
		stopTime = Time.time;
		stopPos = 0;
		// Runs the distance check at once, so a far source stops before the first frame.
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		float distance = ((listener.transform.position - transform.position).magnitude);
		
		if( distance >= disableDistance ) {
			// Only the frame that stops the sound records where and when it stopped.
			if( audio.isPlaying == false ) return;
			Debug.Log( string.Format("stopping sound {0}", name), this );
			stopTime = Time.time;
			stopPos = audio.time;
			audio.Stop();
		}
		else {
			if( audio.isPlaying == false ) {
				Debug.Log( string.Format("playing sound {0}", name), this );
				audio.Play();
				// Skips ahead by the time spent stopped. A clip stopped at 3 s of 10 s and resumed
				// 25 s later starts at (3 + 25) % 10 = 8 s.
				audio.time = (stopPos + (Time.time - stopTime)) % audio.clip.length;
			}
		}
	}
}
