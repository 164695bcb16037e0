using UnityEngine;
 
/// <summary>
/// Reads taps on the GUI: the frame a touch ends and the collider under it.
/// </summary>
public class ClickManager : MonoBehaviour
{
	public bool ButtonReleased(){
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}
	
	/// <summary>
	/// The name of the collider under the touch that ended this frame, seen through the GUI camera; else "".
	/// </summary>
	public string GetClickedObjName(){
		RaycastHit hit;
		if(ButtonReleased() && Physics.Raycast(ProjectReferences.GuiCameraRef.camera.ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity, -1)){
			return hit.collider.name;
		}
		return "";
	}
}
