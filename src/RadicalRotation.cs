using UnityEngine;

public class RadicalRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns a fixed 3-degree step each frame. The step is not scaled by Time.deltaTime, so the
        // speed follows the frame rate.
        transform.Rotate(Vector3.forward * 3f);
	}
}
