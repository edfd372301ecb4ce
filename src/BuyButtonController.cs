using UnityEngine;

/// <summary>
/// A shop cell's buy button. A click is handed to the scene's ShopSceneController.
/// </summary>
public class BuyButtonController : MonoBehaviour
{
	public void SetAvailavility( bool isAvailable )
	{
		GetComponent<UIButton>().isEnabled = isAvailable;
	}

	void OnClick()
	{
		FindObjectOfType<ShopSceneController>().OnClickBuyButton( this );
	}
}
