using UnityEngine;

public class CaptureCameraControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Copied once at start. It needs a parent camera, and later field-of-view changes are not
        // followed.
        gameObject.GetComponent<Camera>().fieldOfView = transform.parent.GetComponent<Camera>().fieldOfView;

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
