/*
 * A single shop list cell that shows either a point-priced item or a store billing product, and
 * routes its buy button to match. Each SetProduct fills the labels and icon and records which kind
 * the cell holds. Buy then sends billing items to BillingManager and point items to the scene
 * controller, whose result callback disables the button on success.
 */
using UnityEngine;

public class ShopItemCellController : MonoBehaviour
{
    public ShopSceneController controller;

    public UILabel nameLabel;
    public UILabel detailLabel;
    public UILabel priceLabel;
    public BuyButtonController buyButton;
    public ShopItemSpriteController itemSprite;

    private string productId;
    private bool isBillingItem = false;
    private HanabiData hanabiData;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    public void SetProduct(HanabiData product)
    {
        hanabiData = product;
        productId = product.id.ToString();

        nameLabel.text = product.name;
        detailLabel.text = "Color: " + product.colorName;
        priceLabel.text = product.price + "pts";

        isBillingItem = false;

        itemSprite.Switch(product);

        // The button is available only while the item is still locked.
        buyButton.SetAvailavility(!product.isUnlocked);
    }

    public void SetProduct(GoogleProductTemplate product)
    {
        // Billing products switch both labels to the dynamic font of a UIFont loaded from
        // Resources, so that resource must exist with a UIFont component.
        GameObject font = (GameObject)Resources.Load("HiraginoMaruGothic");
        UIFont uiFont = font.GetComponent<UIFont>();
        nameLabel.trueTypeFont = uiFont.dynamicFont;
        detailLabel.trueTypeFont = uiFont.dynamicFont;

        productId = product.SKU;
        // One SKU gets the unlock-all title; every other SKU is labelled as ad removal.
        nameLabel.text = (product.SKU == "jp.quarotix.fireworks.item.2") ? LocalizationManager.Instance.Localize("UnlockAllHanabi") : LocalizationManager.Instance.Localize("RemoveAd");
        detailLabel.text = product.description;
        priceLabel.text = product.price;

        isBillingItem = true;

        itemSprite.Switch(product);
        buyButton.SetAvailavility(!BillingManager.Instance.IsItemPurchased(product));

        // further check
        if (product.SKU == "jp.quarotix.fireworks.item.2" && HanabiData.HasUnlockedAll()) {
            buyButton.SetAvailavility(false);
        }
    }

    public void Buy()
    {
        // Billing results do not come back to OnPurchaseFinished here; they go to the scene
        // controller's OnPurchaseBillingItemFinished.
        if (isBillingItem) {
            BillingManager.Instance.purchase(productId);
        } else {
            controller.BuyPointItem(hanabiData, OnPurchaseFinished);
        }
    }

    public void OnPurchaseFinished(bool success)
    {
        if (success) {
            buyButton.SetAvailavility(false);
        }
    }
}
