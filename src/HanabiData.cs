/*
 * Holds a fixed catalogue of twelve fireworks, each with a price, icon, prefab path and weight,
 * and builds new objects on every GetAllHanabiData call. Lock state is not kept on the objects:
 * isUnlocked asks SaveDataManager each time, so saved unlocks show only after SaveDataManager.Load
 * has run, as SceneController.Init does. GetEmissionData turns one entry into a fresh EmissionData
 * by loading its prefab through Resources.
 */
using UnityEngine;
using System.Collections.Generic;
using IconType = ShopItemSpriteController.IconType;
using IconColor = ShopItemSpriteController.IconColor;

/// <summary>
/// The firework catalogue, one firework for each icon type. Fireworks priced 0 are unlocked from
/// the start; the others once Unlock has saved them under the "Hanabi" section.
/// </summary>
public class HanabiData
{
	public int id;
	public string name;
	public string colorName;
	public int price;
	public int iconType;
	/// <summary>
	/// One to three colours, taken from the params tail of the constructor.
	/// </summary>
	public Color[] iconColors;
	public string prefabPath;   // Resources path of the firework prefab
	public int weight;          // emitNum of its EmissionData

	private HanabiData( int id, string name, string colorName, int price, int iconType, string prefabPath, int weight, params Color[] iconColors )
	{
		this.id = id;
		this.name = name;
		this.colorName = colorName;
		this.price = price;
		this.iconType = iconType;
		this.prefabPath = prefabPath;
		this.weight = weight;
		this.iconColors = iconColors;
	}

	public static List<HanabiData> GetAllHanabiData()
	{
		// Ids 1 to 12 double as the save keys under "Hanabi", so renumbering an entry loses its
		// saved unlock. Prices never fall and weights never rise down the list; for example,
		// Hanabanrai costs 2000 and has weight 2.
		return new List<HanabiData>
		{
			new HanabiData( 1, "Mansei Botan", "Red", 0, IconType.ICON_TYPE_MANSEI_BOTAN, "Fireworks/ManseiBotan", 10, IconColor.ICON_COLOR_RED ),
			new HanabiData( 2, "Shinwari Botan", "Blue, Green", 0, IconType.ICON_TYPE_SHINWARI_BOTAN, "Fireworks/ShinwariBotan", 10, IconColor.ICON_COLOR_BLUE, IconColor.ICON_COLOR_GREEN ),
			new HanabiData( 3, "Yaeshin Botan", "Red, Green, Yellow", 300, IconType.ICON_TYPE_YAESHIN_BOTAN, "Fireworks/YaeshinBotan", 8, IconColor.ICON_COLOR_RED, IconColor.ICON_COLOR_GREEN, IconColor.ICON_COLOR_YELLOW ),
			new HanabiData( 4, "Yashiiri Botan", "Blue", 300, IconType.ICON_TYPE_YASHIIRI_BOTAN, "Fireworks/YashiiriBotan", 8, IconColor.ICON_COLOR_BLUE ),
			new HanabiData( 5, "Kiku", "Yellow", 500, IconType.ICON_TYPE_KIKU, "Fireworks/Kiku", 6, IconColor.ICON_COLOR_YELLOW ),
			new HanabiData( 6, "Ginbasaki", "White, Yellow", 500, IconType.ICON_TYPE_GINBASAKI, "Fireworks/Ginbasaki", 6, IconColor.ICON_COLOR_WHITE, IconColor.ICON_COLOR_YELLOW ),
			new HanabiData( 7, "Nishikisaki", "Yellow, Red", 800, IconType.ICON_TYPE_NISHIKISAKI, "Fireworks/Nishikisaki", 5, IconColor.ICON_COLOR_YELLOW, IconColor.ICON_COLOR_RED ),
			new HanabiData( 8, "Yashi", "Green", 800, IconType.ICON_TYPE_YASHI, "Fireworks/Yashi", 5, IconColor.ICON_COLOR_GREEN ),
			new HanabiData( 9, "Gin Kamuro", "White", 1000, IconType.ICON_TYPE_GIN_KAMURO, "Fireworks/GinKamuro", 4, IconColor.ICON_COLOR_WHITE ),
			new HanabiData( 10, "Nishiki Kamuro", "Yellow", 1000, IconType.ICON_TYPE_NISHIKI_KAMURO, "Fireworks/NishikiKamuro", 4, IconColor.ICON_COLOR_YELLOW ),
			new HanabiData( 11, "Senrin", "Red", 1500, IconType.ICON_TYPE_SENRIN, "Fireworks/Senrin", 3, IconColor.ICON_COLOR_RED ),
			new HanabiData( 12, "Hanabanrai", "Blue", 2000, IconType.ICON_TYPE_HANABANRAI, "Fireworks/Hanabanrai", 2, IconColor.ICON_COLOR_BLUE ),
		};
	}

	public static List<HanabiData> GetAllAvailableHanabiData()
	{
		// Keeps catalogue order, and always includes ids 1 and 2 because their price is 0.
		return GetAllHanabiData().FindAll( data => data.isUnlocked );
	}

	public static bool HasUnlockedAll()
	{
		// True only when every priced entry has a saved 1.
		return GetAllHanabiData().TrueForAll( data => data.isUnlocked );
	}

	public bool isUnlocked
	{
		// Only a saved 1 unlocks. A key that was never saved reads 0 from GetInt, so the entry
		// stays locked.
		get { return price == 0 || SaveDataManager.Instance.GetInt( "Hanabi", id.ToString() ) == 1; }
	}

	public void Unlock()
	{
		// SaveInt rewrites the save file at once. Unlocking a price-0 entry still records a line
		// for it.
		SaveDataManager.Instance.SaveInt( "Hanabi", id.ToString(), 1 );
	}

	/// <summary>
	/// A new EmissionData on each call, since launchers rewrite its emitNum.
	/// </summary>
	public EmissionData GetEmissionData()
	{
		EmissionData emission = new EmissionData();
		// Resources.Load gives null for a path with no asset, and then GetComponent throws a
		// NullReferenceException here.
		emission.firework = ( ( GameObject )Resources.Load( prefabPath ) ).GetComponent<FireworkController>();
		emission.emitNum = weight;
		return emission;
	}
}
