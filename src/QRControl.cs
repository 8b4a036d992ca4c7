/*
 * Runs a QR scan screen. Start subscribes getResult to the decoder's scan-finished event.
 * CallDecoder hides alerts, shows the frame and resets the decoder. Each result leads either to
 * activation or to the wrong-code alert. Activation saves a PlayerPrefs flag, plays a sound, shows
 * alert3 and stops the decoder.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class QRControl : MonoBehaviour
{
    /// <summary>
    /// Static, so its value outlives scene loads; Start clears it and CallDecoder sets it.
    /// </summary>
    public static bool readed = false;

    public GameObject alert1;
    public GameObject alert2;
    public GameObject alert3;

    public GameObject decoder;


    public GameObject frame;
    public GameObject mDecoderer;
    public QRCodeDecodeController mQRControl;
    public TextMesh mtext;
    public AudioSource activateSound;

    void Start()
    {
        readed = false;
        mQRControl.onQRScanFinished += getResult;
    }

    void Update()
    {
        
    }

    public void CallDecoder()
    {
        alert1.SetActive(false);
        alert2.SetActive(false);

        frame.SetActive(true);
        mQRControl.Reset();
        readed = true;
    }

    public void CallWrong()
    {
        alert2.SetActive(true);
        frame.SetActive(false);


    }

    public void callActivated()
    {
        PlayerPrefs.SetInt("activated",1);
        activateSound.Play();
        frame.SetActive(false);
        alert3.SetActive(true);
        mQRControl.StopWork();
    }

    public void finishActivated()
    {
        Application.LoadLevel("ScanScene");
    }

    public void OnBackButton()
    {

        mQRControl.StopWork();
        Application.LoadLevel(StartControl.screentype + "MainScene");
    }

    void getResult(string resultStr)
    {
        // A valid code either contains that host or equals "tadaar" exactly.
        if (resultStr.Contains("www.toymaker.example")|| resultStr=="tadaar")
        {
            callActivated(); 
        }
        else
        {
            CallWrong();
        }
    }

}
