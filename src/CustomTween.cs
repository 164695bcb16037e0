using System.Collections;
using UnityEngine;
 
/// <summary>
/// Starts a tween of the named type on an object.
/// </summary>
public class CustomTween : MonoBehaviour
{
	public void CustomTweenType(string type, GameObject target, float x, float y, float z, float time, iTween.EaseType easeType, bool option, string onComplete, object extra1, int extra2, float extra3, string extra4){
		if(type == "MoveTo"){
			iTween.MoveTo(target, new Hashtable{ {"x", x}, {"y", y}, {"z", z}, {"time", time}, {"easetype", easeType}, {"oncomplete", onComplete} });
		}
	}
}
