/*
 * Makes a sprite a link button: when isTouched reports a touch released over its collider, Update
 * opens the web address picked by bType. Pressing dims the sprite, and a timed cancelPress
 * restores it 1.5 seconds later if the finger has not yet lifted.
 */
using UnityEngine;

public class AboutMenuControl : MonoBehaviour {
    /// <summary>
    /// Values 1 to 4 each select one address in Update; any other value makes the button open
    /// nothing.
    /// </summary>
    public int bType; //1 face,2 inst,3 youtube,4home
    bool pressed;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (isTouched())
        {
            if (bType == 1)
            {
                // code for opening project website in default browser
                Application.OpenURL("https://www.facebook.com/sampleplay/about/?entry_point=page_nav_about_item&tab=page_info");
            }
            if (bType == 2)
            {
                // code for opening project website in default browser
                Application.OpenURL("https://www.instagram.com/sampleplay/");
            }
            if (bType == 3)
            {
                // code for opening project website in default browser
                Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
            }
            if (bType == 4)
            {
                // code for opening project website in default browser
                Application.OpenURL("https://sampleplay.example/");
            }
        }


		
	}

	/// <summary>
	/// Run by Invoke from isTouched, so a press that never reaches a touch end still gets full
	/// opacity back.
	/// </summary>
	void cancelPress(){
		Color color = gameObject.GetComponent<SpriteRenderer>().color;
        color.a = 1f;
        gameObject.GetComponent<SpriteRenderer>().color = color;
		pressed = false;
	}

	/// <summary>
	/// Reads only the first touch, with no mouse fallback. A Began phase over the collider dims the
	/// sprite to alpha 0.5 and schedules cancelPress. An Ended phase restores alpha 1 wherever the
	/// finger lifts, but returns true only if it lifts over the collider.
	/// </summary>
	public bool isTouched()
	{
		bool result = false;
		Vector3 p;
		Color color;
		if (Input.touchCount > 0) {
			color = gameObject.GetComponent<SpriteRenderer>().color;

			if(Input.touches[0].phase == TouchPhase.Began){
				p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
                {
                    color.a = 0.5f;
                    gameObject.GetComponent<SpriteRenderer>().color = color;
					pressed = true;
					Invoke ("cancelPress", 1.5f);
                }
			}
			if(Input.touches[0].phase == TouchPhase.Ended){
				p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                color.a = 1f;
                gameObject.GetComponent<SpriteRenderer>().color = color;
				pressed = false;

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
