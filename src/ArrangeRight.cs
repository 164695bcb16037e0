/*
 * Moves this object at start to the screen's top-right corner, seen through the GUI camera.
 */
using UnityEngine;

public class ArrangeRight : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.transform.position = ProjectReferences.GuiCameraRef.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 9.35f));
	}

    
}
