using UnityEngine;
 
/// <summary>
/// The game's fonts, set in the scene.
/// </summary>
public class SuportedFonts : MonoBehaviour
{
	public Font fontGui;
	public Font fontInterfete;
}
