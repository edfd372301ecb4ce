using UnityEngine;

/// <summary>
/// A menu that Toggle shows when it is hidden and hides when it is shown.
/// </summary>
public class AutoHideMenuController : MonoBehaviour
{
	public void Toggle()
	{
		gameObject.SetActive( !gameObject.activeSelf );
	}
}
