using UnityEngine;

/// <summary>
/// A screenshot thumbnail. A click opens the share dialog on its picture.
/// </summary>
public class ScreenshotThumbnailController : MonoBehaviour
{
	public ShareDialogController dialog;

	public Texture GetTexture()
	{
		return GetComponent<UITexture>().mainTexture;
	}

	void OnClick()
	{
		dialog.Show( this );
	}
}
