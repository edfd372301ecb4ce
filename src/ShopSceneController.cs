/*
 * Runs the shop scene. On Start it registers for billing results, fills the view with point items
 * and billing products, selects the point tab and shows the saved point balance. Point purchases
 * are checked and paid here from the saved point value. Each result goes to the one-shot
 * onPurchaseFinished callback, or to GoToShop when no callback is set.
 */
using UnityEngine;

public class ShopSceneController : SceneController
{
    public delegate void OnPurchaseFinishedFunc(bool success);
    public ShopViewController shopView;
    public AutoHideMenuController confirmDialog;

    public OnPurchaseFinishedFunc onPurchaseFinished = null;

    void Awake()
    {
        Init();
    }

    void Start()
    {
        // Billing completions come back through OnPurchaseBillingItemFinished, which always
        // reports success.
        BillingManager.Instance.callback = OnPurchaseBillingItemFinished;

        SetupPointItems();
        SetupBillingItems();

        shopView.ShowPointItem();

        int myPoint = GetMyPoint();
        shopView.SetMyPoint(myPoint);

        shopView.ReLayout();
    }

    private void SetupPointItems()
    {
        var products = HanabiData.GetAllHanabiData();
        if (products == null) {
            return;
        }
        Debug.Log ("" + this + " show point products: " + products.Count);
        shopView.SetPointProducts (products);
    }

    private void SetupBillingItems()
    {
        var products = BillingManager.Instance.GetProducts();
        if (products == null) {
            return;
        }
        Debug.Log ("" + this + " show special products: " + products.Count);
        shopView.SetSpecialProducts(products);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickBuyButton(BuyButtonController buttonController)
    {
        confirmDialog.Toggle();
    }

    public void OnPurchaseBillingItemFinished()
    {
        OnPurchaseFinished(true);
    }

    /// <summary>
    /// The callback is cleared after one use, so each BuyPointItem result is reported once; a
    /// result arriving with no callback set falls back to GoToShop.
    /// </summary>
    public void OnPurchaseFinished(bool success) {
        if (onPurchaseFinished != null) {
            onPurchaseFinished(success);
            onPurchaseFinished = null;
        } else {
            GoToShop();
        }
    }

    /// <summary>
    /// The callback is stored first so that both failure exits report false through it. With 500
    /// points and a price of 300, the new balance of 200 is saved and shown before the item is
    /// unlocked. A price of 600 fails and changes nothing.
    /// </summary>
    public void BuyPointItem(HanabiData hanabiData, OnPurchaseFinishedFunc callback)
    {
        onPurchaseFinished = callback;

        if (hanabiData.isUnlocked) {
            OnPurchaseFinished(false);
            return;
        }

        var myPoint = GetMyPoint();
        if (myPoint < hanabiData.price) {
            OnPurchaseFinished(false);
            return;
        }

        var newPoint = myPoint - hanabiData.price;
        Debug.Log("buy point item, prev point: " + myPoint + ", new point: " + newPoint);
        SetMyPoint(newPoint);
        shopView.SetMyPoint(newPoint);

        hanabiData.Unlock();

        OnPurchaseFinished(true);
    }

    public int GetMyPoint()
    {
        return SaveDataManager.Instance.GetInt("Point", "value");
    }

    public void SetMyPoint(int point)
    {
        SaveDataManager.Instance.SaveInt("Point", "value", point);
    }
}
