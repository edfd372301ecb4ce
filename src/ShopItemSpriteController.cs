/*
 * Draws a shop item's icon from up to three layered sprites. Switch takes either a HanabiData,
 * whose icon type and colors are used directly, or a billing product, which is mapped by SKU to
 * one of two special types with a single white color. Both end in SwitchSprite. It picks sprite
 * names and colors by type and passes them to _SwitchSprite, which hides any layer left unused.
 */
using UnityEngine;

public class ShopItemSpriteController : MonoBehaviour
{
    public UISprite sprite1;
    public UISprite sprite2;
    public UISprite sprite3;

    /// <summary>
    /// Set by the latest Switch call and read by SwitchSprite; kept between calls.
    /// </summary>
    private int iconType;
    private Color[] iconColors;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Switch(HanabiData hanabi)
    {
        iconType = hanabi.iconType;
        iconColors = hanabi.iconColors;
        SwitchSprite();
    }

    private void SwitchSprite()
    {
        // Each case reads only the colors it needs, so iconColors must be long enough for the
        // type. SHINWARI_BOTAN uses [0] twice and [1], YAESHIN_BOTAN uses [0] to [2], and
        // YASHIIRI_BOTAN pairs a fixed yellow with [0]. Unknown types leave every sprite as it
        // was.
        switch (iconType) {
            case IconType.ICON_TYPE_MANSEI_BOTAN:
                _SwitchSprite("mansei_botan", iconColors[0]);
                break;
            case IconType.ICON_TYPE_SHINWARI_BOTAN:
                _SwitchSprite("botan_1", iconColors[0], "botan_2", iconColors[0], "botan_3", iconColors[1]);
                break;
            case IconType.ICON_TYPE_YAESHIN_BOTAN:
                _SwitchSprite("botan_1", iconColors[0], "botan_2", iconColors[1], "botan_3", iconColors[2]);
                break;
            case IconType.ICON_TYPE_YASHIIRI_BOTAN:
                _SwitchSprite("yashiiri", IconColor.ICON_COLOR_YELLOW, "botan_3", iconColors[0]);
                break;
            case IconType.ICON_TYPE_KIKU:
                _SwitchSprite("mansei_kiku", iconColors[0]);
                break;
            case IconType.ICON_TYPE_GINBASAKI:
            // These two types share one two-layer icon, just as GIN_KAMURO and NISHIKI_KAMURO
            // below share one.
            case IconType.ICON_TYPE_NISHIKISAKI:
                _SwitchSprite("kiku_1", iconColors[0], "kiku_2", iconColors[1]);
                break;
            case IconType.ICON_TYPE_YASHI:
                _SwitchSprite("yashi", iconColors[0]);
                break;
            case IconType.ICON_TYPE_GIN_KAMURO:
            case IconType.ICON_TYPE_NISHIKI_KAMURO:
                _SwitchSprite("kamuro", iconColors[0]);
                break;
            case IconType.ICON_TYPE_SENRIN:
                _SwitchSprite("senrin", iconColors[0]);
                break;
            case IconType.ICON_TYPE_HANABANRAI:
                _SwitchSprite("hanabanrai", iconColors[0]);
                break;
            case IconType.ICON_TYPE_REMOVE_AD:
                _SwitchSprite("remove", iconColors[0]);
                break;
            case IconType.ICON_TYPE_UNLOCK_ALL_HANABI:
                _SwitchSprite("unlock", iconColors[0]);
                break;
            default:
                // no op
                break;
        }
    }

    /// <summary>
    /// Layer 1 is always set. Layers 2 and 3 are shown only when given a non-empty name and are
    /// deactivated otherwise. So a one-name call such as "yashi" hides any extra layers left from
    /// an earlier icon.
    /// </summary>
    private void _SwitchSprite(string name1, Color color1, string name2 = "", Color color2 = new Color(), string name3 = "", Color color3 = new Color())
    {
        sprite1.spriteName = name1;
        sprite1.color = color1;
        if (name2 != string.Empty) {
            sprite2.gameObject.SetActive(true);
            sprite2.spriteName = name2;
            sprite2.color = color2;
        } else {
            sprite2.gameObject.SetActive(false);
        }
        if (name3 != string.Empty) {
            sprite3.gameObject.SetActive(true);
            sprite3.spriteName = name3;
            sprite3.color = color3;
        } else {
            sprite3.gameObject.SetActive(false);
        }
    }

    public void Switch(GoogleProductTemplate product)
    {
        // An SKU matching neither case keeps the previous iconType, and the single white color is
        // still applied.
        switch (product.SKU) {
            case "jp.quarotix.fireworks.item.1":   //googlePlay remove ad
                iconType = IconType.ICON_TYPE_REMOVE_AD;
                break;
            case "jp.quarotix.fireworks.item.2":   //googlePlay unlock allhanabi
                iconType = IconType.ICON_TYPE_UNLOCK_ALL_HANABI;
                break;
            default:    //non reachable
                break;
        }
        iconColors = new Color[] { IconColor.ICON_COLOR_WHITE };
        SwitchSprite();
    }


    /// <summary>
    /// Type codes matched in SwitchSprite; 101 and 102 are the codes Switch assigns to billing
    /// products, apart from the 1 to 12 range.
    /// </summary>
    public static class IconType
    {
        public const int ICON_TYPE_MANSEI_BOTAN = 1;
        public const int ICON_TYPE_SHINWARI_BOTAN = 2;
        public const int ICON_TYPE_YAESHIN_BOTAN = 3;
        public const int ICON_TYPE_YASHIIRI_BOTAN = 4;
        public const int ICON_TYPE_KIKU = 5;
        public const int ICON_TYPE_GINBASAKI = 6;
        public const int ICON_TYPE_NISHIKISAKI = 7;
        public const int ICON_TYPE_YASHI = 8;
        public const int ICON_TYPE_GIN_KAMURO = 9;
        public const int ICON_TYPE_NISHIKI_KAMURO = 10;
        public const int ICON_TYPE_SENRIN = 11;
        public const int ICON_TYPE_HANABANRAI = 12;

        public const int ICON_TYPE_REMOVE_AD = 101;
        public const int ICON_TYPE_UNLOCK_ALL_HANABI = 102;
    }

    /// <summary>
    /// Each read builds a new Color from RGB values, with alpha 1.
    /// </summary>
    public static class IconColor
    {
        public static Color ICON_COLOR_YELLOW { get { return new Color(1.0f, 1.0f, 0.5f); } }
        public static Color ICON_COLOR_GREEN { get { return new Color(0.5f, 1.0f, 0.5f); } }
        public static Color ICON_COLOR_RED { get { return new Color(1.0f, 0.5f, 0.5f); } }
        public static Color ICON_COLOR_BLUE { get { return new Color(0.5f, 0.5f, 1.0f); } }
        public static Color ICON_COLOR_WHITE { get { return new Color(1.0f, 1.0f, 1.0f); } }
    }
}
