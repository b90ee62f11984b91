/*
 * Shares a screenshot of the current screen through NativeShare. ShareScreenshotWithText hides or
 * shows a few scene objects, deletes any old capture and asks Unity to capture the screen. It then
 * polls every 0.05 s until the file appears, shares it and restores the objects. Screenshot is a
 * second route that reads the frame into a texture, writes a time-stamped PNG and shares it with
 * fixed text.
 */
using System.Collections;
using System.IO;
using UnityEngine;


public class ShareScoreButton : MonoBehaviour
{
    public string ScreenshotName = "screenshot.png";

    [SerializeField]
    private GameObject _lakeLadyHandToHide;
    
    [SerializeField]
    private GameObject _HookToHide;

    [SerializeField] 
    private GameObject _HoleCoverToShow;

    [SerializeField]
    private GameObject _LogoToShow;

    void Start()
    {
    }

    /// <summary>
    /// Paired with backToNormalAfterScreenshot, which reverses each of these four toggles.
    /// </summary>
    private void prepareToScreenshot()
    {
        _lakeLadyHandToHide.SetActive(false);
        _HookToHide.SetActive(false);
        _HoleCoverToShow.SetActive(true);
        _LogoToShow.SetActive(true);
    }
    
    private void backToNormalAfterScreenshot()
    {
        _lakeLadyHandToHide.SetActive(true);
        _HookToHide.SetActive(true);
        _HoleCoverToShow.SetActive(false);
        _LogoToShow.SetActive(false);
    }
    
    void Update()
    {

    }
    
    void OnMouseDown()
    {
        ShareScreenshotWithText("I managed to escape! What about you? Try Escape Lala: https://selvelio.com/EscapeLala");
    }
    
    public void ShareScreenshotWithText(string text)
    {
        prepareToScreenshot();
        string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        if (File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }

        // The capture is written after the frame renders, not during this call, which is why the
        // coroutine waits for the file; deleting the old file first keeps it from passing that
        // check early.
        ScreenCapture.CaptureScreenshot(ScreenshotName);
        StartCoroutine(delayedShare(screenShotPath, text));
    }

    private IEnumerator delayedShare(string screenShotPath, string text)
    {
        while (!File.Exists(screenShotPath))
        {
            yield return new WaitForSeconds(.05f);
        }

        NativeShare.Share(text, screenShotPath, "", "", "image/png", true, "");
        
        // The objects are restored only after the file exists and Share has been called; if the
        // file never appears, they stay in their screenshot state.
        backToNormalAfterScreenshot();
        
    }

    float width
    {
        get { return Screen.width; }
    }

    float height
    {
        get { return Screen.height; }
    }


    public void Screenshot()
    {
        StartCoroutine(GetScreenshot());
    }

    
    public IEnumerator GetScreenshot()
    {
        // ReadPixels needs the finished frame, so reading waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        var screenshotTexture =
            new Texture2D((int) width, (int) height, TextureFormat.RGB24, false);
        screenshotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshotTexture.Apply();
        Save_Screenshot(screenshotTexture);
    }

    void Save_Screenshot(Texture2D screenshot)
    {
        string date_time = System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
        // The dd-MM-yyyy_HH-mm-ss prefix gives each capture taken in a different second its own
        // file.
        string sshot_Path = Application.persistentDataPath + "/" + date_time + "_" + ScreenshotName;
        File.WriteAllBytes(sshot_Path, screenshot.EncodeToPNG());
        StartCoroutine(DelayedShare_Image(sshot_Path));
    }

    
    public void Clear_SavedScreenShots()
    {
        var directory = new DirectoryInfo(Application.persistentDataPath);
        // Matches every PNG in the folder, including the file used by ShareScreenshotWithText.
        var savedScreenShots = directory.GetFiles("*.png");

        foreach (var file in savedScreenShots)
        {
            File.Delete(file.FullName);
        }
    }

    private IEnumerator DelayedShare_Image(string screenShotPath)
    {
        while (!File.Exists(screenShotPath))
        {
            yield return new WaitForSeconds(.05f);
        }

        NativeShare_Image(screenShotPath);
    }

    private void NativeShare_Image(string screenShotPath)
    {
        string url = "";
        string subject = "Test subject.";
        string title = "Select sharing app";

        NativeShare.Share("Test text", screenShotPath, url, subject, "image/png", true, title);
    }
}
