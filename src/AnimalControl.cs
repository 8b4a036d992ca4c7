/*
 * Drives a tappable animal built from an idle child and a pose child, each with its own Animator,
 * plus child audio sources named aniSound and nameSound. A mouse press on the collider runs
 * PlayClick, which swaps to the pose child and plays its clip and sound. AnimationUpdate, polled
 * from FixedUpdate, watches clip progress to schedule the return to idle and to loop idle with
 * two-second pauses. Once the pose sound stops, it plays the name sound and shows nameText for
 * four seconds. initAnimal resets to idle.
 */
using UnityEngine;

public class AnimalControl : MonoBehaviour {
    /// <summary>
    /// True from PlayClick until the pose clip reaches its end point. It decides which half of
    /// AnimationUpdate runs and makes ReplayIdle do nothing.
    /// </summary>
    private bool onPose = false;
    private bool isPlayName = false;
    /// <summary>
    /// Set by PlayClick and cleared once the name sound starts, so each click plays the name at
    /// most once.
    /// </summary>
    private bool EndPlayPose = false;
    
    public GameObject idleAnimal = null;   // 1st child (idle anim)
    public GameObject postAnimal = null;   // 2nd child (post click anim)

    private AudioSource aniSound;
    private AudioSource nameSound;

    private Animator idleAnimator;
    private Animator poseAnimator;
    /// <summary>
    /// Keeps ReplayIdle from being scheduled again on every fixed step while the idle clip sits
    /// past its end point.
    /// </summary>
    private bool callReplay = false;
    public GameObject nameText;
    private bool isGiraffe = false;

    // Use this for initialization
    void Start()
    {
        nameText.SetActive(false);
        postAnimal.GetComponent<Animator>().enabled = false;

        aniSound = transform.Find("aniSound").gameObject.GetComponent<AudioSource>();
        nameSound = transform.Find("nameSound").gameObject.GetComponent<AudioSource>();

        idleAnimator = idleAnimal.GetComponent<Animator>();
        poseAnimator = postAnimal.GetComponent<Animator>();

        if (gameObject.name == "Giraffe")
        {
            isGiraffe = true;
        }
    }

    public void initAnimal()
    {
        idleAnimal.SetActive(true);
        postAnimal.SetActive(false);
        onPose = false;

        aniSound.Play();
        PlayIdle();
    }

    void Update()
    {
    }

    private void AnimationUpdate()
    {
        if (aniSound.isPlaying == false && isPlayName == false && EndPlayPose == true)
        {
            nameSound.Play();
            nameText.SetActive(true);
            isPlayName = true;
            EndPlayPose = false;
            CancelInvoke("HideText");
            Invoke("HideText", 4f);
        }

        if (!onPose) {

            // normalizedTime counts loops, so only its fraction is used. A value of 2.99 gives
            // 0.99, which reaches the threshold and schedules one replay two seconds later.
            if (idleAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 >= 0.98f && !callReplay) {
                callReplay = true;
                Invoke("ReplayIdle", 2.0f);
            }
        } else {
            if (isGiraffe) {
                // For the object named Giraffe, the pose is frozen at speed zero once its clip is
                // a little under half done, rather than played to the end.
                if(poseAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 >= 0.48f) {
                    poseAnimator.speed = 0.0f;
                    onPose = false;
                    Invoke("PlayIdle", 2.0f);
                }
            } else {
                if(poseAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 >= 0.98f) {
                    onPose = false;
                    Invoke("PlayIdle", 2.0f);
                }
            }
        }
    }

    private void ReplayIdle()
    {
        if (onPose)
        {
            return;
        }
        idleAnimal.SetActive(true);
        postAnimal.SetActive(false);
        callReplay = false;
        idleAnimator.SetTrigger("isClick");
    }

    private void HideText(){
        nameText.SetActive(false);
    }

    void FixedUpdate()
    {
        AnimationUpdate();
    }

    private void PlayIdle() {
        idleAnimal.SetActive(true);
        postAnimal.SetActive(false);
        callReplay = false;
        idleAnimator.SetTrigger("isClick");
    }

    public bool isTouched()
    {
        bool result = false;

        if (Input.touchCount > 0) {
            if (Input.touches[0].phase == TouchPhase.Began) {

                Vector3 p = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                Vector2 touchPos = new Vector2(p.x, p.y);
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)) {
                    result = true;
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(p.x, p.y);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                result = true;
            }
        }

        return result;
    }

    private void PlayClick() {
        onPose = true;
        // Drops a pending return to idle, so an earlier pose's timer cannot cut this new pose
        // short.
        CancelInvoke("PlayIdle");
        idleAnimal.SetActive(false);
        postAnimal.SetActive(true);

        poseAnimator.enabled = true;
        poseAnimator.speed = 1.0f;
        postAnimal.GetComponent<Animator>().SetTrigger("isClick");

        transform.Find("aniSound").GetComponent<AudioSource>().Play();

        isPlayName =false;
        EndPlayPose = true;

    }



    private void OnMouseDown()
    {
        PlayClick();
    }



    public void playBeginSound(){
        aniSound.Play();
    }


}
