// Does Unity's part: builds the main scene that Unity would load, with its prefabs, and loads it.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build creates every scene object in code and wires UIManager's fields to them; Engine calls
/// Awake and Start only after Build returns.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The jewel reward of store items 0 to 6, one entry per item.
	/// </summary>
	static readonly int[] JEWEL_PACKS = { 110, 1050, 3300, 6000, 13000, 21000, 30000 };
	/// <summary>
	/// The buff length of store items 10 to 17, read at index i - 10: items 10 to 13 give auto
	/// restart and items 14 to 17 give game speed.
	/// </summary>
	static readonly int[] BUFF_MINUTES = { 120, 360, 720, 30, 30, 120, 360, 720 };
	/// <summary>
	/// Label reads this when it is called, so Build sets it before the first Label is made.
	/// </summary>
	static UIFont engFont;
	/// <summary>
	/// The default target of Button; it is assigned before any button is built.
	/// </summary>
	static GameObject uiRoot;

	// Loads the scene, then runs its first second.
	public static void Load()
	{
		Engine.Load(Build);
		// One second is 60 frames, so Update and coroutines have already run before the first
		// command is read.
		Engine.Run(1.0f);
	}

	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Every new GameObject starts as a root; giving it a parent moves it out of the root list.
		if(parent != null) go.transform.parent = parent.transform;
		// Inactive objects are still found by GameObject.Find, so show and click can name them.
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		label.bitmapFont = engFont;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
	{
		UISprite sprite = Make(name, parent, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text)
	{
		tk2dTextMesh mesh = Make(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Button(string name, GameObject parent, string functionName, GameObject target = null)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		// With no target given, the button points at UI Root, the object that carries UIManager.
		button.target = target ?? uiRoot;
		button.functionName = functionName;
		return button.gameObject;
	}

	// A popup: the named object, inactive, holding "Popup" (returned) and its backdrop "Sprite".
	static GameObject Popup(string name, GameObject parent, string content = null)
	{
		// The outer object starts inactive while Popup and the backdrop are active under it, so
		// activating the outer object shows both.
		GameObject popup = Make(name, parent, false);
		GameObject inner = Make("Popup", popup);
		Sprite("Sprite", popup, "backdrop");
		if(content != null) Label("Content", inner, content);
		return inner;
	}

	static void Prefab(string name, GameObject prefab)
	{
		// Register takes the prefab out of the scene roots during Build, before Engine collects
		// behaviours, so its components get no Awake or Start until a copy is instantiated.
		Util.SetLayer(prefab.transform, LayerType.UI);
		Resources.Register("Prefabs/UI/" + name, prefab);
	}

	static void Build()
	{
		// Program.Click finds this object by the name Camera to read its eventReceiverMask.
		Make("Camera", null).AddComponent<UICamera>();
		GameObject managers = Make("Managers", null);
		managers.AddComponent<GameManager>();
		managers.AddComponent<UnitManager>();
		managers.AddComponent<WWWManager>();
		managers.AddComponent<AdsManager>();
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.audioSource = managers.AddComponent<AudioSource>();
		foreach(string clip in new string[] { "bell", "timer", "gamestart", "birds1", "birds2", "birds3" }) sound.clips.Add(new AudioClip { name = clip });

		uiRoot = Make("UI Root", null);
		UIManager ui = uiRoot.AddComponent<UIManager>();
		ui.korFont = new UIFont { name = "Korean" };
		ui.engFont = engFont = new UIFont { name = "English" };
		ui.jpnFont = new UIFont { name = "Japanese" };
		// One linear curve from (0, 0) to (1, 1) is shared by all three fields.
		ui.updateAssetCurve = ui.animationOpenCurve = ui.animationCloseCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));

		GameObject hud = Make("HUD", uiRoot);
		ui.goldText = Text("Gold", hud, "0");
		ui.jewelText = Text("Jewel", hud, "0");
		ui.heartText = Text("Hearts", hud, "0");
		ui.heart = Sprite("Heart", hud, "heart");
		ui.heartRechargeTime = Label("HeartTime", hud);
		ui.stageTitleText = Text("StageTitle", hud, "stage");
		ui.stageText = Text("Stage", hud, "1");
		ui.autoRestart = Sprite("AutoRestart", hud, "autorestart", false).gameObject;
		ui.autoRestartRemain = Label("Remain", ui.autoRestart);
		ui.gameSpeed = Sprite("GameSpeed", hud, "speed x2", false).gameObject;
		ui.gameSpeedRemain = Label("Remain", ui.gameSpeed);
		ui.skillControlSlotContainer = Make("SkillSlots", hud);
		ui.skillControlSlotContainer.AddComponent<UIGrid>().cellWidth = 100.0f;
		ui.skillReservedSlotContainer = Make("ReservedSlots", hud);
		ui.skillReservedSlotContainer.AddComponent<UIGrid>().cellWidth = 100.0f;
		ui.allyName = Label("AllyName", hud);
		ui.opponentName = Label("OpponentName", hud);
		ui.opponentName.gameObject.SetActive(false);
		ui.portraitAlly = Make("PortraitAlly", hud).AddComponent<SpriteRenderer>();
		ui.portraitOpponent = Make("PortraitOpponent", hud).AddComponent<SpriteRenderer>();
		ui.dailyQuest = Sprite("DailyQuest", hud, "quest").gameObject;

		GameObject weather = Make("Weather", uiRoot);
		ui.fog = Sprite("Fog", weather, "fog", false).gameObject;
		ui.snow = Sprite("Snow", weather, "snow", false).gameObject;
		ui.flyingEmber = Sprite("FlyingEmber", weather, "ember", false).gameObject;
		ui.fallingLeaves = Sprite("FallingLeaves", weather, "leaves", false).gameObject;

		GameObject characters = Make("Characters", uiRoot);
		// One button per character slot, each with a CharacterButton and a Label child, added to
		// characterButtons in slot order.
		for(int i = 0; i < Global.MAX_CHARACTER_SLOT; i++)
		{
			GameObject button = Button("Character" + i, characters, "OnClickCharacterSlotButton");
			CharacterButton characterButton = button.AddComponent<CharacterButton>();
			characterButton.label = Label("Label", button);
			ui.characterButtons.Add(characterButton);
		}
		ui.teamButtonName = Label("Label", Button("Team", uiRoot, "OnClickTeamButton"));

		GameObject menuButtons = Make("MenuButtons", uiRoot);
		GameObject menus = Make("Menus", uiRoot);
		List<UILabel> menuNames = new List<UILabel>();
		// Each GameMenu value gets a button, a label and a panel at the same list index, and only
		// the Stat panel starts active. The lines below reach panels by index 0 to 5, so the order
		// of the values decides which panel holds what.
		foreach(GameMenu menu in Enum.GetValues(typeof(GameMenu)))
		{
			GameObject button = Button(menu.ToString(), menuButtons, "OnClickMenuButton");
			ui.mainMenuButtons.Add(button);
			menuNames.Add(Label("Label", button));
			ui.mainMenus.Add(Make(menu.ToString(), menus, menu == GameMenu.Stat));
		}
		ui.menuName = menuNames.ToArray();

		// Six stat buttons for the StatType values 0 to 5; each icon's sprite name is the enum
		// name.
		for(int i = 0; i < 6; i++)
		{
			UpgradeButton upgrade = Make("Stat" + i, ui.mainMenus[0]).AddComponent<UpgradeButton>();
			upgrade.upgradeType = (StatType)i;
			upgrade.icon = upgrade.gameObject.AddComponent<UISprite>();
			upgrade.icon.spriteName = upgrade.upgradeType.ToString();
			upgrade.label = Label("Label", upgrade.gameObject);
			ui.statUpgradeButtons.Add(upgrade);
		}

		ui.skillView = Make("SkillView", ui.mainMenus[1]);
		ui.skillView.AddComponent<UIPanel>();

		ui.inventoryMenu = Make("InventoryMenu", uiRoot, false);
		Inventory inventory = ui.inventoryMenu.AddComponent<Inventory>();
		inventory.slotGrid = Make("Slots", ui.inventoryMenu).AddComponent<UIGrid>();
		for(int i = 0; i < 4; i++) Button("Slot" + i, inventory.slotGrid.gameObject, null).GetComponent<UIButton>().isEnabled = false;

		for(int i = 0; i < 2; i++)
		{
			GameObject button = Button("Item" + i, ui.mainMenus[3], "OnClickPvPMatching");
			PvPItemButton item = button.AddComponent<PvPItemButton>();
			item.label = Label("Label", button, "Match");
			ui.pvpItems.Add(item);
		}
		ui.pvpInfo = Make("PvPInfo", uiRoot, false);
		ui.pvpLabel = ui.pvpInfo.AddComponent<UILabel>();
		ui.pvpLabel.bitmapFont = engFont;

		ui.showADTitle = new UILabel[2];
		ui.showADContent = new UILabel[2];
		ui.showADButtonTitle = new UILabel[2];
		ui.adButtons = new UIButton[2];
		// Panel i gets a button that calls OnClickShowAD1 or OnClickShowAD2, and it fills index i
		// of all four arrays.
		for(int i = 0; i < 2; i++)
		{
			GameObject panel = Make("AD" + i, ui.mainMenus[4]);
			ui.showADTitle[i] = Label("Title", panel);
			ui.showADContent[i] = Label("Content", panel);
			GameObject button = Button("Button", panel, "OnClickShowAD" + (i + 1));
			ui.adButtons[i] = button.GetComponent<UIButton>();
			ui.showADButtonTitle[i] = Label("Label", button);
		}

		List<UILabel> titles = new List<UILabel>(), bonuses = new List<UILabel>(), prices = new List<UILabel>();
		// Eighteen store items: 0 to 6 are jewel packs with the product IDs jewel0 to jewel6, 7 to
		// 9 are bought with jewels, and 10 to 17 are buffs.
		for(int i = 0; i < 18; i++)
		{
			GameObject button = Button("Item" + i, ui.mainMenus[5], "OnClickStoreItem");
			StoreItemButton item = button.AddComponent<StoreItemButton>();
			titles.Add(Label("Title", button));
			if(i < 7)
			{
				item.productID = "jewel" + i;
				item.rewardType = AssetType.Jewel;
				item.rewardAmount = JEWEL_PACKS[i];
			}
			else if(i < 10)
			{
				// Item 7 gives 1000 gold for 10 jewels, item 8 gives 10000 gold for 90 jewels, and
				// item 9 gives one heart for 10 jewels.
				item.price = i == 8 ? 90 : 10;
				item.rewardType = i == 9 ? AssetType.Heart : AssetType.Gold;
				item.rewardAmount = i == 9 ? 1 : (i == 8 ? 10000 : 1000);
				Label("Price", button, item.price + " jewels");
				// Skipping the Bonus and Price labels here leaves bonuses and prices with 15
				// entries against 18 titles. From item 10 on, their index is the item index minus
				// 3, so item 10's price label is storeItemPrice[7].
				continue;
			}
			else
			{
				item.buffType = i < 14 ? StoreBuffType.AutoRestart : StoreBuffType.GameSpeedUp;
				item.buffMinutes = BUFF_MINUTES[i - 10];
				// Items 13 and 14, the two 30-minute buffs, get no product ID.
				if(i != 13 && i != 14) item.productID = "buff" + i;
			}
			bonuses.Add(Label("Bonus", button));
			prices.Add(Label("Price", button));
		}
		ui.storeItemTitle = titles.ToArray();
		ui.storeItemBonus = bonuses.ToArray();
		ui.storeItemPrice = prices.ToArray();

		ui.clearBonus1 = Make("ClearBonus1", uiRoot, false);
		ui.clearBonus2 = Make("ClearBonus2", uiRoot, false);
		// Each clear-bonus panel has its own Title label; only the first has Content and Attack
		// labels.
		ui.clearBonusTitle = new UILabel[] { Label("Title", ui.clearBonus1), Label("Title", ui.clearBonus2) };
		ui.clearBonusContent = Label("Content", ui.clearBonus1);
		ui.bonusAttackPower = Label("Attack", ui.clearBonus1);
		ui.bonusMount1 = Label("Amount", ui.clearBonus1);
		ui.bonusIcon1 = Sprite("Icon", ui.clearBonus1, "");
		ui.bonusMount2 = Label("Amount", ui.clearBonus2);
		ui.bonusIcon2 = Sprite("Icon", ui.clearBonus2, "");

		ui.pvpContainer = Make("PvPContainer", uiRoot, false);
		Sprite("Back", ui.pvpContainer, "arena frame");
		Sprite("Popup", ui.pvpContainer, "versus");
		Text("Count", Make("Popup2", ui.pvpContainer), "");

		Sprite("ItemTooltip", uiRoot, "tooltip", false).gameObject.AddComponent<ItemTooltip>();
		Make("PopupUpgrade", uiRoot, false).AddComponent<PopupUpgrade>();

		// This container, each popup's inner object and a sprite under PvPContainer are all named
		// Popup, so a bare Find for Popup returns whichever comes first in the tree; use full
		// paths.
		GameObject popups = Make("Popup", uiRoot);
		GameObject reward = Popup("PopupReward", popups);
		ui.rewardContent = Label("Content", reward);
		ui.rewardButtonTitle = Label("Label", Button("Button", reward, "OnClickReward"));
		Popup("PopupSpin", popups, "Roulette");
		GameObject review = Popup("PopupEvent", popups);
		ui.reviewContent = Label("Content", review);
		ui.reviewButtonTitle = Label("Label", Button("Review", review, "OnClickEvent"));
		Label("Label", Button("Close", review, "OnClickCloseEvent"), "Close");
		// Popup returns the inner object, so .transform.parent.gameObject gets the outer one that
		// UIManager keeps.
		ui.confirmPopup = Popup("PopupConfirm", popups).transform.parent.gameObject;
		ConfirmPopup confirm = ui.confirmPopup.AddComponent<ConfirmPopup>();
		confirm.content = Label("Content", confirm.transform.Find("Popup").gameObject);
		// The target of this button is the confirm popup itself rather than UI Root.
		Label("Label", Button("OK", confirm.transform.Find("Popup").gameObject, "OnClickOK", ui.confirmPopup), "OK");
		ui.purchasePopup1 = Popup("PopupPurchase1", popups).transform.parent.gameObject;
		ui.purchasePopup2 = Popup("PopupPurchase2", popups, "Not enough gold").transform.parent.gameObject;
		ui.purchasePopup2.AddComponent<PurchasePopup2>();
		ui.purchasePopup3 = Popup("PopupPurchase3", popups, "Not enough jewels").transform.parent.gameObject;
		ui.purchasePopup3.AddComponent<PurchasePopup3>();
		ui.gameOverPopup = Popup("PopupGameOver", popups, "Game Over").transform.parent.gameObject;
		ui.gameOverPopup.AddComponent<GameOverPopup>();
		ui.menuPopup = Popup("PopupMenu", popups, "Menu").transform.parent.gameObject;
		ui.menuPopup.AddComponent<MenuPopup>();
		ui.unitPopup = Popup("PopupUnit", popups).transform.parent.gameObject;
		ui.unitPopup.AddComponent<UnitPopup>();
		ui.unitContainer = Make("Units", ui.unitPopup.transform.Find("Popup").gameObject);
		ui.unitContainer.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		GameObject character = Popup("PopupCharacter", popups);
		character.transform.parent.gameObject.AddComponent<PopupCharacter>().nameLabel = Label("Name", character);
		// This runs once the whole UI tree exists; the layer each object ends up with is what
		// Program.Click checks against the camera's mask.
		Util.SetLayer(uiRoot.transform, LayerType.UI);

		// Prefab sources are built as roots and then removed by Register, so they never show up
		// under UI Root.
		GameObject unitItem = Make("UnitItem", null);
		unitItem.AddComponent<UnitItem>().label = Label("Label", unitItem);
		Prefab("UnitItem", unitItem);
		GameObject skillSlot = Button("BtnUseSkill", null, "OnClickSkillSlot");
		skillSlot.AddComponent<SkillSlotButton>().label = Label("Label", skillSlot);
		Prefab("BtnUseSkill", skillSlot);
		GameObject skillItem = Make("SkillItem", null);
		UILabel skillTitle = Label("Title", skillItem);
		// The purchase and Auto buttons share the one Title label.
		Button("PurchaseButton", skillItem, "OnClickSkillItem").AddComponent<SkillItemButton>().title = skillTitle;
		Button("Auto", skillItem, "OnClickSkillSetAuto").AddComponent<SkillItemButton>().title = skillTitle;
		Prefab("SkillItem", skillItem);
	}
}
