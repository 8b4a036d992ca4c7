/*
 * Puts this object's renderer at sorting order 5, and on the TitleLayer sorting layer when
 * titleBar is ticked.
 */
using UnityEngine;

public class TextUIControl : MonoBehaviour
{
    public bool titleBar;
    void Start()
    {
        if ( titleBar ) {
            gameObject.GetComponent<Renderer>().sortingLayerName = "TitleLayer";
        }
        gameObject.GetComponent<Renderer>().sortingOrder = 5;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
