/*
 * Captures a square image from a dedicated camera and hands it to the native share sheet. Start
 * creates a readable texture and a RenderTexture, both m_imageDimension pixels per side, points
 * the camera at the RenderTexture and turns the camera and canvas off. ShareScreenshot starts a
 * coroutine that turns them back on, shows the vehicle trail, waits, renders once and copies the
 * pixels into the readable texture. It then turns the camera and canvas off and saves the image. A
 * second coroutine waits until the file exists and then calls NativeShare with the localized
 * texts.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using I2.Loc;

public class NativeShareScreenShot : MonoBehaviour
{
    [SerializeField] UnityEngine.Camera m_renderCamera;
    [SerializeField] GameObject m_renderCanvas;
    [SerializeField] VehicleSkinMediator m_vehicleSkinMediator;
    [SerializeField] LocalizedString m_shareText;
    [SerializeField] LocalizedString m_chooserText;
    [SerializeField] LocalizedString m_shareSubject;
    [SerializeField] float m_waitForScreenshotSeconds = 1.0f;
    [SerializeField] int m_imageDimension = 1080;

    string m_screenshotName;

    RenderTexture m_renderedTexture;
    Sprite m_sprite;
    Texture2D m_texture2D;

    public void ShareScreenshot()
    {
        StartCoroutine(RenderScreenshot());
    }

    private void Start()
    {
        // The texture and the render target have the same side length, so the ReadPixels rectangle
        // in RenderScreenshot covers the whole frame. With the default of 1080, both are 1080 by
        // 1080.
        m_texture2D = new Texture2D(m_imageDimension, m_imageDimension, TextureFormat.ARGB32, false);
        m_renderedTexture = new RenderTexture(m_imageDimension, m_imageDimension, 32, RenderTextureFormat.ARGB32);
        m_renderedTexture.Create();

        // ** Set up the camera to render to the RenderTexture
        m_renderCamera.aspect = 1.0f;
        // Pointing the camera at the texture keeps its output off the screen. The aspect of 1
        // above matches the square target so the image is not stretched.
        m_renderCamera.targetTexture = m_renderedTexture;

        m_screenshotName =  GameConstants.SCREENSHOT_FILE_NAME;

        SetRenderElementsActive(false);
    }

    private void OnDestroy()
    {
        // The textures made in Start go with this component.
        Destroy(m_texture2D);
        Destroy(m_renderedTexture);
    }

    private IEnumerator RenderScreenshot()
    {
        SetRenderElementsActive(true);
        m_vehicleSkinMediator.ShowTrail();

        // The wait gives the enabled camera, canvas and trail time to appear before the capture.
        // It defaults to one second.
        yield return new WaitForSeconds(m_waitForScreenshotSeconds);

        m_renderCamera.Render();
        // ReadPixels copies from the active RenderTexture, so this must be set before the read and
        // cleared straight after it.
        RenderTexture.active = m_renderedTexture;
        m_texture2D.ReadPixels(new Rect(0, 0, m_imageDimension, m_imageDimension), 0, 0);
        m_texture2D.Apply();
        RenderTexture.active = null;
        m_renderedTexture.DiscardContents();
        m_renderedTexture.Release();

        SetRenderElementsActive(false);

        SaveToDisk(m_texture2D);
    }

    void SaveToDisk(Texture2D a_texture2D)
    {
        var path = Application.persistentDataPath + "/" + m_screenshotName;

        // A file left by an earlier share is deleted first, so the wait in DelayedShareImage looks
        // for the new file instead of finding the old one at once.
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        TextureUtil.SaveTexture2D(a_texture2D, path);
        StartCoroutine(DelayedShareImage(path));
    }
   
    IEnumerator DelayedShareImage(string a_screenShotPath)
    {
        // Checks every 0.05 seconds and moves on only once the saved file exists.
        while (!File.Exists(a_screenShotPath))
        {
            yield return new WaitForSeconds(.05f);
        }
        NativeShareImage(a_screenShotPath);
        yield break;
    }

    void NativeShareImage(string a_screenShotPath)
    {
        Debug.Log("Native Share - body: " + (string)m_shareText + " filepath: " + a_screenShotPath + " url: ''  m_shareSubject: " + (string)m_shareSubject + "mimeType: image/png Chooser: true Chooser Text: " + (string)m_chooserText);
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.SOCIAL_SHARE);

        // Passes an empty URL, the PNG mime type and true for the chooser flag. The
        // LocalizedString fields are passed as they stand, while the log above casts them to
        // string.
        NativeShare.Share(m_shareText, a_screenShotPath, string.Empty, m_shareSubject, "image/png", true, m_chooserText);
    }

    void SetRenderElementsActive(bool a_isActive)
    {
        m_renderCamera.enabled = a_isActive;
        m_renderCanvas.SetActive(a_isActive);
    }
}
