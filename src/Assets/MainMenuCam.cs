using UnityEngine;

public class MainMenuCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps the current screen size and switches to full screen.
        Screen.SetResolution(Screen.width, Screen.height, true);
    }
	
	// Update is called once per frame
	void Update () {

	}
}
