/*
 * Holds the player still behind a splash mesh. Start disables the player's CharacterController,
 * and after timeBeforeFade seconds the mesh fades by 0.01 alpha per frame.
 */
using UnityEngine;

public class SplashTransition : MonoBehaviour {

	private bool fade=false;
	private float meshAlpha;
	public float timeBeforeFade ;

	void Start () {	
		// Finding by tag needs a Player object to be present at Start.
		GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled=false;
		meshAlpha=1;
		Invoke("FadeOut",timeBeforeFade);
		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if(fade==true && meshAlpha>0)
		{			
			meshAlpha-=.01f;
			GetComponent<MeshRenderer>().material.color = new Color(1,1,1,meshAlpha);			
		}		
		
		// Once the mesh has faded, this runs every frame, re-enabling the controller and three
		// movement components.
		if(meshAlpha<=0)
		{			
			GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled=true;
			GameObject.FindWithTag("Player").GetComponent<MouseLook>().enabled=true;
			GameObject.FindWithTag("Player").GetComponent<FPSInputController>().enabled=true;
			GameObject.FindWithTag("Player").GetComponent<CharacterMotor>().enabled=true;
		}
						
	}

	void FadeOut () {
		fade=true;
	}

}
