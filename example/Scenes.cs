// The host's scenes and placeholder assets, built in code: the objects and inspector values that
// Unity's scene and prefab files would hold. The assets are blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Register must run before any scene is built, because the builders read burstPrefab,
/// shopItemCellPrefab and the registered assets. Game also needs launcher, which only Load sets.
/// </summary>
public static class Scenes
{
	/// <summary>The inactive holder of the placeholder assets, kept across scene loads.</summary>
	public static GameObject assets;

	/// <summary>
	/// The class name that the Game builder passes to reflection. Load checks it before storing it,
	/// and it stays null until the first Load.
	/// </summary>
	private static string launcher;
	/// <summary>
	/// The Burst placeholder, which the Game scene hands to TouchController as the prefab its taps
	/// explode.
	/// </summary>
	private static FireworkController burstPrefab;
	/// <summary>
	/// Built once under assets, and shared by every later Shop load as the template for its cells.
	/// </summary>
	private static GameObject shopItemCellPrefab;

	public static void Register()
	{
		// A second call returns here, so no second Assets holder is built and no asset is
		// registered twice.
		if (assets != null) return;
		assets = new GameObject("Assets");
		// The holder is inactive, so Broadcast skips its children for Start and Update.
		// DontDestroyOnLoad keeps it as a root through LoadLevel, which removes every other root.
		assets.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(assets);
		foreach (HanabiData data in HanabiData.GetAllHanabiData()) {
			// Registered under the full prefabPath, which GetEmissionData passes to
			// Resources.Load, and named after the part past the last slash:
			// "Fireworks/ManseiBotan" gives ManseiBotan.
			Engine.RegisterAsset(data.prefabPath, Firework(data.prefabPath.Substring(data.prefabPath.LastIndexOf('/') + 1)));
		}
		// Burst is never registered as an asset, so only burstPrefab reaches it.
		burstPrefab = Firework("Burst").GetComponent<FireworkController>();
		UIFont font = Node<UIFont>("HiraginoMaruGothic", assets);
		font.dynamicFont = new Font { name = "HiraginoMaruGothic" };
		Engine.RegisterAsset("HiraginoMaruGothic", font.gameObject);
		shopItemCellPrefab = ShopItemCell();

		// Engine.LoadLevel runs each builder after the old roots are gone, then awakes the active
		// objects the builder made.
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("Shop", Shop);
	}

	/// <summary>Game takes the class of the launcher on Emitter; a name that is no launcher is refused.</summary>
	public static void Load(string scene, string launcherName)
	{
		// The lookup uses the full type name within the game's assembly. IsSubclassOf is false for
		// EmitterController itself, so that class is refused, as is an unknown name, which gives
		// null.
		Type type = typeof(EmitterController).Assembly.GetType(launcherName);
		if (scene == "Game" && (type == null || !type.IsSubclassOf(typeof(EmitterController)))) {
			throw new ArgumentException(launcherName + " is not a launcher class");
		}
		// Stored before the level loads so the Game builder can read it. The name is stored for
		// every scene, but only Game uses it, and a refused name leaves the previous one in place.
		launcher = launcherName;
		Application.LoadLevel(scene);
	}

	private static GameObject Node(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		// With no parent the object becomes a scene root, which the next LoadLevel removes.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	private static T Node<T>(string name, GameObject parent = null) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	private static GameObject Firework(string name)
	{
		GameObject prefab = Node(name, assets);
		// HanabiController reads this Rigidbody to stop the firework and to see when it has
		// stopped rising.
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<HanabiController>();
		return prefab;
	}

	private static GameObject ShopItemCell()
	{
		ShopItemCellController cell = Node<ShopItemCellController>("ShopItemCell", assets);
		cell.nameLabel = Node<UILabel>("NameLabel", cell.gameObject);
		cell.detailLabel = Node<UILabel>("DetailLabel", cell.gameObject);
		cell.priceLabel = Node<UILabel>("PriceLabel", cell.gameObject);
		cell.buyButton = Node<BuyButtonController>("BuyButton", cell.gameObject);
		// BuyButtonController.SetAvailavility gets this UIButton with GetComponent, so both must
		// share one object.
		cell.buyButton.gameObject.AddComponent<UIButton>();
		cell.itemSprite = Node<ShopItemSpriteController>("Icon", cell.gameObject);
		cell.itemSprite.sprite1 = Node<UISprite>("Sprite1", cell.itemSprite.gameObject);
		cell.itemSprite.sprite2 = Node<UISprite>("Sprite2", cell.itemSprite.gameObject);
		cell.itemSprite.sprite3 = Node<UISprite>("Sprite3", cell.itemSprite.gameObject);
		return cell.gameObject;
	}

	private static void AddCamera()
	{
		Node<Camera>("Main Camera").transform.position = new Vector3(0f, 0f, -10f);
	}

	private static void Title()
	{
		AddCamera();
		Node<TitleSceneController>("Title");
	}

	private static void Game()
	{
		AddCamera();
		GameSceneController game = Node<GameSceneController>("Game");
		game.maxNumLabel = Node<UILabel>("MaxNumLabel", game.gameObject);
		game.numLabel = Node<UILabel>("NumLabel", game.gameObject);
		game.screenshotButton = Node<UIButton>("ScreenshotButton", game.gameObject);
		// Stays disabled until GameSceneController.EnableScreenshotButton turns it on.
		game.screenshotButton.isEnabled = false;

		// The component is created from the class stored in launcher, so Emitter holds whichever
		// EmitterController subclass Load accepted.
		var emitter = (EmitterController)Node("Emitter").AddComponent(typeof(EmitterController).Assembly.GetType(launcher));
		emitter.transform.localPosition = new Vector3(0f, -6f, 0f);
		emitter.isAutoStart = true;
		emitter.isAutoExplode = true;
		emitter.maxEmitNum = 20;
		emitter.minX = -3f;
		emitter.maxX = 3f;
		emitter.minSpeedY = 8f;
		emitter.maxSpeedY = 12f;
		var catalogue = HanabiData.GetAllHanabiData();
		var emissions = new EmissionData[3];
		// The first three catalogue entries, Mansei Botan, Shinwari Botan and Yaeshin Botan, get
		// emitNum 3, 2 and 1 in place of their weights 10, 10 and 8. Each GetEmissionData call
		// returns a new object, so the catalogue keeps its weights.
		for (int i = 0; i < emissions.Length; i++) {
			emissions[i] = catalogue[i].GetEmissionData();
			emissions[i].emitNum = 3 - i;
		}
		// Only launcher classes that declare a public emissionDatas field receive these emissions.
		// For other classes the field is null and the array is dropped.
		var field = emitter.GetType().GetField("emissionDatas");
		if (field != null) field.SetValue(emitter, emissions);

		TouchController touch = Node<TouchController>("Touch");
		touch.explodePrefab = burstPrefab;
		touch.maxExplodeNum = 3;

		ShareDialog(game);
	}

	private static void ShareDialog(GameSceneController game)
	{
		ShareDialogController dialog = Node<ShareDialogController>("ShareDialog");
		// The dialog starts inactive, so LoadLevel does not awake it and it takes no Update until
		// it is shown.
		dialog.gameObject.SetActive(false);
		// TweenAlpha.PlayForward changes the colour of the UIWidget on its own object, so the
		// widget must sit beside it.
		dialog.gameObject.AddComponent<UIWidget>().height = 1200;
		dialog.gameObject.AddComponent<TweenAlpha>();
		dialog.controller = game;
		dialog.screenshot = Node<UITexture>("Screenshot", dialog.gameObject);
		dialog.screenshot.height = 960;
		dialog.screenshot.transform.localPosition = new Vector3(0f, 60f, 0f);
		dialog.action = Node<UIGrid>("Action", dialog.gameObject);
		dialog.facebookAction = Node<UIWidget>("FacebookAction", dialog.gameObject);
		dialog.facebookAction.gameObject.SetActive(false);
		dialog.facebookLabel = InputLabel("FacebookInput", dialog.facebookAction.gameObject);
		dialog.twitterAction = Node<UIWidget>("TwitterAction", dialog.gameObject);
		dialog.twitterAction.gameObject.SetActive(false);
		dialog.twitterLabel = InputLabel("TwitterInput", dialog.twitterAction.gameObject);
		dialog.closeButton = Node<UIButton>("CloseButton", dialog.gameObject);

		dialog.shareScore = Node<ShareScoreController>("ShareScore", dialog.gameObject);
		dialog.shareScore.gameObject.SetActive(false);
		dialog.shareScore.score1Label = Node<UILabel>("Score1", dialog.shareScore.gameObject);
		dialog.shareScore.score2Label = Node<UILabel>("Score2", dialog.shareScore.gameObject);
		dialog.shareScore.score3Label = Node<UILabel>("Score3", dialog.shareScore.gameObject);
		dialog.shareScore.totalScoreLabel = Node<UILabel>("TotalScore", dialog.shareScore.gameObject);
		dialog.shareScore.rankLabel = Node<UILabel>("Rank", dialog.shareScore.gameObject);
		dialog.toggleShareScoreButton = Node<UIButton>("ToggleShareScore", dialog.gameObject);
		dialog.toggleShareScoreButton.gameObject.AddComponent<UILabel>().text = "Score:ON";

		// The thumbnail is a separate root, so it stays active while the dialog is hidden. A click
		// hands its blank 160x240 texture to dialog.Show.
		ScreenshotThumbnailController thumbnail = Node<ScreenshotThumbnailController>("Thumbnail");
		thumbnail.gameObject.AddComponent<UITexture>().mainTexture = new Texture2D(160, 240);
		thumbnail.dialog = dialog;
	}

	/// <summary>
	/// UIInput.value reads and writes this label, which is how Host's type command fills the field.
	/// </summary>
	private static UILabel InputLabel(string name, GameObject parent)
	{
		UIInput input = Node<UIInput>(name, parent);
		input.label = Node<UILabel>("Label", input.gameObject);
		return input.label;
	}

	private static void Shop()
	{
		AddCamera();
		ShopSceneController shop = Node<ShopSceneController>("Shop");
		ShopViewController view = Node<ShopViewController>("ShopView");
		shop.shopView = view;
		view.shopItemCellPrefab = shopItemCellPrefab;
		view.myPointLabel = Node<UILabel>("MyPointLabel", view.gameObject);
		view.pointSprite = Node<UISprite>("PointTab", view.gameObject);
		// The tab's button sits on the same object as its sprite.
		view.pointButton = view.pointSprite.gameObject.AddComponent<UIButton>();
		view.pointLabel = Node<UILabel>("PointLabel", view.pointSprite.gameObject);
		view.specialSprite = Node<UISprite>("SpecialTab", view.gameObject);
		view.specialButton = view.specialSprite.gameObject.AddComponent<UIButton>();
		view.specialLabel = Node<UILabel>("SpecialLabel", view.specialSprite.gameObject);
		view.pointItemScroll = Node<UIScrollView>("PointItemScroll", view.gameObject);
		// Each scroll view gets its own child named Grid, and no field of the view holds it.
		Node<UIGrid>("Grid", view.pointItemScroll.gameObject);
		view.specialItemScroll = Node<UIScrollView>("SpecialItemScroll", view.gameObject);
		Node<UIGrid>("Grid", view.specialItemScroll.gameObject);

		SimpleDialogController dialog = Node<SimpleDialogController>("ConfirmDialog");
		// Inactive until shown, like the share dialog. ShopSceneController reaches it only through
		// confirmDialog.
		dialog.gameObject.SetActive(false);
		dialog.messageLabel = Node<UILabel>("MessageLabel", dialog.gameObject);
		dialog.yesButton = Node<UIButton>("YesButton", dialog.gameObject);
		dialog.noButton = Node<UIButton>("NoButton", dialog.gameObject);
		dialog.altButton = Node<UIButton>("AltButton", dialog.gameObject);
		shop.confirmDialog = dialog;
	}
}
