using UnityEngine;

/// <summary>
/// Base of the scene controllers. Init loads the saved data, and GoToShop opens the shop.
/// </summary>
public class SceneController : MonoBehaviour
{
	public void Init()
	{
		SaveDataManager.Instance.Load();
	}

	public void GoToShop()
	{
		Application.LoadLevel( "Shop" );
	}
}
