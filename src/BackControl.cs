/*
 * Handles the back action for a sprite button and for the device back key, which Unity reports as
 * Escape. In a QR scene it hands off to the QRControl on the object named QRCode. Otherwise it
 * asks GroupManager to go back, or in a scan scene it stops the Vuforia object tracker and loads
 * the main scene named from StartControl.screentype.
 */
using UnityEngine;
using Vuforia;

public class BackControl : MonoBehaviour {

    public Camera uiCamera;
    public bool hasUI = false;
    public bool goGuidMenu = false;

    public bool isScanScene;
    public bool isQRScene;

    // Use this for initialization
    void Start () {



	}
	
	// Update is called once per frame
	void Update () {
        if (isTouched() || Input.GetKeyDown(KeyCode.Escape))
        {
            if (isQRScene)
            {
                QRControl mQRControl = GameObject.Find("QRCode").GetComponent<QRControl>();
                mQRControl.OnBackButton();

            }
            else
            {
              
                
                // if in AR animal sence , 
                if (isScanScene == false)
                {
                    GameObject.Find("GroupManager").GetComponent<GroupManager>().CallBackGroup();
                }
                else
                {
                    TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                    Application.LoadLevel(StartControl.screentype + "MainScene");
                }


            }


        }


    }

    /// <summary>
    /// Checks only a left mouse press, not its release. With hasUI set, the point is converted
    /// through uiCamera instead of the main camera, for buttons drawn by a separate UI camera.
    /// </summary>
    public bool isTouched()
    {
        bool result = false;
        Vector3 p;
        if (Input.GetMouseButtonDown(0))
        {
            if (hasUI == false)
            {
                p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                p = uiCamera.ScreenToWorldPoint(Input.mousePosition);
            }

            Vector2 touchPos = new Vector2(p.x, p.y);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                result = true;
            }
        }
        return result;
    }
}
