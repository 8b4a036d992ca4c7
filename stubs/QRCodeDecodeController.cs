// Working replacement for the third-party QR decoder's controller, with only what QRControl uses.
// The phone's camera is a stand-in: the picture held up to it is an image file. While it works,
// the controller loads that picture with StbImageSharp and decodes it with ZXing.Net; it reports the
// text found once through onQRScanFinished, then waits for Reset.
using System;
using System.IO;
using StbImageSharp;
using UnityEngine;
using ZXing;

public class QRCodeDecodeController : MonoBehaviour
{
    internal static string picture; // the image file held up to the camera

    public event Action<string> onQRScanFinished;
    bool working;

    public void Reset()
    {
        working = true;
    }

    public void StopWork()
    {
        working = false;
    }

    void Update()
    {
        if (!working || picture == null)
            return;

        ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(picture), ColorComponents.RedGreenBlue);
        BarcodeReaderGeneric reader = new BarcodeReaderGeneric { Options = { PossibleFormats = new[] { BarcodeFormat.QR_CODE } } };
        Result result = reader.Decode(new RGBLuminanceSource(image.Data, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGB24));
        if (result != null)
        {
            working = false;
            onQRScanFinished?.Invoke(result.Text);
        }
    }
}
