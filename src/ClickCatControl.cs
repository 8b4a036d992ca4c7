/*
 * Plays catSound when a left mouse press casts a ray from the main camera whose nearest 3D
 * collider hit is tagged animal.
 */
using UnityEngine;

public class ClickCatControl : MonoBehaviour {

    public AudioSource catSound;

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Ignores clicks while the clip is still playing, so repeated clicks never restart it.
    /// </summary>
    private void playSound()
    {
        if (!catSound.isPlaying)
        {
            catSound.Play();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                //如果组件的标签是“animal”，就执行playSound()函数
                if (hit.transform.tag == "animal")
                {
                    playSound();
                }
            }
        }
    }
}
