/*
 * Shows the level tutorial overlay and holds play nearly still until the player dismisses it.
 * Start keeps the level 1 or level 6 panel, deletes the other one, and fills the kept panel's
 * labels with localized text. On other levels neither panel is removed and only the
 * tap-to-continue label is set.
 */
using UnityEngine;
 
public class TutorialScript : MonoBehaviour
{	
	public TextMesh menu;
	public TextMesh leveltime;
	public TextMesh gunCooldown;
	public TextMesh totalTime;
	public TextMesh truckHealth;
	public TextMesh shoot;
	public TextMesh accelerate;
	public TextMesh brake;
	public TextMesh tapToContinue;
	
	void Start(){
		
		if( ProjectReferences.currentLevel == 1 ){
			Destroy(GameObject.Find("Tutorial2"));
		
			TextManager.GetTextWithFormatedMesh("id_menu", menu,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			TextManager.GetTextWithFormatedMesh("id_levelTime", leveltime,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			TextManager.GetTextWithFormatedMesh("id_totalTime", totalTime,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			TextManager.GetTextWithFormatedMesh("id_truckHealth", truckHealth,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			
			TextManager.GetTextWithFormatedMesh("id_accelerate", accelerate,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			TextManager.GetTextWithFormatedMesh("id_brake", brake,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			
		}
		
		if( ProjectReferences.currentLevel == 6 ){
			Destroy(GameObject.Find("Tutorial1"));
			
			TextManager.GetTextWithFormatedMesh("id_shoot", shoot,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
			TextManager.GetTextWithFormatedMesh("id_gunCooldown", gunCooldown,ProjectReferences.SuportedFontsRef.fontInterfete,-1F, 0F ,true);
		}
		
		TextManager.GetTextWithFormatedMesh("id_tapToContinue", tapToContinue,ProjectReferences.SuportedFontsRef.fontGui,-1F, 0F ,true);
	}
	
	void Update(){
		// Find returns null when no loading screen clone exists, and Unity's Object-to-bool
		// conversion treats that as false. Time is then slowed to 0.0001 rather than 0, which
		// nearly freezes the scene behind the overlay.
		if( GameObject.Find("LoadingScreen(Clone)") == false ){
			Time.timeScale = 0.0001F;
		}
		
		if(Input.GetButtonDown("Fire1") ||Input.GetKeyDown(KeyCode.Escape)){
			CloseTutorial();
		}
	}
	
	void CloseTutorial(){
		// Normal time is restored before the car starts and the overlay is removed, so gameplay
		// resumes.
		Time.timeScale = 1F;
		ProjectReferences.LevelManagerRef.StartCar();
		Destroy(gameObject);
	}
}
