/*
 * Shows a screenshot in a dialog, lets the user zoom it to fit the widget and back, and shares it
 * to Facebook or Twitter or saves it as a PNG. Entry is through one of the Show overloads: a file
 * path is loaded by a coroutine, a thumbnail or texture is shown at once, and all end in
 * Show(Texture). Sharing goes through MakeShareImage, which sets the screenshot to its fitted
 * scale. It then either uses the raw texture or reads the whole screen into shareImage, then calls
 * a post or save callback that finishes in OnPost. The zoom, login and sharing flags, partly
 * advanced in FixedUpdate, stop these actions from overlapping.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareDialogController : MonoBehaviour
{
    public UITexture screenshot;
    public Texture2D shareImage;
    /// <summary>
    /// Height in pixels the screenshot is taken to have at scale 1; the fitted scale is
    /// widget.height divided by this, e.g. a 600-high widget gives 0.25.
    /// </summary>
    private const int screenshotHeight = 2400;
    /// <summary>
    /// Local y of the screenshot when not zoomed; zooming moves it between this and 0.
    /// </summary>
    private const int screenshotY = 60;
    private const float zoomDuration = 0.5f;

    public UIButton screenshotButton;

    public GameSceneController controller;
    public UIGrid action;
    public UIWidget facebookAction;
    public UILabel facebookLabel;
    public UIWidget twitterAction;
    public UILabel twitterLabel;
    public UIButton closeButton;

    public ShareScoreController shareScore;
    public UIButton toggleShareScoreButton;

    /// <summary>
    /// When set, Show(string) hides the score overlay and its toggle button before loading the
    /// file.
    /// </summary>
    public bool shouldHideScore = false;

    public delegate void OnCloseDelegate();
    public OnCloseDelegate onCloseFunc = null;

    public delegate void OnShareDelegate();
    /// <summary>
    /// Carries the share callback from MakeShareImage to the _MakeShareImage coroutine; cleared
    /// once it has run.
    /// </summary>
    private OnShareDelegate onShareFunc = null;

    /// <summary>
    /// At most one of these is set; ZoomInScreenShot and ZoomOutScreenShot refuse to start while
    /// either is true.
    /// </summary>
    private bool isZoomingIn = false;
    private bool isZoomingOut = false;
    private float zoomTime = 0.0f;
    private UIWidget widget;

    /// <summary>
    /// Set by MakeShareImage and blocks zooming; only OnPost clears it.
    /// </summary>
    private bool isSharing = false;
    /// <summary>
    /// Stops repeated login requests; cleared when a login callback shows its input, or by
    /// FixedUpdate after loginTimeout seconds.
    /// </summary>
    private bool isLoggingIn = false;
    private const float loginTimeout = 1.0f;
    private float loginTime = 0.0f;

    void Start()
    {
        // FixedUpdate and MakeShareImage read this widget's height, so they rely on Start having
        // run.
        widget = gameObject.GetComponent<UIWidget>();
    }

    void FixedUpdate()
    {
        // The zoom advances in fixed timesteps: t = zoomTime / 0.5 is clamped to 1, so with a 0.02
        // s step the zoom takes about 25 steps.
        if (isZoomingIn || isZoomingOut) {
            zoomTime += Time.fixedDeltaTime;
            float t = zoomTime / zoomDuration;
            if (t>=1.0f) {
                t = 1.0f;
            }

            // Scale at which the 2400-high screenshot fits the widget. Zooming in lerps the scale
            // from 1 to this and y from screenshotY to 0; zooming out does the reverse.
            float targetScale = widget.height / (float)screenshotHeight;
            if (isZoomingIn) {
                screenshot.gameObject.transform.localScale = new Vector3(Mathf.Lerp(1.0f, targetScale, t), Mathf.Lerp(1.0f, targetScale, t), Mathf.Lerp(1.0f, targetScale, t));
                screenshot.gameObject.transform.localPosition = new Vector3(screenshot.gameObject.transform.localPosition.x, Mathf.Lerp(screenshotY, 0.0f, t), screenshot.gameObject.transform.localPosition.z);
            } else if (isZoomingOut) {
                screenshot.gameObject.transform.localScale = new Vector3(Mathf.Lerp(targetScale, 1.0f, t), Mathf.Lerp(targetScale, 1.0f, t), Mathf.Lerp(targetScale, 1.0f, t));
                screenshot.gameObject.transform.localPosition = new Vector3(screenshot.gameObject.transform.localPosition.x, Mathf.Lerp(0.0f, screenshotY, t), screenshot.gameObject.transform.localPosition.z);
            }

            // Only a finished zoom-out brings the menu back, because ZoomInScreenShot hid it
            // before starting; resetting zoomTime readies the next zoom.
            if (t>=1.0f) {
                if (isZoomingOut) {
                    ShowMenu();
                }
                isZoomingIn = false;
                isZoomingOut = false;
                zoomTime = 0.0f;
            }
        }

        // Releases the login guard after a second even if no login callback arrives, so the share
        // buttons can be tried again.
        if (isLoggingIn) {
            loginTime += Time.fixedDeltaTime;
            if (loginTime > loginTimeout) {
                loginTime = 0.0f;
                isLoggingIn = false;
            }
        }
    }

    public void SetScreenshot(Texture texture)
    {
        screenshot.mainTexture = texture;
        // Keeps the aspect ratio at the label's current height: a 1024x768 texture on a 300-high
        // label gets width 1024*300/768 = 400. The integer math truncates, and a zero-height
        // texture divides by zero.
        screenshot.width = texture.width * screenshot.height / texture.height;
    }

    /// <summary>
    /// Both service entry points capture the current screen, start loading it, request login for
    /// the matching service and hide the score overlay.
    /// </summary>
    public void ShowWithScreenshotForTwitter()
    {
        string file = controller.CaptureCurrentScreenshot();
        Show(file);
        ShowTwitterInput();
        HideShareScore();
    }

    public void ShowWithScreenshotForFacebook()
    {
        string file = controller.CaptureCurrentScreenshot();
        Show(file);
        ShowFacebookInput();
        HideShareScore();
    }

    /// <summary>
    /// The dialog is activated before StartCoroutine because Unity cannot start a coroutine on an
    /// inactive GameObject; the texture arrives later through GetFileAndShow.
    /// </summary>
    public void Show(string file)
    {
        if (shouldHideScore) {
            toggleShareScoreButton.gameObject.SetActive(false);
            shareScore.Hide();
        }

        gameObject.SetActive(true);
        StartCoroutine(GetFileAndShow(file));
    }

    public IEnumerator GetFileAndShow(string file)
    {
        // Only this exact file name gets the one-second wait; any other file loads at once.
        if (file == "/screenshot_score.png") {
            // wait for a sec to ensure the file is generated
            yield return new WaitForSeconds(1);
        }

        string path = string.Empty;

        // Android and iOS players read from persistentDataPath; every other platform, including
        // the editor, reads from the folder above dataPath.
        switch (Application.platform) {
            case RuntimePlatform.Android:
                path = Application.persistentDataPath + file;
                break;
            case RuntimePlatform.IPhonePlayer:
                path = Application.persistentDataPath + file;
                break;
            default:
                path = Application.dataPath + "/.." + file;
                break;
        }

        Debug.Log("screenshot path:" + path);

        // WWW loads the file through a file URL; the coroutine resumes when loading finishes and
        // hands the resulting texture to Show(Texture).
        WWW www = new WWW("file:///" + path);
        yield return www;
        Show(www.texture);
    }


    /// <summary>
    /// Used for a stored thumbnail: the score toggle is shown labelled Score:ON and the overlay is
    /// shown before the texture. shareScore.Show has no effect unless a score was set.
    /// </summary>
    public void Show(ScreenshotThumbnailController thumbnail)
    {
        toggleShareScoreButton.gameObject.SetActive(true);
        UILabel label = toggleShareScoreButton.gameObject.GetComponent<UILabel>();
        label.text = "Score:ON";
        shareScore.Show();
        Show(thumbnail.GetTexture());
    }

    /// <summary>
    /// Every Show path ends here. It sets the texture and aspect ratio and raises the depth to 100
    /// so the dialog draws above lower-depth widgets. It then plays the TweenAlpha forward.
    /// </summary>
    public void Show(Texture texture)
    {
        gameObject.SetActive(true);

        SetScreenshot(texture);

        UIWidget widget = GetComponent<UIWidget>();
        widget.depth = 100;

        TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
        tween.PlayForward();
    }

    /// <summary>
    /// Puts the action panels back to the default menu before deactivating. The close callback
    /// fires once and is then cleared, so a later Hide does not call it again.
    /// </summary>
    public void Hide()
    {
        ResetAction();
        gameObject.SetActive(false);
        if (onCloseFunc != null) {
            onCloseFunc();
            onCloseFunc = null;
        }
    }

    public void SetOnCloseDelegate(OnCloseDelegate callback)
    {
        onCloseFunc = callback;
    }


    /// <summary>
    /// Login finishes asynchronously; _ShowFacebookInput is the callback that swaps the action grid
    /// for the Facebook input.
    /// </summary>
    public void ShowFacebookInput()
    {
        if (isLoggingIn) return;
        isLoggingIn = true;
        FacebookManager.Instance.LogIn(_ShowFacebookInput);
    }

    public void _ShowFacebookInput()
    {
        action.gameObject.SetActive(false);
        facebookAction.gameObject.SetActive(true);
        isLoggingIn = false;

        UIInput input = facebookAction.gameObject.GetComponentInChildren<UIInput>();
        input.defaultText = "Input message";
        // The message is prefilled only when a score has been set; the localized format gets
        // totalScore and rank as its first two arguments, and the label text is what gets posted.
        if (shareScore.scoreRank != null) {
            facebookLabel.text = string.Format(LocalizationManager.Instance.Localize("FacebookDefaultMessage"), shareScore.scoreRank.totalScore, shareScore.scoreRank.rank);
            input.value = facebookLabel.text;
        }
    }

    /// <summary>
    /// Puts the screenshot at its fitted scale with y 0, then makes shareImage in one of two ways.
    /// With the score overlay inactive, the screenshot texture itself is used, the callback runs at
    /// once and shareImage is cleared. Otherwise the screen is read in a coroutine so the overlay
    /// is part of the image.
    /// </summary>
    private void MakeShareImage(OnShareDelegate onShare = null)
    {
        // set to actual scale
        isSharing = true;
        onShareFunc = onShare;
        float targetScale = widget.height / (float)screenshotHeight;
        screenshot.gameObject.transform.localScale = new Vector3(targetScale, targetScale, targetScale);
        screenshot.gameObject.transform.localPosition = new Vector3(screenshot.gameObject.transform.localPosition.x, 0.0f, screenshot.gameObject.transform.localPosition.z);

        if (!shareScore.gameObject.activeSelf) {
            shareImage = (Texture2D)screenshot.mainTexture;
            if (onShare!=null) {
                onShare();
            }
            onShareFunc = null;
            shareImage = null;
            return;
        }
        // Started by name; onShareFunc carries the callback over to the coroutine.
        StartCoroutine("_MakeShareImage");
    }

    private IEnumerator _MakeShareImage()
    {
        // Waiting until the frame is rendered lets ReadPixels capture the fitted screenshot and
        // overlay as drawn.
        yield return new WaitForEndOfFrame();

        // Reads the full screen at its current resolution; Apply commits the pixels to the texture
        // before the callback uses it.
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        shareImage = texture;

        if (onShareFunc!=null) {
            onShareFunc();
            onShareFunc = null;
            shareImage = null;
        }
    }


    /// <summary>
    /// Completion step of every share path: it restores scale 1 and y screenshotY and clears
    /// isSharing so zooming works again. It then hides the dialog.
    /// </summary>
    public void OnPost()
    {
        screenshot.gameObject.transform.localScale = Vector3.one;
        screenshot.gameObject.transform.localPosition = new Vector3(screenshot.gameObject.transform.localPosition.x, screenshotY, screenshot.gameObject.transform.localPosition.z);

        isSharing = false;

        Hide();
    }

    public void ShareOnFacebook()
    {
        MakeShareImage(_ShareOnFacebook);
    }

    public void _ShareOnFacebook()
    {
        // OnPost is handed to the post call; when invoked, it resets and hides the dialog.
        FacebookManager.Instance.PostScreehShot(facebookLabel.text, shareImage, OnPost);
    }

    /// <summary>
    /// Same login guard as the Facebook path, with _ShowTwitterInput as the callback.
    /// </summary>
    public void ShowTwitterInput()
    {
        if (isLoggingIn) return;
        isLoggingIn = true;
        TwitterManager.Instance.LogIn(_ShowTwitterInput);
    }

    public void _ShowTwitterInput()
    {
        action.gameObject.SetActive(false);
        twitterAction.gameObject.SetActive(true);
        isLoggingIn = false;

        UIInput input = twitterAction.gameObject.GetComponentInChildren<UIInput>();
        input.defaultText = "Input message";
        if (shareScore.scoreRank != null) {
            twitterLabel.text = string.Format(LocalizationManager.Instance.Localize("TwitterDefaultMessage"), shareScore.scoreRank.totalScore, shareScore.scoreRank.rank);
            input.value = twitterLabel.text;
        }
    }

    public void ShareOnTwitter()
    {
        MakeShareImage(_ShareOnTwitter);
    }

    public void _ShareOnTwitter()
    {
        TwitterManager.Instance.PostScreehShot(twitterLabel.text, shareImage, OnPost);

        // Hides the dialog right after starting the post instead of waiting for OnPost.
        Hide();
    }

    public void SaveToFile()
    {
        MakeShareImage(_SaveToFile);
    }

    public void _SaveToFile()
    {
        // Always writes to the same file name, so File.WriteAllBytes replaces any earlier save;
        // OnPost then resets and hides the dialog.
        string path = Application.persistentDataPath + "/screenshot_saved.png";
        File.WriteAllBytes(path, shareImage.EncodeToPNG());
        Debug.Log("saved: " + path);
        OnPost();
    }

    /// <summary>
    /// Default state: action grid visible, both service inputs hidden.
    /// </summary>
    public void ResetAction()
    {
        action.gameObject.SetActive(true);
        facebookAction.gameObject.SetActive(false);
        twitterAction.gameObject.SetActive(false);
    }

    /// <summary>
    /// A zoom-in starts only when no zoom is running, the screenshot is at scale 1 and no share is
    /// in progress. The menu hides at the start and returns when the zoom-out ends.
    /// </summary>
    public void ZoomInScreenShot()
    {
        if (isZoomingIn || isZoomingOut) {
            return;
        }
        if (IsZoomedIn()) {
            return;
        }
        if (isSharing) return;
        HideMenu();
        isZoomingIn = true;
    }

    public void ZoomOutScreenShot()
    {
        if (isZoomingIn || isZoomingOut) {
            return;
        }
        if (!IsZoomedIn()) {
            return;
        }
        if (isSharing) return;
        isZoomingOut = true;
    }

    /// <summary>
    /// Any x scale other than exactly 1 counts as zoomed in, including the fitted scale that
    /// MakeShareImage leaves until OnPost resets it.
    /// </summary>
    public bool IsZoomedIn()
    {
        if (screenshot.gameObject.transform.localScale.x != 1.0f) {
            return true;
        }
        return false;
    }

    private void HideMenu()
    {
        action.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
    }

    private void ShowMenu()
    {
        action.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Setting the score also enables the overlay's Show, which is called right after.
    /// </summary>
    public void SetScore(int[] scores)
    {
        shareScore.SetScore(scores);
        shareScore.Show();
    }

    /// <summary>
    /// Flips the overlay's visibility and sets the toggle label to Score:OFF or Score:ON to match.
    /// </summary>
    public void ToggleShareScore()
    {
        toggleShareScoreButton.gameObject.SetActive(true);
        if (shareScore.gameObject.activeSelf) {
            shareScore.Hide();
            UILabel label = toggleShareScoreButton.gameObject.GetComponent<UILabel>();
            label.text = "Score:OFF";
        } else {
            shareScore.Show();
            UILabel label = toggleShareScoreButton.gameObject.GetComponent<UILabel>();
            label.text = "Score:ON";
        }
    }

    public void HideShareScore()
    {
        toggleShareScoreButton.gameObject.SetActive(false);
        shareScore.Hide();
    }
}
