using UnityEngine;

/// <summary>
/// Opens and leaves the main menu's groups. SceneState is 0 while the main menu shows and 1 while
/// the about menu is open.
/// </summary>
public class GroupManager : MonoBehaviour {

    public int SceneState = 0;
    public GameObject aboutMenu;

    public void CallAboutMenu()
    {
        aboutMenu.SetActive(true);
        SceneState = 1;
    }

    public void CallBackGroup()
    {
        aboutMenu.SetActive(false);
        SceneState = 0;
    }
}
