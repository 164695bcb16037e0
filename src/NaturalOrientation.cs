using UnityEngine;
 
/// <summary>
/// Tells the device's natural orientation from its screen.
/// </summary>
public class NaturalOrientation : MonoBehaviour
{
	public const int PORTRAIT = 0;
	public const int LANDSCAPE = 1;
	
	/// <summary>
	/// A shorter side under 600 density-independent pixels (160 dpi each) is a phone, natural in portrait.
	/// </summary>
	public int GetDeviceDefaultOrientation(){
		float shorterSide = Screen.width < Screen.height ? Screen.width : Screen.height;
		return shorterSide / (Screen.dpi / 160F) < 600F ? PORTRAIT : LANDSCAPE;
	}
}
