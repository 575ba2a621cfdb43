/*
 * Draws a full-screen title splash that fades out after timeBeforeFade seconds, then shows two
 * logos, each dimmed to 0.2 alpha when its flag is off. Update lowers meshAlpha, flips
 * astoundSoundOn on the O key, and compares each flag with its value from the last frame so Wwise
 * is told only on a change. OnGUI reads the same alpha and flags to draw.
 */
using UnityEngine;

public class GUIFunctions : MonoBehaviour 
{
	private bool fade=false;
	private float meshAlpha;
	public float timeBeforeFade;
	public Texture AstoundLogo,LANLETRALogo,TitleBackground;
	private bool pastSplashScreen=false;
	private bool astoundSoundOn=true;
	private bool lastAstoundSoundOn=true;
	private bool acpOn=true;
	private bool lastAcpOn=true;
	
	// Use this for initialization
	void Start () 
	{		
		meshAlpha=1;
		// The fade starts only after this delay; until then fade stays false.
		Invoke("FadeOut",timeBeforeFade);
		Screen.showCursor=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(fade==true && meshAlpha>0)
		{
			// One step per frame, so from 1 the fade takes about 100 frames whatever the frame
			// time.
			meshAlpha-=.01f;
		}
		
		if(meshAlpha<=0){
			fade=false;	
		}
		
		// O is ignored only while the fade runs; before it starts and after it ends, O toggles.
		if(fade==false){
			if(Input.GetKeyUp("o")){
				
				if(astoundSoundOn==true){
					astoundSoundOn=false;
				}
				else{
					astoundSoundOn=true;
				}
			}
		}		
		
		if(lastAstoundSoundOn==false && astoundSoundOn==true){
			AkSoundEngine.PostEvent("Set_AstoundSoundOn", gameObject);
		}	
		else if(lastAstoundSoundOn==true && astoundSoundOn==false){
			AkSoundEngine.PostEvent("Set_AstoundSoundOff", gameObject);
		}
		
		// A change of acpOn switches the ACP total instance count between 8 and 0.
		if(lastAcpOn==false && acpOn==true){
			AkSoundEngine.SetACPTotalInstances(8);
		}	
		else if(lastAcpOn==true && acpOn==false){
			AkSoundEngine.SetACPTotalInstances(0);
		}
		
		lastAstoundSoundOn=astoundSoundOn;
		lastAcpOn=acpOn;
	}

	void FadeOut () {
		fade=true;
	}
	
	void OnGUI()
	{
		GUI.color=new Color(1,1,1,meshAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),TitleBackground);
		GUI.Box(new Rect(Screen.width*0.04f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.15f),AstoundLogo,GUIStyle.none);
		
		// Once the faded alpha reaches zero, the splash latch sets and stays set, and the logos
		// are redrawn by flag.
		if(GUI.color.a<=0){			
			GUI.color=new Color(1,1,1,1);
			pastSplashScreen=true;
		}
		
		if(pastSplashScreen==true)
		{
			if(astoundSoundOn==true){
				GUI.color=new Color(1,1,1,1);
			}
			else{
				GUI.color=new Color(1,1,1,0.2f);
			}
			GUI.Box(new Rect(Screen.width*0.04f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.15f),AstoundLogo,GUIStyle.none);
			
			if(acpOn==true){
				GUI.color=new Color(1,1,1,1);
			}
			else{
				GUI.color=new Color(1,1,1,0.2f);
			}
			GUI.Box(new Rect(Screen.width*0.85f,Screen.height*0.79f,Screen.width*0.4f,Screen.height*0.15f),LANLETRALogo,GUIStyle.none);
		}
	}
}
