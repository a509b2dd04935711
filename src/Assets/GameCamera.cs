/*
 * Follows the object tagged Player every frame from 30 units behind it on z. The camera keeps its
 * own height until StopMoving freezes it in place.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {

    private Transform Target;

    private Vector3 CameraPos;

    bool moving = true;

	// Use this for initialization
	void Start () {
        Screen.SetResolution(Screen.width, Screen.height, true);
        Target = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {
        if (moving)
        {
            CameraPos = new Vector3(Target.position.x, transform.position.y, Target.position.z - 30);

            transform.position = CameraPos;
        }
    }

    public void StopMoving()
    {
        moving = false;
    }

}
