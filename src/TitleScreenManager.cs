/*
 * Drives the title screen. It waits until no full-screen ad is showing, then starts the title
 * music and accepts input half a second later. Released clicks are dispatched by the clicked
 * object's name to the play, Facebook, Twitter or sound-settings actions, and Escape opens the
 * exit popup. DisableTitle slides the two top corner groups off screen and stops Update, and
 * EnableTitle slides them back to the positions DisableTitle stored.
 */
using UnityEngine;
 
public class TitleScreenManager : MonoBehaviour
{
	GameObject topRightRef;
	GameObject topLeftRef;	
 
	/// <summary>
	/// Filled by DisableTitle. Until then they are zero vectors, so calling EnableTitle first would
	/// move both groups to the origin.
	/// </summary>
	Vector3 initialRightPoz;
	Vector3 initialLeftPoz;
	
	bool titleEnabled = false;
	
	bool permitClick = false;
 
	void Start(){
		topRightRef = GameObject.Find("TopRight");
		topLeftRef = GameObject.Find("TopLeft");
		
		UpdateFont();
		
		// Quality level 0 turns scene fog off.
		if(ProjectReferences.qualitySettings == 0){
			RenderSettings.fog = false;	
		}
		
	}
	
	void Update(){
		
		if( titleEnabled ){
			if( permitClick )
			{
				if(Input.GetKeyDown(KeyCode.Escape)){
					DisableTitle();
					ProjectReferences.showExitPopup = true;
				}
				
				if(ProjectReferences.ClickManagerRef.ButtonReleased()){
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Play"){	
						
						GA.API.Design.NewEvent("Lang:"+TextManager.currentLanguage);
						Debug.Log("play");
						
						ProjectReferences.fromTitleScreen = true;
						ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1F,false);
						ProjectReferences.SoundManagerRef.FadeOutLoop();
						ProjectReferences.destroyCurrentLevel = true;
						GameManager.MakeDecision();
					}
					
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Facebook"){	
						Debug.Log("facebook");
						gameObject.GetComponent<FbShare>().ShareOnFacebook();
 
						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD",1F,false);
					}
					
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Twitter"){	
						Debug.Log("Twitter");
 
						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD",1F,false);
						gameObject.GetComponent<ShareScript>().ShareOnTwitter();
					}
					
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Sound"){	
						Debug.Log("Button_Sound");
						
						DisableTitle();
						
						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD",1F,false);
 
						ProjectReferences.showSettingsPopup = true;
					
						enabled = false;
					}
				}
			}
		}else{
			// Runs every frame until the ad flag clears. Setting titleEnabled then makes this
			// branch one-shot, so the music and the delayed PermitClick start only once.
			if(ProjectReferences.AdvertisementManagerRef.showFullScreenAdd == false){
				
				titleEnabled = true;
				
				// Invoke uses scaled time, so clicks are accepted after 0.5 seconds of game time.
				Invoke("PermitClick",0.5F);
								
				ProjectReferences.SoundManagerRef.AddLoopSound("Music_TitleScreen",true,1F,true);
			}
		}
	}
	
	void PermitClick(){
		permitClick = true;
	}
	
	public void DisableTitle(){
		enabled = false;
		
		// The current positions are saved before moving so EnableTitle can bring the groups back.
		// The tweens change only x, to -30 and 30, over 0.3 seconds.
		initialLeftPoz = topLeftRef.transform.position;
		initialRightPoz = topRightRef.transform.position;
		
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topLeftRef , -30F, initialLeftPoz.y,initialLeftPoz.z ,0.3F, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween",null ,0, 0F ,"");
		
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topRightRef , 30F, initialRightPoz.y,initialRightPoz.z ,0.3F, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween",null ,0, 0F ,"");
	}
	
	public void EnableTitle(){
		
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topLeftRef , initialLeftPoz.x, initialLeftPoz.y,initialLeftPoz.z ,0.3F, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween",null ,0, 0F ,"");
		
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topRightRef , initialRightPoz.x, initialRightPoz.y,initialRightPoz.z ,0.3F, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween",null ,0, 0F ,"");
	
		// titleEnabled and permitClick stay true after DisableTitle, so once re-enabled, clicks
		// are handled again right away.
		enabled = true;
		
		UpdateFont();
	}
	
	void UpdateFont(){
		// Rebuilds the Play label's localized text. EnableTitle calls this again, so the label is
		// rebuilt after returning from a popup.
		TextManager.GetTextWithFormatedMesh("id_play", GameObject.Find("Button_PlayText").GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontGui,0.19F, 0F ,true);
 
	}
}
