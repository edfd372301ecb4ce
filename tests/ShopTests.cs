using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
	private static string Cell(int index, string part)
	{
		// Children are ordered name, detail, price; any other part name reads child 2.
		return Host.Find("ShopItemCell(Clone):" + index).transform.GetChild(part == "NameLabel" ? 0 : part == "DetailLabel" ? 1 : 2).GetComponent<UILabel>().text;
	}

	private static bool BuyEnabled(int index)
	{
		return Get<UIButton>("BuyButton:" + index).isEnabled;
	}

	private static string Sprite(int cell, int layer)
	{
		UISprite sprite = Get<UISprite>("Sprite" + layer + ":" + cell);
		// Hidden layers read as "off"; visible ones carry their colour so tints are compared too.
		return sprite.gameObject.activeSelf ? sprite.spriteName + " " + sprite.color : "off";
	}

	[Fact]
	public void ShopListsEveryFireworkAndTheStoresProducts()
	{
		SaveData("Point.value=500");
		Run("load Shop", "frames 1");
		Assert.Equal("500pts", Text("MyPointLabel"));
		// Twelve firework cells, followed by the two store products at indexes 12 and 13.
		Assert.Equal(14, Count("ShopItemCell(Clone)"));
		Assert.Equal(new[] { "Yaeshin Botan", "Color: Red, Green, Yellow", "300pts" }, new[] { "NameLabel", "DetailLabel", "PriceLabel" }.Select(part => Cell(2, part)));
		// With 500 points only the 300-point cell 2 can be bought; cells 0 and 1 are disabled.
		Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(BuyEnabled));
		Assert.Equal(new[] { "Remove ads", "Removes the ads.", "$0.99" }, new[] { "NameLabel", "DetailLabel", "PriceLabel" }.Select(part => Cell(12, part)));
		Assert.Equal("Unlock all fireworks", Cell(13, "NameLabel"));
		Assert.True(BuyEnabled(13));
		Assert.Equal("unlock " + Color.white, Sprite(13, 1));
	}

	[Fact]
	public void IconsUseTheLayersAndColoursOfTheirType()
	{
		Run("load Shop", "frames 1");
		var yellow = new Color(1f, 1f, 0.5f);
		var blue = new Color(0.5f, 0.5f, 1f);
		var green = new Color(0.5f, 1f, 0.5f);
		Assert.Equal(new[] { "mansei_botan " + new Color(1f, 0.5f, 0.5f), "off", "off" }, new[] { 1, 2, 3 }.Select(layer => Sprite(0, layer)));
		Assert.Equal(new[] { "yashiiri " + yellow, "botan_3 " + blue, "off" }, new[] { 1, 2, 3 }.Select(layer => Sprite(3, layer)));
		Assert.Equal(new[] { "botan_1 " + blue, "botan_2 " + blue, "botan_3 " + green }, new[] { 1, 2, 3 }.Select(layer => Sprite(1, layer)));
	}

	[Fact]
	public void UnlockAllIsDisabledOnceEveryFireworkIsUnlocked()
	{
		// Range(3, 10) saves ids 3 through 12, and that alone counts as every firework unlocked.
		SaveData(Enumerable.Range(3, 10).Select(id => "Hanabi." + id + "=1").ToArray());
		Run("load Shop", "frames 1");
		Assert.False(BuyEnabled(13));
		Assert.True(BuyEnabled(12));
	}

	[Fact]
	public void TabsSwitchTheirListsAndStyles()
	{
		Run("load Shop", "frames 1", "send ShopView ShowSpecialItem");
		Assert.Equal(new[] { false, true }, new[] { Active("PointItemScroll"), Active("SpecialItemScroll") });
		Assert.Equal(new[] { "round_rect_stroke", "round_rect_fill" }, new[] { Get<UISprite>("PointTab").spriteName, Get<UISprite>("SpecialTab").spriteName });
		Run("send ShopView ShowPointItem");
		Assert.Equal(new[] { true, false }, new[] { Active("PointItemScroll"), Active("SpecialItemScroll") });
		Assert.Equal(Color.black, Get<UILabel>("PointLabel").color);
	}

	[Theory]
	[InlineData(300, true, 0)]
	[InlineData(600, true, 300)]
	[InlineData(299, false, 299)]
	public void BuyingAFireworkSpendsPointsAndUnlocksItForGood(int points, bool bought, int left)
	{
		SaveData("Point.value=" + points);
		// Buy is sent twice and the second must not spend again, so 600 points leave 300 and 299
		// buys nothing.
		Run("load Shop", "frames 1", "send ShopItemCell(Clone):2 Buy", "send ShopItemCell(Clone):2 Buy");
		Assert.Equal(left + "pts", Text("MyPointLabel"));
		Assert.Equal(!bought, BuyEnabled(2));
		Assert.Equal(bought, File.ReadAllText(Application.persistentDataPath + "/savedata.txt").Contains("Hanabi.3=1"));
		// Fifty frames let the bought firework spawn in the game scene.
		Run("load Game", "frames 50");
		Assert.Equal(bought, Count("YaeshinBotan(Clone)") > 0);
	}

	[Fact]
	public void StoreProductIsNotPaidSoNothingIsUnlockedUntilAPurchaseFinishes()
	{
		SaveData();
		Run("load Shop", "frames 1");
		GameObject shop = Host.Find("Shop");
		Assert.Contains("not paid", Output("send ShopItemCell(Clone):13 Buy", "frames 1"));
		Assert.False(HanabiData.HasUnlockedAll());
		Assert.True(shop != null);
		// Runs the purchase callback directly; afterwards Shop compares equal to null as a
		// destroyed Unity object, and one frame later the list is rebuilt with all 14 cells.
		BillingManager.Instance.callback();
		Assert.True(shop == null);
		Run("frames 1");
		Assert.Equal(14, Count("ShopItemCell(Clone)"));
	}

	[Fact]
	public void BuyButtonTogglesTheConfirmDialog()
	{
		Run("load Shop", "frames 1", "send BuyButton:4 OnClick");
		Assert.True(Active("ConfirmDialog"));
		Run("send BuyButton:4 OnClick");
		Assert.False(Active("ConfirmDialog"));
	}

	[Fact]
	public void SimpleDialogReportsTheClickedButton()
	{
		Run("load Shop");
		var clicks = new System.Collections.Generic.List<int>();
		Get<SimpleDialogController>("ConfirmDialog").Show("Buy it?", 3, clicks.Add);
		// Yes, No and Alt report 1, 2 and 3, in click order.
		Run("send ConfirmDialog OnYesClicked", "send ConfirmDialog OnNoClicked", "send ConfirmDialog OnAltClicked");
		Assert.Equal("Buy it?", Text("MessageLabel"));
		Assert.Equal(new[] { 1, 2, 3 }, clicks);
	}

	[Fact]
	public void TitleLoadsTheSavedDataAndItsShopButtonOpensTheShop()
	{
		SaveData("Point.value=700");
		Run("load Title", "send Title GoToShop", "frames 1");
		Assert.Equal("700pts", Text("MyPointLabel"));
	}

	[Fact]
	public void SavedDataIsOneLineAKeyAndIsReadAgain()
	{
		SaveData();
		Run("load Title");
		SaveDataManager.Instance.SaveInt("Point", "value", 40);
		SaveDataManager.Instance.SaveInt("Hanabi", "5", 1);
		string path = Application.persistentDataPath + "/savedata.txt";
		// One key=value line per key, in the order saved.
		Assert.Equal(new[] { "Point.value=40", "Hanabi.5=1" }, File.ReadAllLines(path));
		File.WriteAllText(path, "Point.value=90\n");
		// Edits to the file are not seen until Title loads it again; a key missing from the file
		// then reads 0.
		Assert.Equal(40, SaveDataManager.Instance.GetInt("Point", "value"));
		Run("load Title");
		Assert.Equal(90, SaveDataManager.Instance.GetInt("Point", "value"));
		Assert.Equal(0, SaveDataManager.Instance.GetInt("Hanabi", "5"));
	}
}
