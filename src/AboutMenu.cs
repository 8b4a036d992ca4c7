/*
 * Turns a sprite into a button that opens the about menu. Each frame, Update asks isTouched
 * whether a press was released over this object's collider. Only while the GroupManager found in
 * Start reports SceneState 0 does it then call CallAboutMenu. isTouched also gives press feedback
 * by halving the sprite's alpha while it is held and restoring it on release.
 */
using UnityEngine;

public class AboutMenu : MonoBehaviour {

    /// <summary>
    /// Found by object name in Start and read every frame for its SceneState.
    /// </summary>
    private GroupManager mGroupManager;

	// Use this for initialization
	void Start () {
        this.mGroupManager = GameObject.Find("GroupManager").GetComponent<GroupManager>();
    }
	
	// Update is called once per frame
	void Update () {

        if (this.isTouched() && this.mGroupManager.SceneState == 0)
        {
            GameObject.Find("GroupManager").GetComponent<GroupManager>().CallAboutMenu();

        }
    }

    /// <summary>
    /// Returns true only in the frame a touch is released over this object, or a left mouse button
    /// when StartControl.onTest is set. For example, a press over the button gives alpha 0.5, and a
    /// release over it gives alpha 1 and true. A release elsewhere gives alpha 1 and false.
    /// </summary>
    public bool isTouched()
	{
		bool result = false;
		Vector3 p;
        Color color = gameObject.GetComponent<SpriteRenderer>().color;

        if (Input.touchCount > 0) {
			if(Input.touches[0].phase == TouchPhase.Began){
				
				p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    color.a = 0.5f;
                    gameObject.GetComponent<SpriteRenderer>().color = color;
                }
			}
			else if(Input.touches[0].phase == TouchPhase.Ended){
				p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                color.a = 1f;
                gameObject.GetComponent<SpriteRenderer>().color = color;

                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)) {
					result = true;
				}
			}
		}

        if (StartControl.onTest)
        {
            if (Input.GetMouseButtonDown(0))
            {
                p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    color.a = 0.5f;
                    gameObject.GetComponent<SpriteRenderer>().color = color;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                color.a = 1f;
                gameObject.GetComponent<SpriteRenderer>().color = color;

                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    result = true;
                }
            }
        }
       

        return result;
    }
}
