// Stand-in for the iTween tweening plug-in: MoveTo only, with the one ease the game names.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutExpo }

	Vector3 from, to;
	float time, elapsed;
	string oncomplete;

	/// <summary>Moves the object to x, y, z over time seconds, then sends oncomplete to it.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = new Vector3((float)args["x"], (float)args["y"], (float)args["z"]);
		tween.time = (float)args["time"];
		tween.oncomplete = (string)args["oncomplete"];
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < time) {
			transform.position = from + (to - from) * EaseInOutExpo(elapsed / time);
			return;
		}
		transform.position = to;
		Destroy(this);
		gameObject.SendMessage(oncomplete);
	}

	static float EaseInOutExpo(float t) {
		t *= 2;
		return t < 1 ? (float)System.Math.Pow(2, 10 * (t - 1)) / 2 : (2 - (float)System.Math.Pow(2, -10 * (t - 1))) / 2;
	}
}
