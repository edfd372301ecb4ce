/*
 * Runs the two shop tabs, point items and special items, each with a sprite, button, label and
 * scroll list. ShowPointItem and ShowSpecialItem swap the tab styling and which scroll is active,
 * tracked in selectedItem. SetPointProducts and SetSpecialProducts rebuild a list from the cell
 * prefab and give each cell the scene controller found in Awake. ReLayout asks both grids to
 * reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopViewController : MonoBehaviour
{
    public UILabel myPointLabel;

    public UISprite pointSprite;
    public UIButton pointButton;
    public UILabel pointLabel;
    public UIScrollView pointItemScroll;

    public UISprite specialSprite;
    public UIButton specialButton;
    public UILabel specialLabel;
    public UIScrollView specialItemScroll;

    public string selectedTabSpriteName = "round_rect_fill";
    public string defaultTabSpriteName = "round_rect_stroke";

    public GameObject shopItemCellPrefab;

    private ShopSceneController controller;

    /// <summary>
    /// Tab ids stored in selectedItem, which starts at 0, so the first call to either Show method
    /// always applies its styling.
    /// </summary>
    private static readonly int SELECTED_ITEM_POINT = 1;
    private static readonly int SELECTED_ITEM_SPECIAL = 2;

    private int selectedItem;

    void Awake()
    {
        controller = FindObjectOfType<ShopSceneController>();
    }

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    public void ShowPointItem()
    {
        // Returns early when this tab is already selected, so repeated clicks change nothing.
        if (selectedItem == SELECTED_ITEM_POINT) {
            return;
        }

        // The selected tab gets the filled sprite and a black label, and the other tab gets the
        // stroke sprite and a white label. Only the selected tab's scroll is active.
        pointSprite.spriteName = selectedTabSpriteName;
        pointButton.normalSprite = selectedTabSpriteName;
        pointLabel.color = Color.black;
        pointItemScroll.gameObject.SetActive(true);

        specialSprite.spriteName = defaultTabSpriteName;
        specialButton.normalSprite = defaultTabSpriteName;
        specialLabel.color = Color.white;
        specialItemScroll.gameObject.SetActive(false);

        selectedItem = SELECTED_ITEM_POINT;
    }

    public void ShowSpecialItem()
    {
        if (selectedItem == SELECTED_ITEM_SPECIAL) {
            return;
        }

        pointSprite.spriteName = defaultTabSpriteName;
        pointButton.normalSprite = defaultTabSpriteName;
        pointLabel.color = Color.white;
        pointItemScroll.gameObject.SetActive(false);

        specialSprite.spriteName = selectedTabSpriteName;
        specialButton.normalSprite = selectedTabSpriteName;
        specialLabel.color = Color.black;
        specialItemScroll.gameObject.SetActive(true);

        selectedItem = SELECTED_ITEM_SPECIAL;
    }

    public void SetMyPoint(int point)
    {
        myPointLabel.text = point + "pts";
    }

    public void SetSpecialProducts(List<GoogleProductTemplate> products)
    {
        // The scroll is activated while rebuilding because GetComponentInChildren skips inactive
        // objects by default and the grid lies under it; the earlier active state is restored at
        // the end.
        bool isActive = specialItemScroll.gameObject.activeSelf;
        specialItemScroll.gameObject.SetActive(true);

        UIGrid grid = specialItemScroll.gameObject.GetComponentInChildren<UIGrid>();
        Debug.Log("grid: " + grid);

        List<Transform> children = grid.GetChildList();
        foreach (Transform child in children) {
            // Destroy takes effect at the end of the frame, not immediately.
            Destroy(child.gameObject);
        }

        foreach (GoogleProductTemplate product in products) {
            Debug.Log ("product: " + product);
            GameObject instance = (GameObject) Instantiate (shopItemCellPrefab);
            Debug.Log ("instance: " + instance);
            ShopItemCellController cell = instance.GetComponent<ShopItemCellController>();
            Debug.Log ("controller: " + cell);
            cell.controller = controller;
            cell.SetProduct(product);
            grid.AddChild(instance.transform);
            // Forces scale 1 on each cell after it has been added to the grid.
            instance.transform.localScale = Vector3.one;
        }

        // Flags the grid to lay out its children again instead of repositioning at once.
        grid.repositionNow = true;

        specialItemScroll.gameObject.SetActive(isActive);
    }

    public void SetPointProducts(List<HanabiData> products)
    {
        bool isActive = pointItemScroll.gameObject.activeSelf;
        pointItemScroll.gameObject.SetActive(true);

        UIGrid grid = pointItemScroll.gameObject.GetComponentInChildren<UIGrid>();
        
        List<Transform> children = grid.GetChildList();
        foreach (Transform child in children) {
            Destroy(child.gameObject);
        }

        foreach (HanabiData product in products) {
            GameObject instance = (GameObject) Instantiate (shopItemCellPrefab);
            ShopItemCellController cell = instance.GetComponent<ShopItemCellController>();
            cell.controller = controller;
            cell.SetProduct(product);
            grid.AddChild(instance.transform);
            instance.transform.localScale = Vector3.one;
        }

        grid.repositionNow = true;
        
        pointItemScroll.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Only sets the flag on both grids; each lays out its children when it next updates.
    /// </summary>
    public void ReLayout()
    {
        UIGrid pointGrid = pointItemScroll.gameObject.GetComponentInChildren<UIGrid>();
        pointGrid.repositionNow = true;
        UIGrid specialGrid = specialItemScroll.gameObject.GetComponentInChildren<UIGrid>();
        specialGrid.repositionNow = true;
    }
}
