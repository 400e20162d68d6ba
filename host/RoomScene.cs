// The example host: builds the room scene (MainGame) with the game engine objects, the room, the
// HUD and every panel, and wires each field that the scripts read. Sprites and clips are blank
// placeholders named as the data and code expect.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the room scene's whole object tree in code and wires the script fields that point at one
/// another. Build first fills the data model from the CSV files, then sets up the engine's camera,
/// story manager, HUD, music, sound and cursor, then calls the part builders in a fixed order. The
/// engine, HUD and help object sit in static fields that later parts read, so the overlays must
/// exist before the panels that point at the help object or the dialog. Most panels share the Panel
/// layout, a root with a title, a close button and a help button, and each panel's root is stored
/// on the HUD. Placeholder sprites carry only names taken from the data files or from fixed lists.
/// </summary>
public static class RoomScene
{
	/// <summary>
	/// Both the dialog portraits and the contact cards are named from this one list, so the two
	/// sets line up index by index.
	/// </summary>
	static readonly string[] FriendNames = { "Selene", "Monty", "Sabine", "Felix", "Lita", "Florentine", "Reynold", "Stone", "Jenny", "Amelie" };

	/// <summary>
	/// These are set during Build and read by every part builder; because they are static, each
	/// call to Build replaces them.
	/// </summary>
	static MainEngine engine;
	static HUDControl hud;
	static GameObject help;

	public static void Build()
	{
		// Costume ids from column 0 of costumes.csv name the hanger, statue, dress form and wig
		// sprites, so each set has one sprite per costume row, in file order.
		List<string> costumeIDs = global::Build.DataIDs("costumes.csv");

		Camera guiCamera = global::Build.Camera("Main Camera", 0f, 0f, true);
		GameObject dataObject = global::Build.Make("DataModel", null, 0f, 0f);
		DataModel data = global::Build.Add<DataModel>(dataObject);
		GameObject engineObject = global::Build.Make("GameEngine", null, 0f, 0f);
		engine = global::Build.Add<MainEngine>(engineObject);
		data.gameEngineReference = engine;
		data.dialogCSV = global::Build.Data("dialog.csv");
		data.relationshipDialogCSV = global::Build.Data("relationship.csv");
		data.colorData = global::Build.Data("colors.csv");
		data.stockData = global::Build.Data("stock.csv");
		data.costumeData = global::Build.Data("costumes.csv");
		data.upgradeData = global::Build.Data("upgrades.csv");
		data.costumeHangars = global::Build.Sprites(costumeIDs);
		data.basicHangars = global::Build.Sprites(new[] { "Basic01", "basic02", "basic03" });
		data.statues = global::Build.Sprites(costumeIDs);
		data.dressforms = global::Build.Sprites(costumeIDs);
		data.wigs = global::Build.Sprites(costumeIDs);
		data.stockIcons = global::Build.Sprites(global::Build.DataIDs("stock.csv"));

		engine.guiCamera = guiCamera;
		// This is a layer mask, not an object: 1 << 5 is 32, the GUI layer that Build.Collider
		// puts colliders on by default.
		engine.guiObject = 1 << global::Build.GuiLayer;
		engine.StoryManager = global::Build.Add<StoryManager>(global::Build.Make("StoryManager", null, 0f, 0f));
		engine.StoryManager.gameEngine = engine;
		hud = global::Build.Add<HUDControl>(global::Build.Make("HUDControl", null, 0f, 0f));
		hud.gameEngine = engine;
		engine.gameHUD = hud;

		GameObject music = global::Build.Make("Music", null, 0f, 0f);
		// The AudioSource is added before MusicEngine, so it is already on the object when
		// MusicEngine is added; the sound object below follows the same order.
		global::Build.Add<AudioSource>(music);
		engine.gameMusic = global::Build.Add<MusicEngine>(music);
		engine.gameMusic.activeBGM = global::Build.Clips(90f, "Busy Day", "Deadline");
		engine.gameMusic.passiveBGM = global::Build.Clips(90f, "Quiet Room", "Lazy Sunday");
		GameObject sound = global::Build.Make("Sound", null, 0f, 0f);
		global::Build.Add<AudioSource>(sound);
		engine.gameSound = global::Build.Add<SoundEngine>(sound);
		engine.gameSound.soundClips = global::Build.Clips(0.5f, "Click", "Notification", "Tada");
		// The cursor sits at z -9, one unit in front of the main camera at -10. The drag picture
		// is its child, so it moves with the cursor, and it starts hidden.
		engine.cursorObject = global::Build.Picture("Cursor", null, 0f, 0f, global::Build.Sprite("cursor"), -9f).gameObject;
		engine.cursorDrag = global::Build.Picture("Cursor Drag", engine.cursorObject.transform, 0f, 0f).gameObject;
		engine.cursorDrag.SetActive(false);

		// Order matters here. BuildOverlays creates the help object and the dialog, and
		// BuildPanels reads them through Panel's help button and the contacts panel.
		BuildRoom(costumeIDs);
		BuildOverlays();
		BuildHotbar();
		BuildPanels();
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z = 0f)
	{
		return global::Build.Make(name, parent, x, y, z);
	}

	static TextMesh Text(string name, Transform parent, float x, float y, string text, float z = 0f)
	{
		return global::Build.Text(name, parent, x, y, text, z);
	}

	/// <summary>
	/// A null sprite name gives a renderer with no sprite; any other name gets a new blank sprite
	/// with that name.
	/// </summary>
	static SpriteRenderer Picture(string name, Transform parent, float x, float y, string sprite = null, float z = 0f)
	{
		return global::Build.Picture(name, parent, x, y, sprite == null ? null : global::Build.Sprite(sprite), z);
	}

	static HUDTextButton Button(string text, Transform parent, float x, float y, GameObject target, string command, string argument = "", int modal = 0)
	{
		return global::Build.Button(text, parent, x, y, target, command, argument, modal);
	}

	/// <summary>
	/// A label ("Rank:") and, beside or below it, the empty text that a script fills in.
	/// </summary>
	static TextMesh Labelled(string label, Transform parent, float x, float y, float across, float down = 0f)
	{
		Text(label + " Label", parent, x, y, label + ":");
		// The value text is named after the label without the colon and is offset across and down
		// from it. Objective, with across 0 and down -0.5, lands half a unit below its label,
		// while Rank, with across 2, sits beside its label.
		return Text(label, parent, x + across, y + down, string.Empty);
	}

	static HoverImage Hover(GameObject target, string text)
	{
		HoverImage hover = global::Build.Add<HoverImage>(target);
		// The hover text is a child of the target, 1.8 units above its origin.
		hover.hoverObject = Text(target.name + " Hover", target.transform, 0f, 1.8f, text).gameObject;
		hover.cosemticLock = true;
		return hover;
	}

	static void BuildRoom(List<string> costumeIDs)
	{
		// The room root sits at z 5, while the status bar, overlays and panels are roots at z 0 or
		// below.
		Transform room = Make("Room", null, 0f, 0f, 5f).transform;
		GameObject player = Make("Player", room, 0f, -1f);
		engine.skeletonAnimation = global::Build.Add<SkeletonAnimation>(player);

		DressForm dressForm = global::Build.Add<DressForm>(Make("Dress Form", room, -6f, -1f));
		dressForm.display = global::Build.Add<SpriteRenderer>(dressForm.gameObject);
		global::Build.Collider(dressForm.gameObject, 1.5f, 3f);
		Hover(dressForm.gameObject, "Hang a costume");
		engine.cosmeticDressform = dressForm.gameObject;

		DressForm wigHead = global::Build.Add<DressForm>(Make("Wig Head", room, -3.5f, -1.5f));
		// The wig head uses the same DressForm component and is told apart only by this flag.
		wigHead.wigHead = true;
		wigHead.display = global::Build.Add<SpriteRenderer>(wigHead.gameObject);
		global::Build.Collider(wigHead.gameObject, 1.2f, 1.5f);
		Hover(wigHead.gameObject, "Hang a wig");
		engine.cosmeticWighead = wigHead.gameObject;

		Statues shelf = global::Build.Add<Statues>(Make("Statue Shelf", room, 6f, 2.5f));
		shelf.statueSlots = new SpriteRenderer[6];
		for (int i = 0; i < 6; i++) {
			// Six slots are spaced 0.5 apart and centred on the shelf, so x runs -1.25, -0.75,
			// -0.25, 0.25, 0.75 and 1.25.
			shelf.statueSlots[i] = Picture("Statue " + (i + 1), shelf.transform, -1.25f + i * 0.5f, 0f);
		}
		global::Build.Collider(shelf.gameObject, 3.5f, 1f);
		Hover(shelf.gameObject, "Statue shelf");
		engine.cosmeticStatues = shelf.gameObject;

		engine.cosmeticSewing = Picture("Sewing Machine", room, 3.5f, -2f);
		// The room and the close-up each get their own set of four sewing sprites with the same
		// names.
		engine.sewingVersions = global::Build.Sprites(new[] { "sewing0", "sewing1", "sewing2", "sewing3" });
		engine.cosmeticHour = Picture("Clock Hour", room, 0f, 3.5f, "hourhand").gameObject;
		engine.cosmeticMinute = Picture("Clock Minute", room, 0f, 3.5f, "minutehand").gameObject;
		HUDTextButton computer = Button("Computer", room, 7.5f, -2f, engine.gameObject, "ShowComputer");
		Hover(computer.gameObject, "Use the computer");

		// The status bar is a root at y 5.1 rather than a child of the room, so the room's z of 5
		// does not apply to it.
		Transform bar = Make("Status Bar", null, 0f, 5.1f).transform;
		HUDGlobalStats stats = global::Build.Add<HUDGlobalStats>(bar.gameObject);
		stats.day = Text("Day", bar, -9.5f, 0f, string.Empty);
		stats.month = Text("Month", bar, -8.8f, 0f, string.Empty);
		stats.money = Text("Money", bar, -7.5f, 0f, string.Empty);
		stats.energy = Text("Energy", bar, -5.5f, 0f, string.Empty);
		stats.likeIcon = Picture("Like Icon", bar, -3.8f, 0f, "like").gameObject;
		stats.likes = Text("Likes", bar, -3.5f, 0f, string.Empty);
		stats.costume = Text("Costume", bar, 0f, 0f, string.Empty);
		stats.progress = Text("Progress", bar, 4f, 0f, string.Empty);
	}

	static void BuildOverlays()
	{
		engine.notifyBubble = Make("Notify Bubble", null, -11f, -4f, -1f);
		engine.notifyText = Text("Notify Text", engine.notifyBubble.transform, 0f, 0f, string.Empty);

		Popup popup = global::Build.Add<Popup>(Make("Popup", null, 0f, -13f, -4f));
		popup.portraitPlate = Make("Portrait Plate", popup.transform, -6.5f, 1f);
		popup.portraitImage = Picture("Portrait Image", popup.portraitPlate.transform, 0f, 0f);
		popup.textObjectText = Text("Popup Text", popup.transform, -4.8f, 1.75f, string.Empty);
		// textObject and textObjectText are the same text object, stored once as a GameObject and
		// once as its TextMesh, and TextReveal is added to it.
		popup.textObject = popup.textObjectText.gameObject;
		global::Build.Add<TextReveal>(popup.textObject);
		Button("OK", popup.transform, 4f, -2f, popup.gameObject, "ClosePopup", "", 5);
		engine.popupDialog = popup;

		Confirmation confirm = global::Build.Add<Confirmation>(Make("Confirmation", null, 0f, 15f, -6f));
		confirm.confirmText = Text("Confirm Text", confirm.transform, -4f, 1f, string.Empty);
		Button("Yes", confirm.transform, -1.5f, -1f, confirm.gameObject, "ClickYes", "", 6);
		Button("No", confirm.transform, 1.5f, -1f, confirm.gameObject, "ClickNo", "", 6);
		engine.confirmDialog = confirm;

		engine.dialogSystem = Make("Dialog", null, 0f, -9f, -5f);
		Dialog dialog = global::Build.Add<Dialog>(engine.dialogSystem);
		dialog.gameEngine = engine;
		// Portrait sprites are named "portrait " plus each friend name, in FriendNames order.
		dialog.portraitSet = global::Build.Sprites(FriendNames.Select(name => "portrait " + name));
		dialog.portrait = Picture("Dialog Portrait", dialog.transform, -8.5f, 0f);
		dialog.speakerName = Text("Speaker Name", dialog.transform, -7f, 1.2f, string.Empty);
		dialog.dialogText = Text("Dialog Text", dialog.transform, -7f, 0.5f, string.Empty);
		global::Build.Add<TextReveal>(dialog.dialogText.gameObject);
		Button("Next", dialog.transform, 8f, -1.2f, dialog.gameObject, "NextLine", "", 3);
		engine.dialogSystemEngine = dialog;

		Photos photos = global::Build.Add<Photos>(Make("Photos", null, 15f, 0f, -7f));
		string[] events = { "Comic Market", "Convention", "Expo", "International Cosplay" };
		photos.photoSet = events.Select(name => Text(name + " Photo", photos.transform, -3f, 0f, "[Photo: " + name + "]").gameObject).ToArray();
		engine.StoryManager.photos = photos;

		// This object is kept in a static field because Panel wires every "?" button to it.
		help = Make("Help", null, 0f, 15f, -3f);
		HelpSystem helpSystem = global::Build.Add<HelpSystem>(help);
		helpSystem.helpText = Text("Help Text", help.transform, -8f, 2f, string.Empty);
		// This close button targets the help object itself rather than the engine.
		Button("Close Help", help.transform, 7f, -3f, help, "Close");

		Tutorial tutorial = global::Build.Add<Tutorial>(Make("Tutorial", null, 5f, -6f, -2f));
		tutorial.tutorialText = Text("Tutorial Text", tutorial.transform, 0f, 0f, string.Empty);
	}

	static void BuildHotbar()
	{
		hud.hotbar = Make("Hotbar", null, 0f, -5.2f, -1f);
		// Each button sends ToggleBar with its index plus one. The empty entry at index 9 makes no
		// button but keeps the numbering, so Quit sends "9" and Progress sends "11", and no button
		// sends "10".
		string[] labels = { "Stats", "Schedule", "Shop", "Wardrobe", "Contacts", "Ideas", "Calendar", "Options", "Quit", "", "Progress" };
		for (int i = 0; i < labels.Length; i++) {
			if (labels[i].Length > 0) {
				// Buttons are spaced 1.8 apart starting at x -9, so Stats lands at -9 and Progress
				// at 9.
				Button(labels[i], hud.hotbar.transform, -9f + i * 1.8f, 0f, engine.gameObject, "ToggleBar", (i + 1).ToString());
			}
		}
		// The label is a root object just above the hotbar, not a child of it.
		hud.hotbarLabelText = Text("Hotbar Label", null, 0f, -4.5f, string.Empty, -1f);
		hud.hotbarLabel = hud.hotbarLabelText.gameObject;
	}

	/// <summary>
	/// A panel: a root object with its title, a close button and, on the main panels, a "?" help
	/// button.
	/// </summary>
	static T Panel<T>(string title, string helpID, float z = 0f, bool closes = true) where T : MonoBehaviour, new()
	{
		// Every panel root is built at (0, 15) and only its z varies. The title, close button and
		// help button sit along y 4.6, at x -9, 9 and 8.
		GameObject root = Make(title + " Panel", null, 0f, 15f, z);
		T panel = global::Build.Add<T>(root);
		Text(title + " Title", root.transform, -9f, 4.6f, title.ToUpper());
		if (closes) {
			// Close is sent to the engine rather than the panel, as CloseCurrentPanel.
			Button("Close", root.transform, 9f, 4.6f, engine.gameObject, "CloseCurrentPanel");
		}
		if (helpID != null) {
			// This button sends ShowHelp with the panel's help id to the help object, so help must
			// already be built; a null id gives no button.
			Button("?", root.transform, 8f, 4.6f, help, "ShowHelp", helpID);
		}
		return panel;
	}

	static StockIcon Tile(string name, Transform parent, float x, float y, GameObject target, string command)
	{
		HUDTextButton button = Button(name, parent, x, y, target, command);
		// The collider sized from the label length is replaced by a fixed 0.95 square, so every
		// tile takes clicks on the same area.
		button.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.95f, 0.95f, 1f);
		StockIcon tile = global::Build.Add<StockIcon>(button.gameObject);
		// The tile reuses the button's own text mesh as its name text.
		tile.nameText = button.GetComponent<TextMesh>();
		tile.icon = Picture("Icon", tile.transform, 0f, 0.2f);
		tile.quantityText = Text("Quantity", tile.transform, 0.3f, -0.3f, string.Empty);
		tile.colorSwatch = Text("Swatch", tile.transform, -0.3f, -0.3f, string.Empty).gameObject;
		tile.tick = Picture("Tick", tile.transform, 0.35f, 0.35f, "tick").gameObject;
		tile.tick.SetActive(false);
		return tile;
	}

	static void BuildPanels()
	{
		BuildPlayerStats();
		BuildSchedule();
		BuildIdeas();
		BuildShops();
		BuildWardrobe();
		BuildContacts();
		BuildCalendar();
		BuildOptionsAndQuit();
		BuildCloseUp();
		BuildProgress();
		BuildSelectors();
	}

	static void BuildPlayerStats()
	{
		HUDPlayerStats stats = Panel<HUDPlayerStats>("Player Stats", "HELPSTATS");
		hud.playerStatScreen = stats.gameObject;
		Transform root = stats.transform;
		stats.statName = Text("Stat Name", root, -9f, 3.5f, string.Empty).gameObject;
		stats.statContent = Text("Stat Content", root, -5f, 3.5f, string.Empty).gameObject;
		stats.playerName = Text("Player Name", root, 0f, 3.5f, string.Empty);
		stats.objectText = Labelled("Objective", root, 0f, 2.5f, 0f, -0.5f);
		stats.costumeCount = Labelled("Costumes made", root, 0f, 1f, 4f);
		stats.perfectCount = Labelled("Perfect costumes", root, 0f, 0.5f, 4f);
		stats.awardCount = Labelled("Awards", root, 0f, 0f, 4f);
	}

	static void BuildSchedule()
	{
		Schedule schedule = Panel<Schedule>("Schedule", "HELPSCHEDULE");
		hud.scheduleScreen = schedule.gameObject;
		schedule.gameEngine = engine;
		Transform root = schedule.transform;
		// The three plates are drop targets. Their colliders go on layer 8, which matches each
		// drag box's mask of 1 << 8 = 256.
		schedule.days = Plate("plateDays", root, -5f, "Days");
		schedule.nights = Plate("plateNights", root, 0f, "Nights");
		schedule.weekend = Plate("plateWeekend", root, 5f, "Weekend");
		// Problem boxes 1 to 3 share one position, and box 4 sits 0.4 lower.
		schedule.problemBox1 = Text("Problem Box 1", root, -8f, -0.6f, "No costume chosen to make").gameObject;
		schedule.problemBox2 = Text("Problem Box 2", root, -8f, -0.6f, "Materials missing for the costume").gameObject;
		schedule.problemBox3 = Text("Problem Box 3", root, -8f, -0.6f, "Too tired to make costumes").gameObject;
		schedule.problemBox4 = Text("Problem Box 4", root, -8f, -1f, "Too tired to work").gameObject;

		// activities and labels must keep the same length and order, because the loop indexes both
		// by i: activities[i] becomes the drag argument and labels[i] is the text shown.
		string[] activities = { "MakeCostume", "Work", "Relax", "Research", "Social Media", "Friends" };
		string[] labels = { "Make Costume", "Work", "Relax", "Research", "Social Media", "Friends" };
		for (int i = 0; i < activities.Length; i++) {
			// Boxes are 3 apart starting at x -7.5, so the sixth lands at 7.5.
			GameObject box = Make(activities[i], root, -7.5f + i * 3f, -2.5f);
			global::Build.Collider(box, 2.6f, 1f);
			HUDDrag drag = global::Build.Add<HUDDrag>(box);
			global::Build.Add<SpriteRenderer>(box);
			drag.gameEngine = engine;
			drag.commandTarget = schedule.gameObject;
			drag.command = "DragDrop";
			drag.commandArgument = activities[i];
			drag.label = labels[i];
			drag.inactiveBox = global::Build.Sprite("box");
			drag.activeBox = global::Build.Sprite("box lit");
			drag.dragIcon = Picture(activities[i] + " Icon", box.transform, 0f, 0.2f, "icon " + activities[i]).gameObject;
			drag.dropTarget = 1 << global::Build.DropLayer;
			Text(labels[i] + " Label", box.transform, 0f, -0.2f, labels[i]);
		}
		Button("Run Week", root, 7f, -4f, schedule.gameObject, "RunWeek");
	}

	static TextMesh Plate(string name, Transform parent, float x, string text)
	{
		TextMesh plate = Text(name, parent, x, 1.5f, text);
		// Unlike the default in Build.Collider, the plate's collider goes on the drop layer, not
		// the GUI layer.
		global::Build.Collider(plate.gameObject, 4f, 2.5f, global::Build.DropLayer);
		return plate;
	}

	static void BuildIdeas()
	{
		HUDReferences ideas = Panel<HUDReferences>("Ideas", "HELPIDEAS");
		hud.refScreen = ideas.gameObject;
		ideas.gameEngine = engine;
		Transform root = ideas.transform;
		// The row's collider is reset to a thin 4 by 0.26 strip instead of the width computed from
		// "Idea Row".
		HUDTextButton row = Button("Idea Row", root, -7f, 4f, ideas.gameObject, "ClickRef");
		row.gameObject.GetComponent<BoxCollider>().size = new Vector3(4f, 0.26f, 1f);
		ideas.refItem = row.gameObject;
		// This tile is built with no target and an empty command, unlike the shop's stock tile.
		ideas.stockItemTemplate = Tile("Idea Material", root, 0f, 0.5f, null, string.Empty).gameObject;
		ideas.descriptionText = Text("Description", root, -1f, 3.5f, string.Empty);
		ideas.statueSlot = Picture("Statue Slot", root, 7f, 1.5f);
		ideas.skillText = Text("Skills", root, -1f, -2.5f, string.Empty);
		ideas.buttonText = Button("Make This Costume", root, 6f, -4f, ideas.gameObject, "MakeCostume").GetComponent<TextMesh>();
		Button("Scroll Up", root, -3.5f, 4.2f, ideas.gameObject, "ScrollUp");
		Button("Scroll Down", root, -3.5f, -2f, ideas.gameObject, "ScrollDown");
	}

	static void BuildShops()
	{
		ShopChoice choice = Panel<ShopChoice>("Shopping", "HELPSHOP");
		hud.shoppingSelectScreen = choice.gameObject;
		Button("Materials", choice.transform, -2f, 0f, choice.gameObject, "ClickShop", "1");
		Button("Upgrades", choice.transform, 2f, 0f, choice.gameObject, "ClickShop", "2");

		HUDShoppingRevised shop = Panel<HUDShoppingRevised>("Materials Shop", "HELPSHOP");
		hud.shoppingScreen = shop.gameObject;
		Transform root = shop.transform;
		shop.stockItemTemplate = Tile("Stock Item", root, -9f, 3.5f, shop.gameObject, "SetStock").gameObject;
		HUDTextButton color = Button("Colour Button", root, -3.5f, 3.5f, shop.gameObject, "SetColor");
		// The collider was first sized from the 13-character "Colour Button" to 2.8 wide. The
		// label is then cleared and the collider set to a 0.45 square.
		color.GetComponent<TextMesh>().text = string.Empty;
		color.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.45f, 0.45f, 1f);
		shop.colorButtonTemplate = color.gameObject;
		shop.currentColor = Text("Current Colour", root, -3.5f, 1.5f, string.Empty).gameObject;
		shop.currentColorName = Text("Current Colour Name", root, -3f, 1.5f, string.Empty);
		Button("-", root, -3.5f, 0.5f, shop.gameObject, "DecreaseQty");
		shop.stockQty = Text("Quantity", root, -2.7f, 0.5f, string.Empty);
		Button("+", root, -1.8f, 0.5f, shop.gameObject, "IncreaseQty");
		shop.stockPrice = Text("Price", root, -3.5f, -0.2f, string.Empty);
		Button("Buy", root, -1f, -0.2f, shop.gameObject, "Buy");
		Text("Costume Needs", root, 4f, 4.2f, "For your costume:");
		shop.costumeStockTemplate = Tile("Costume Stock", root, 4f, 3.5f, null, string.Empty).gameObject;
		Text("Inventory", root, -9f, -0.9f, "Your materials:");
		shop.playerStockTemplate = Tile("Player Stock", root, -9f, -1.5f, null, string.Empty).gameObject;
		Button("Page Up", root, -2.5f, -1.5f, shop.gameObject, "PlayerUp");
		Button("Page Down", root, -2.5f, -3.5f, shop.gameObject, "PlayerDown");

		HUDShoppingUpgrade upgrades = Panel<HUDShoppingUpgrade>("Upgrade Shop", "HELPUPGRADE");
		hud.shoppingUpgrade = upgrades.gameObject;
		StockIcon upgradeTile = Tile("Upgrade Item", upgrades.transform, -9f, 3.5f, upgrades.gameObject, "SetStock");
		LockManager lockManager = global::Build.Add<LockManager>(upgradeTile.gameObject);
		lockManager.lockObject = Picture("Lock", upgradeTile.transform, 0f, 0f, "lock").gameObject;
		upgrades.upgradeStockItem = upgradeTile.gameObject;
		// Upgrade icon names come from column 3 of upgrades.csv, not column 0.
		upgrades.upgradeIcons = global::Build.Sprites(global::Build.DataIDs("upgrades.csv", 3));
		upgrades.itemName = Text("Upgrade Name", upgrades.transform, 0f, 3.5f, string.Empty);
		upgrades.itemDescription = Text("Upgrade Description", upgrades.transform, 0f, 2.5f, string.Empty);
		upgrades.itemPrice = Text("Upgrade Price", upgrades.transform, 0f, 0.5f, string.Empty);
		Button("Buy Upgrade", upgrades.transform, 3f, 0.5f, upgrades.gameObject, "Buy");
	}

	static void BuildWardrobe()
	{
		// The wardrobe and contacts panels are built at z -1.5 and -1, while most other panels use
		// z 0.
		HUDWardrobe wardrobe = Panel<HUDWardrobe>("Wardrobe", "HELPWARDROBE", -1.5f);
		hud.wardrobeScreen = wardrobe.gameObject;
		wardrobe.gameEngine = engine;
		Transform root = wardrobe.transform;
		// The wardrobe camera stands at x 40, and the rail is its child at local z 10. With the
		// camera at z -10, this puts the hangers at world z 0, away from the room at x 0.
		wardrobe.wardrobeCamera = global::Build.Camera("Wardrobe Camera", 40f, 0f).gameObject;
		wardrobe.rail = Make("Rail", wardrobe.wardrobeCamera.transform, 0f, 0f, 10f);
		wardrobe.hangerItem = Picture("Hanger", wardrobe.rail.transform, 0f, 0f).gameObject;
		wardrobe.hangerText = Button("Hanger Text", root, -8f, 3.5f, wardrobe.gameObject, "SelectCostume").gameObject;
		wardrobe.selectButton = Picture("Select Frame", root, 6f, -3.5f, "frame").gameObject;
		// The select frame picture and the select button share one position.
		wardrobe.selectBox = Button("Select", root, 6f, -3.5f, wardrobe.gameObject, "ButtonSelect").gameObject;
		wardrobe.rank = Labelled("Rank", root, 2f, 2f, 2f);
		wardrobe.diff = Labelled("Difficulty", root, 2f, 1.5f, 2f);
		wardrobe.award = Labelled("Awards", root, 2f, 1f, 2f);
		wardrobe.extraModalObjects = new[] {
			Button("Up", root, -4f, 3.5f, wardrobe.gameObject, "ScrollUp").gameObject,
			Button("Down", root, -4f, -2f, wardrobe.gameObject, "ScrollDown").gameObject
		};
	}

	static void BuildContacts()
	{
		HUDContacts contacts = Panel<HUDContacts>("Contacts", "HELPCONTACTS", -1f);
		hud.contactsScreen = contacts.gameObject;
		contacts.gameEngine = engine;
		// The dialog engine is copied from the engine, which only gets it in BuildOverlays; if
		// this ran earlier, it would copy null.
		contacts.dialogEngine = engine.dialogSystemEngine;
		contacts.cardSet = global::Build.Sprites(FriendNames.Select(name => "card " + name));
		contacts.sampleCard = Picture("Card", contacts.transform, -7f, 3f).gameObject;
		global::Build.Collider(contacts.sampleCard, 12f, 6f);
		global::Build.Add<ContactCard>(contacts.sampleCard).contacts = contacts;
		// The panel's backdrop takes the clicks on its area, in front of the schedule that the
		// friend select opens over.
		global::Build.Collider(Make("Contacts Backdrop", contacts.transform, 0f, 0f, 0.5f), 20f, 11.25f);
	}

	static void BuildCalendar()
	{
		HUDCalendar calendar = Panel<HUDCalendar>("Calendar", "HELPCALENDAR");
		hud.calendarScreen = calendar.gameObject;
		calendar.gameEngine = engine;
		Transform root = calendar.transform;
		calendar.titleMessage = Text("Month Title", root, -2f, 4.6f, string.Empty);
		calendar.dateLabel = Text("Weekday", root, -5f, 3.6f, string.Empty).gameObject;
		calendar.dayPlate = Picture("Day Plate", root, -5f, 2.8f, "day").gameObject;
		calendar.dayText = Text("Day Number", root, -5.4f, 3f, string.Empty).gameObject;
		HUDTextButton eventButton = Button("Event", root, 0f, 0f, calendar.gameObject, "ClickEvent");
		// The event button's collider is fixed at 1.5 by 0.4 instead of the width computed from
		// its label.
		eventButton.gameObject.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.4f, 1f);
		calendar.eventPlate = eventButton.gameObject;
		calendar.eventText = eventButton.GetComponent<TextMesh>();
		calendar.todayPlate = Picture("Today", root, 0f, 0f, "today").gameObject;
		Button("<", root, -6.5f, 4.6f, calendar.gameObject, "Left");
		Button(">", root, 3f, 4.6f, calendar.gameObject, "Right");

		// The event panel has no help id and no standard close button, since closes is false. It
		// gets its own Close Event button below and is built at z -2.
		EventPanel panel = Panel<EventPanel>("Event Details", null, -2f, false);
		hud.eventScreen = panel.gameObject;
		panel.gameEngine = engine;
		Transform eventRoot = panel.transform;
		panel.textType = Text("Event Type", eventRoot, -4f, 3f, string.Empty);
		panel.textDate = Text("Event Date", eventRoot, -4f, 2.4f, string.Empty);
		panel.textPrice = Text("Event Price", eventRoot, -4f, 1.8f, string.Empty);
		panel.textStatus = Text("Event Status", eventRoot, -4f, 1.2f, string.Empty);
		// The event panel's buttons pass modal 1, as do the How to Make and job buttons.
		panel.signupText = Button("Sign Up", eventRoot, 2f, 1.2f, panel.gameObject, "ButtonSignUp", "", 1).GetComponent<TextMesh>();
		panel.textCostume = Text("Event Costume", eventRoot, -4f, 0.2f, string.Empty);
		panel.clickMessage = Button("Choose Costume", eventRoot, 2f, 0.2f, panel.gameObject, "SelectCostume", "", 1).gameObject;
		HUDTextButton costume = Button("Event Costume Hanger", eventRoot, 5f, -1f, panel.gameObject, "SelectCostume", "", 1);
		// The label is emptied and a SpriteRenderer is added, but the collider keeps the 4.2 width
		// computed from the 20-character name.
		costume.GetComponent<TextMesh>().text = string.Empty;
		global::Build.Add<SpriteRenderer>(costume.gameObject);
		panel.costume = costume.gameObject;
		Button("Enter Contest", eventRoot, -3f, -1.5f, panel.gameObject, "CompToggle", "", 1);
		panel.compTick = Text("Contest Tick", eventRoot, -5f, -1.5f, string.Empty);
		Button("Close Event", eventRoot, 8f, -4f, panel.gameObject, "Close", "", 1);
	}

	static void BuildOptionsAndQuit()
	{
		// Options and Quit pass a null help id, so they get a close button but no "?" button.
		HUDOptions options = Panel<HUDOptions>("Options", null);
		hud.optionsScreen = options.gameObject;
		options.gameEngine = engine;
		options.optionName = Text("Option Name", options.transform, -6f, 2f, string.Empty).gameObject;
		options.optionValue = Text("Option Value", options.transform, 0.5f, 2f, string.Empty).gameObject;
		options.optionLeft = Button("<", options.transform, -0.5f, 2f, options.gameObject, "PressLeft").gameObject;
		options.optionRight = Button(">", options.transform, 4f, 2f, options.gameObject, "PressRight").gameObject;
		Button("Apply", options.transform, -2f, -3f, options.gameObject, "Apply");
		Button("Cancel", options.transform, 2f, -3f, options.gameObject, "Cancel");

		HUDQuit quit = Panel<HUDQuit>("Quit", null);
		hud.quitScreen = quit.gameObject;
		quit.gameEngine = engine;
		Text("Quit Question", quit.transform, -3f, 1f, "Save and quit the game?");
		Button("Yes", quit.transform, -1.5f, -1f, quit.gameObject, "Yes");
		Button("No", quit.transform, 1.5f, -1f, quit.gameObject, "No");
	}

	static void BuildCloseUp()
	{
		// The week panel has no help button and no standard close; its close button sits on the
		// weekly indicators instead.
		HUDCloseUp closeUp = Panel<HUDCloseUp>("Week", null, 0f, false);
		hud.closeupScreen = closeUp.gameObject;
		closeUp.gameEngine = engine;
		Transform root = closeUp.transform;
		// The close-up camera stands at y -40, apart from the room and the other cameras.
		closeUp.closeupCamera = global::Build.Camera("Closeup Camera", 0f, -40f).gameObject;
		closeUp.closeupWindow = Make("Closeup Window", root, 0f, 0f);
		// The code below picks scenes by index: the entry at index 8 keeps Contest at 9 and Sewing
		// at 12, so removing or reordering entries shifts those indices.
		string[] scenes = { "Office work", "Comic Market", "Convention", "Expo", "Working at the burger bar", "Testing games",
			"Hairdressing", "Researching", "(unused)", "Contest", "Relaxing", "X-Mas party", "Sewing" };
		closeUp.taskAnimations = scenes.Select(name => Text("Animation " + name, closeUp.closeupWindow.transform, -3f, 2f, "[" + name + "]").gameObject).ToArray();
		string[] particles = { "books", "phone", "hearts" };
		closeUp.taskParticles = particles.Select(name => Text("Particles " + name, closeUp.closeupWindow.transform, 2f, 2f, "(" + name + ")").gameObject).ToArray();
		foreach (GameObject shown in closeUp.taskAnimations.Concat(closeUp.taskParticles)) {
			// All of these start hidden, and the skeletons added next are children of hidden
			// objects, so they start inactive in the hierarchy too.
			shown.SetActive(false);
		}
		int[] skeletonScenes = { 1, 2, 3, 9, 12 };
		// Skeletons go under scenes 1, 2, 3, 9 and 12 (Comic Market, Convention, Expo, Contest and
		// Sewing), and skellyWags keeps them in that order.
		closeUp.skellyWags = skeletonScenes.Select(scene => global::Build.Add<SkeletonAnimation>(Make("Skeleton", closeUp.taskAnimations[scene].transform, 0f, -2f))).ToArray();
		// The sewing machine is a child of scene 12, the Sewing animation.
		closeUp.sewingMachine = Picture("Closeup Sewing Machine", closeUp.taskAnimations[12].transform, 2f, -2f);
		closeUp.sewingSet = global::Build.Sprites(new[] { "sewing0", "sewing1", "sewing2", "sewing3" });
		closeUp.clockObject = Make("Closeup Clock", root, 7f, 2f);
		closeUp.clockHand = Picture("Clock Hand", closeUp.clockObject.transform, 0f, 0f, "hand").gameObject;
		closeUp.dateText = Text("Day Card", root, -2f, 0f, string.Empty);
		closeUp.resultText = Text("Results", root, -8f, 3.5f, string.Empty);
		closeUp.weeklyIndicators = Make("Weekly Indicators", root, 3f, -3f);
		// The indicators sit at (3, -3), so the offset (6, 7.6) puts this close button at panel
		// position (9, 4.6), the same place Panel puts its own.
		Button("Close", closeUp.weeklyIndicators.transform, 6f, 7.6f, engine.gameObject, "CloseCurrentPanel");
		string[] indicators = { "Money", "Energy", "Likes", "Progress", "Inspiration" };
		closeUp.weeklyIndicatorsText = new TextMesh[5];
		// Columns are 1.5 apart starting at x -2, with each label 0.5 above its empty value text;
		// weeklyIndicatorsText keeps the value texts in the indicators' order.
		for (int i = 0; i < 5; i++) {
			Text(indicators[i] + " Change Label", closeUp.weeklyIndicators.transform, -2f + i * 1.5f, 0.5f, indicators[i]);
			closeUp.weeklyIndicatorsText[i] = Text(indicators[i] + " Change", closeUp.weeklyIndicators.transform, -2f + i * 1.5f, 0f, string.Empty);
		}
	}

	static void BuildProgress()
	{
		HUDProgress progress = Panel<HUDProgress>("Progress", "HELPPROGRESS");
		hud.progressScreen = progress.gameObject;
		progress.progressCamera = global::Build.Camera("Progress Camera", -40f, 0f).gameObject;
		progress.progressCanvas = Make("Progress Canvas", progress.transform, 0f, 0f);
		// The drag area sits at z 1, behind the canvas at z 0. Its collider covers 19 by 9, and
		// the ScrollPanel on it gets the progress panel as its command target.
		GameObject dragArea = Make("Progress Drag Area", progress.transform, 0f, -0.5f, 1f);
		global::Build.Collider(dragArea, 19f, 9f);
		global::Build.Add<ScrollPanel>(dragArea).commandTarget = progress.gameObject;

		string[][] rows = {
			new[] { "progressComp1", "progressComp2", "progressComp3", "progressComp4", "progressComp5" },
			new[] { "progressTime1", "progressTime2", "progressTime3", "progressTime4", "progressTime5", "progressTime6" },
			new[] { "progressSocial1", "progressSocial2", "progressSocial3", "progressSocial4", "progressSocial5", "progressSocial6", "progressSocial7", "progressSocial8" },
			new[] { "progressCraft1", "progressCraft2", "progressCraft3", "progressCraft4" },
			new[] { "progressFriend1", "progressFriend2", "progressFriend3", "progressFriend4", "progressFriend5" },
			new[] { "progressMoney1", "progressMoney2", "progressMoney3", "progressMoney4" },
			new[] { "progressStatue1", "progressStatue2", "progressStatue3", "progressStatue4", "progressStatue5" }
		};
		// Every row starts from the shared start milestone, so each chain links back to it; within
		// a row, each milestone's prior is the one before it.
		GameObject start = Milestone("progressStart", progress, -9f, 0f, null);
		for (int y = 0; y < rows.Length; y++) {
			GameObject prior = start;
			for (int x = 0; x < rows[y].Length; x++) {
				// Rows are 1.1 apart from y 3.5, so the seventh row lands at -3.1. Columns are 2
				// apart from x -7, to the right of the start at -9.
				prior = Milestone(rows[y][x], progress, -7f + x * 2f, 3.5f - y * 1.1f, prior);
			}
		}
	}

	static GameObject Milestone(string id, HUDProgress progress, float x, float y, GameObject prior)
	{
		// The shown label drops "progress" from the id, so "progressComp1" reads "Comp1" and
		// "progressStart" reads "Start".
		ProgressIcon icon = global::Build.Add<ProgressIcon>(Text(id, progress.progressCanvas.transform, x, y, id.Replace("progress", string.Empty)).gameObject);
		icon.parentSystem = progress;
		icon.progressID = id;
		icon.priorLink = prior;
		icon.backgroundPlate = Picture("Plate", icon.transform, 0f, 0f, "plate").gameObject;
		icon.tickImage = Picture("Tick", icon.transform, 0.5f, 0.3f, "tick").gameObject;
		// Every milestone gets a LineRenderer, and priorLink is null only for the start milestone.
		icon.linkLine = global::Build.Add<LineRenderer>(icon.gameObject);
		return icon.gameObject;
	}

	static void BuildSelectors()
	{
		MakeSelect make = Panel<MakeSelect>("How to Make", null, -2f, false);
		hud.makeScreen = make.gameObject;
		make.gameEngine = engine;
		Button("Careful", make.transform, -3f, 0f, make.gameObject, "ClickCareful", "", 1);
		Button("Normal", make.transform, 0f, 0f, make.gameObject, "ClickNormal", "", 1);
		Button("Rush", make.transform, 3f, 0f, make.gameObject, "ClickRush", "", 1);

		JobSelect job = Panel<JobSelect>("Choose a Job", null, -2f, false);
		hud.jobScreen = job.gameObject;
		job.gameEngine = engine;
		job.jobTitles = new TextMesh[4];
		for (int i = 0; i < 4; i++) {
			// Job buttons send ClickJob with "1" to "4" and are spaced 4 apart from x -6; their
			// text meshes are kept in jobTitles in the same order.
			job.jobTitles[i] = Button("Job " + (i + 1), job.transform, -6f + i * 4f, 0f, job.gameObject, "ClickJob", (i + 1).ToString(), 2).GetComponent<TextMesh>();
		}
	}
}
