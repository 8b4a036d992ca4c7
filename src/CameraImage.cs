/*
 * Attaches no behaviour: Start and Update are both empty.
 */
using UnityEngine;
using Vuforia;



public class CameraImage : MonoBehaviour
{
	void Start () {
	
	}
	

	void Update () {
	
	}

}
