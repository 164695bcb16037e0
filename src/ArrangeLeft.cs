/*
 * Moves this object at start to the screen's top-left corner, seen through the GUI camera.
 */
using UnityEngine;

public class ArrangeLeft : MonoBehaviour {
    // Use this for initialization
    void Start() {
        gameObject.transform.position = ProjectReferences.GuiCameraRef.camera.ScreenToWorldPoint(new Vector3(0, Screen.height, 9.35f));
    }


}
