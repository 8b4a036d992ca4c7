using UnityEngine;

public class SplashControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Invoke looks goMenu up by name, so renaming it breaks the 3-second jump.
        Invoke("goMenu", 3f);
    }

    void goMenu()
    {
        Application.LoadLevel(StartControl.screentype + "MainScene");
    }

    // Update is called once per frame
    void Update()
    {

    }

}
