/*
 * Checks the activation scene: each test builds QRScene anew, starts the decoder through
 * QRControl's methods and holds pictures up to the camera with show. Picture writes a QR code, or
 * a blank white square, as a TGA file in the temp folder, and the decoder reads that file on each
 * frame while it works.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZXing;

public class QRTests : GameTest
{
    public QRTests() => Program.Open("QRScene");

    static QRControl QR => Get<QRControl>("QRCode");

    /// <summary>A 200x200 picture of a QR code holding the text, or a blank one for null.</summary>
    static string Picture(string text)
    {
        // For null, every byte is 255, giving a plain white square with nothing to decode.
        byte[] pixels = text == null ? Enumerable.Repeat((byte)255, 200 * 200 * 4).ToArray()
            : new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 200, Height = 200 } }.Write(text).Pixels;
        string file = Path.Combine(Path.GetTempPath(), "qr-test-picture.tga");
        // An uncompressed 32-bit TGA, top row first: the BGRA pixels as ZXing writes them.
        File.WriteAllBytes(file, new byte[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 200, 0, 200, 0, 32, 40 }.Concat(pixels).ToArray());
        return file;
    }

    [Fact]
    public void AScannedCodeOfAnyOtherTextIsRefusedUntilScannedAgain()
    {
        Do("call QRCode CallDecoder");
        Assert.False(QR.alert1.activeSelf);
        Assert.False(QR.alert2.activeSelf);
        Assert.True(QR.frame.activeSelf);

        // The blank picture is tried on each of the five frames of wait 0.1 and never decodes, so
        // the frame stays up.
        Do("show " + Picture(null), "wait 0.1");
        Assert.False(QR.alert2.activeSelf);
        Assert.True(QR.frame.activeSelf);

        Do("show " + Picture("https://example.org/animals"));
        Assert.True(QR.alert2.activeSelf);
        Assert.False(QR.frame.activeSelf);
        Assert.Equal(0, Said("preference saved"));

        Do("call QRCode CallDecoder");
        // SetActive prints only on a change, so a second "alert2 shown" line means alert2 was
        // hidden and then shown again after the second CallDecoder.
        Assert.Equal(2, Said("alert2 shown"));
    }

    [Fact]
    public void ActivationIsSavedAndStopsTheDecoder()
    {
        Do("call QRCode CallDecoder", "call QRCode callActivated");
        Assert.Equal(1, PlayerPrefs.GetInt("activated"));
        Assert.Equal(1, Said("sound played: QRCode/activateSound"));
        Assert.False(QR.frame.activeSelf);
        Assert.True(QR.alert3.activeSelf);
        // After activation, a new code that fails the check brings no refusal alert.
        Do("show " + Picture("not an activation code"));
        Assert.False(QR.alert2.activeSelf);

        Do("call QRCode finishActivated");
        Assert.Equal("ScanScene", Engine.scene);
    }

    [Fact]
    public void BackOrEscapeLoadsTheChosenLayoutsMainScene()
    {
        StartControl.screentype = "ipad_";
        Do("tap 156 192");
        Assert.Equal("ipad_MainScene", Engine.scene);
        Program.Open("QRScene");
        Do("key Escape");
        Assert.Equal("ipad_MainScene", Engine.scene);
    }
}
