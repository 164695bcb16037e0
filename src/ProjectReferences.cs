using UnityEngine;
 
/// <summary>
/// Joins the scripts: the scene's shared references and the flags passed between screens, as statics.
/// </summary>
public class ProjectReferences : MonoBehaviour
{
	public static GameObject GuiCameraRef;
	public static ClickManager ClickManagerRef;
	public static SoundManager SoundManagerRef;
	public static CustomTween CustomTweenRef;
	public static SuportedFonts SuportedFontsRef;
	public static AdvertisementManager AdvertisementManagerRef;
	public static LevelManager LevelManagerRef;
	
	public static int currentLevel = 1;
	public static int currentCarUpgrade = 0;
	public static int qualitySettings = 0;
	
	public static bool fromTitleScreen = false;
	public static bool destroyCurrentLevel = false;
	public static bool showExitPopup = false;
	public static bool showSettingsPopup = false;
	public static bool showLevelSelect = false;
	
	void Awake(){
		GuiCameraRef = GameObject.Find("GuiCamera");
		
		// The managers sit on this object; a level adds its LevelManager.
		ClickManagerRef = GetComponent<ClickManager>();
		SoundManagerRef = GetComponent<SoundManager>();
		CustomTweenRef = GetComponent<CustomTween>();
		SuportedFontsRef = GetComponent<SuportedFonts>();
		LevelManagerRef = GetComponent<LevelManager>();
		
		// The advertisement object is kept across scene loads.
		AdvertisementManagerRef = GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>();
	}
}
