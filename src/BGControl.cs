/*
 * Stretches the background sprite so it exactly fills the main orthographic camera's view, then
 * aligns it vertically with its parent.
 */
using UnityEngine;

public class BGControl : MonoBehaviour {


    // Use this for initialization
    void Start () {
        ResizeSpriteToScreen();//让图片自适应背景
    }

    // Update is called once per frame
    void Update () {
		
	}
    private void ResizeSpriteToScreen()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        if (sr == null)
            return;

        // Scale is reset first so bounds give the unscaled size. For example, orthographicSize 5
        // on a 1920x1080 screen gives a 17.78 by 10 view, so a 20 by 10 sprite gets scale 0.889,
        // 1.
        transform.localScale = new Vector3(1, 1, 1);

        float width = sr.bounds.size.x;
        float height = sr.bounds.size.y;
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        transform.localScale = new Vector3((worldScreenWidth / width), (worldScreenHeight / height), 1);

        transform.position = new Vector3(transform.position.x,transform.parent.position.y,transform.position.z);
    }
}
