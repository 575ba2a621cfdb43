/*
 * Toggles an on/off state with the O key. It shows the state by fading this object's material and
 * the object named LANLETRA Logo to 0.2 alpha when off, and back to full opacity when on.
 */
using UnityEngine;

public class AstoundSoundToggler : MonoBehaviour 
{
	private bool astoundSoundOn=true;
	
	void Start () 
	{
		GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1);
		GameObject.Find("LANLETRA Logo").GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1);
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp fires once on release, so one press flips the state exactly once.
		if(Input.GetKeyUp("o")){
			
			if(astoundSoundOn==true){
				astoundSoundOn=false;
				GetComponent<MeshRenderer>().material.color = new Color(1,1,1,0.2f);	
				GameObject.Find("LANLETRA Logo").GetComponent<MeshRenderer>().material.color = new Color(1,1,1,0.2f);
			}
			else{
				astoundSoundOn=true;
				GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1);
				GameObject.Find("LANLETRA Logo").GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1);
			}
		}
	
	}
}
