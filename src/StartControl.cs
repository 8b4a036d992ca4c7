using UnityEngine;

public class StartControl : MonoBehaviour {

    public static string screentype = string.Empty;
    public static bool onTest;
    // Use this for initialization
    void Start()
    {
        // Height over width: 2048/1536 = 1.33 selects the "ipad_" scenes, while 1920/1080 = 1.78
        // keeps the empty prefix.
        float aspectRatio = Screen.height / (Screen.width * 1.0f);
        if (aspectRatio < 1.7)
        {
            screentype = "ipad_";
        }
        Application.LoadLevel(screentype + "MainScene");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
