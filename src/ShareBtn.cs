/*
 * Shares a fixed sprite image with a fixed message through NativeShare. On click it writes the
 * sprite's texture as a PNG into the persistent data folder, replacing any earlier file. A
 * coroutine then waits until the file exists and opens the share dialog.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShareBtn : MonoBehaviour
{

    public Sprite SpriteToShare;
    public string ScreenshotName = "screenshot.png";

    private void Start()
    {
    }
    
    void OnMouseDown()
    {
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Share");
        ShareScreenshotWithText("Check out Escape Lala! A Magical Point & Click Escape Game https://selvelio.com/EscapeLala");
    }

    public void ShareScreenshotWithText(string text)
    {
        string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        if (File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }
        // EncodeToPNG needs a readable texture; the write finishes before the coroutine starts, so
        // its wait loop normally passes at once.
        File.WriteAllBytes(screenShotPath, SpriteToShare.texture.EncodeToPNG());;
        StartCoroutine(delayedShare(screenShotPath, text));
    }

    private IEnumerator delayedShare(string screenShotPath, string text)
    {
        while (!File.Exists(screenShotPath))
        {
            yield return new WaitForSeconds(.05f);
        }
        
        NativeShare.Share(text, screenShotPath, "", "", "image/png", true, "");
    }
    
}
