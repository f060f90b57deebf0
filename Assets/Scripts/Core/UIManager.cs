/*
 * Drives the main game HUD and menus as a scene-wide singleton. Awake caches the UI camera and
 * popup root, and Init builds the unit list, skill buttons, localized labels and asset counters.
 * Update runs timers throttled by Time.frameCount for heart recharge, weather, ad cooldowns, store
 * buffs, input masking and gift prompts. Every popup follows one pattern: opening moves its
 * subtree to the Popup layer, limits UICamera events to that layer and pauses battle, while
 * closing scales it down and deactivates it after 0.3 s. SetInteraction restores UI input and
 * unpauses only once no child of the popup root is active. Skill and asset views are rebuilt by
 * coroutines whose handles are kept, so a newer request stops the older one first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : SingletonMono<UIManager>
{
	/// <summary>
	/// Indexed in parallel with mainMenuButtons and with the GameMenu enum. OnClickMenuButton
	/// activates mainMenus[i] for the clicked mainMenuButtons[i], and GetCurGameMenu casts the
	/// first active index back to GameMenu, so both lists must follow the enum order.
	/// </summary>
	public List<GameObject> mainMenus = new List<GameObject> ();
	public List<GameObject> mainMenuButtons = new List<GameObject> ();
	public List<UnitItem> unitItems = new List<UnitItem> ();
	public List<PvPItemButton> pvpItems = new List<PvPItemButton> ();
	
	/// <summary>
	/// goldText and jewelText must always hold plain integers, because coUpdateAssetText parses
	/// their current text with int.Parse as the starting value of its animation.
	/// </summary>
	public tk2dTextMesh goldText;
	public tk2dTextMesh jewelText;
	public tk2dTextMesh stageText;
	public tk2dTextMesh stageTitleText;
	
	public UILabel heartRechargeTime;
	/// <summary>
	/// Measured in seconds of accumulated Time.deltaTime, so one heart is granted per 600 seconds
	/// of running frames.
	/// </summary>
	private const int needRechargeTime = 600;
	/// <summary>
	/// Progress toward the next heart. It is reset only when a heart is granted, so progress made
	/// before reaching the maximum is kept while the count stays full.
	/// </summary>
	private float sumTimeForHeartRecharge;
	public UISprite heart;
	public tk2dTextMesh heartText;

	/// <summary>
	/// ChangeWeather disables all four of these effects on each roll and then enables at most one
	/// of them.
	/// </summary>
	public GameObject fog;
	public GameObject snow;
	public GameObject flyingEmber;
	public GameObject fallingLeaves;
	
	public GameObject purchasePopup1;
	public GameObject purchasePopup2;
	public GameObject purchasePopup3;
	public GameObject gameOverPopup;
	public GameObject confirmPopup;
	public GameObject unitPopup;
	public GameObject menuPopup;

	public GameObject unitContainer;

	//focus slot & skill view
	public GameObject skillReservedSlotContainer;
	/// <summary>
	/// skillControlSlotContainer gets one BtnUseSkill per learned skill, rebuilt by
	/// coUpdateSkillSlot. skillReservedSlotContainer gets queued casts from
	/// AddReservedCastingSkill.
	/// </summary>
	public GameObject skillControlSlotContainer;
	/// <summary>
	/// Clipped scroll panel. coUpdateSkillView destroys its children and builds a fresh Grid under
	/// it on every refresh.
	/// </summary>
	public GameObject skillView;
	
	/// <summary>
	/// Maps normalized time 0..1 to the progress ratio of the gold and jewel counters. Values above
	/// 1 are clamped in coUpdateAssetText.
	/// </summary>
	public AnimationCurve updateAssetCurve;
	/// <summary>
	/// The open and close curves are shared by the popup scale tweens, the clear-bonus slide and
	/// the PvP intro.
	/// </summary>
	public AnimationCurve animationOpenCurve;
	public AnimationCurve animationCloseCurve;
	
	/// <summary>
	/// Overwritten in Awake from the object named "Camera", so any inspector assignment is
	/// replaced.
	/// </summary>
	public UICamera uiCamera;

	public List<CharacterButton> characterButtons = new List<CharacterButton>();
	public List<UpgradeButton> statUpgradeButtons = new List<UpgradeButton>();
	
	/// <summary>
	/// Seconds accumulated since the last weather roll; only advances while battle is not paused.
	/// </summary>
	float randomWeatherSumTime;
	/// <summary>
	/// Resolved from "UI Root/Popup". Each child is a popup container whose child named "Popup" is
	/// the animated panel, and the scans below rely on that shape.
	/// </summary>
	GameObject popupRoot;
	/// <summary>
	/// clearBonus1 shows an attack bonus plus currency; clearBonus2 shows currency only.
	/// </summary>
	public GameObject clearBonus1;
	public GameObject clearBonus2;
	public UILabel bonusAttackPower;
	public UILabel bonusMount1;
	public UISprite bonusIcon1;
	public UILabel bonusMount2;
	public UISprite bonusIcon2;
	
	public List<GameObject> consumeItemButtons = new List<GameObject>();
	
	public GameObject inventoryMenu;
	
	public GameObject pvpContainer;
	public GameObject pvpInfo;
	
	public UILabel pvpLabel;
	
	public SpriteRenderer portraitAlly;
	public SpriteRenderer portraitOpponent;
	
	public UILabel allyName;
	public UILabel opponentName;
	
	
	public UILabel teamButtonName;
	/// <summary>
	/// InitUILabel writes fixed indexes: menuName up to 5, storeItemTitle up to 17, storeItemBonus
	/// and storeItemPrice up to 14. The arrays must be at least that long or assignment throws.
	/// </summary>
	public UILabel[] menuName;
	public UILabel[] storeItemTitle;
	public UILabel[] storeItemBonus;
	public UILabel[] storeItemPrice;
	public UILabel[] clearBonusTitle;
	public UILabel clearBonusContent;
	public UILabel rewardContent;
	public UILabel rewardButtonTitle;
	/// <summary>
	/// Index 0 is the jewel ad and index 1 the gold ad, matching the PlayerPrefs keys AD0/ADTIME0
	/// and AD1/ADTIME1 read by ADButtonState.
	/// </summary>
	public UILabel[] showADTitle;
	public UILabel[] showADContent;
	public UILabel[] showADButtonTitle;
	public UIButton[] adButtons;
	
	public UIFont korFont;
	public UIFont engFont;
	public UIFont jpnFont;
	
	public GameObject dailyQuest;
	
	public UILabel reviewContent;
	public UILabel reviewButtonTitle;

	/// <summary>
	/// Badges shown only while the matching store buff has time left; Update refreshes them every
	/// 60th frame.
	/// </summary>
	public GameObject autoRestart;
	public GameObject gameSpeed;
	public UILabel autoRestartRemain;
	public UILabel gameSpeedRemain;

	void Awake()
	{
		// Both lookups are by object name or path, so renaming those scene objects breaks this
		// manager at startup.
		uiCamera = GameObject.Find("Camera").GetComponent<UICamera>();
		popupRoot = GameObject.Find("UI Root/Popup");
		
		
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// These three run every frame. ADButtonState does its own throttling to every fifth frame.
		RechargeHeart ();
		ChangeWeather ();
		ADButtonState ();
		
		//auto restart & game speed
		if(Time.frameCount % 60 == 0) 
		{
			bool isAutoRestart = false;
			// Remaining seconds are shown in a single unit. For example, 125 gives minute 2 and
			// shows "2" plus the localized "m", while 59 gives minute 0 and shows "59" plus the
			// localized "s".
			int remainTime = Singleton<DataManager>.Instance.userData.GetRemainBuffTime(StoreBuffType.AutoRestart);
			if(remainTime > 0) 
			{
				isAutoRestart = true;
				autoRestart.gameObject.SetActive(true);
				int minute = remainTime / 60;
				int second = remainTime - (minute * 60);
				if(minute > 0) autoRestartRemain.text = string.Format("{0}{1}", minute, Locale.Text("m"));
				else autoRestartRemain.text = string.Format("{0}{1}", second, Locale.Text("s"));
			} 
			else 
			{
				autoRestart.gameObject.SetActive(false);
			}
			
			remainTime = Singleton<DataManager>.Instance.userData.GetRemainBuffTime(StoreBuffType.GameSpeedUp);
			if(remainTime > 0) 
			{
				// The speed badge sits at one of two heights depending on whether the auto-restart
				// badge is visible, so the two stack without a gap.
				if(isAutoRestart == true)
				{
					gameSpeed.transform.localPosition = new Vector3(189.31f, 211.2f, 0.0f);
				}
				else
				{
					gameSpeed.transform.localPosition = new Vector3(189.31f, 254.5f, 0.0f);
				}
				
				gameSpeed.gameObject.SetActive(true);
				int minute = remainTime / 60;
				int second = remainTime - (minute * 60);
				if(minute > 0) gameSpeedRemain.text = string.Format("{0}{1}", minute, Locale.Text("m"));
				else gameSpeedRemain.text = string.Format("{0}{1}", second, Locale.Text("s"));
				
				// GameManager.gameSpeed is rewritten on every check: 2 while the buff lasts and 1
				// otherwise, so expiry resets the speed within 60 frames.
				SingletonMono<GameManager>.Instance.gameSpeed = 2.0f;
			} 
			else 
			{
				gameSpeed.gameObject.SetActive(false);
				SingletonMono<GameManager>.Instance.gameSpeed = 1.0f;
			}
		}
		
		// Input masking and unpausing are re-evaluated every tenth frame rather than on each popup
		// close.
		if(Time.frameCount % 10 == 0) SetInteraction ();

		// The title and stage number are switched every frame from the PvP flag, so entering or
		// leaving PvP updates the HUD without extra calls.
		if(SingletonMono<GameManager>.Instance.isPvPMode)
		{
			stageTitleText.text = "arena";
			stageText.gameObject.SetActive (false);
		}
		else
		{
			stageTitleText.text = "stage";
			stageText.gameObject.SetActive (true);
		}
		// While the PvP info panel is visible, the localized format string is filled every frame
		// with total wins, losses, win rate and battle power.
		if(pvpInfo.activeSelf)
		{
			pvpLabel.text = string.Format(Locale.Text(DictStringType.PvPInfo), 
										Singleton<DataManager>.Instance.userData.GetTotalWin(),
										Singleton<DataManager>.Instance.userData.GetTotalLoose(),
										Singleton<DataManager>.Instance.userData.GetTotalWinRate(),
										Singleton<DataManager>.Instance.userData.GetTotalBattlePower());
		}


        //show gift
	    if (Time.frameCount % 700 == 0 && Singleton<DataManager>.Instance.userData.gift > 0 &&
	        !SingletonMono<GameManager>.Instance.isPauseBattle && !IsAnyPopupOpenNow()) {
	        // Tried only on every 700th frame, and only when a gift is pending, battle is not
	        // paused and no child of the popup root is active.
	        ShowGiftPopup ();
	    }
        
        // Reapplying the Japanese font to the whole UI Root every 30th frame means labels created
        // after Init also get it within 30 frames.
        if (Time.frameCount % 30 == 0 && DataManager.language == SystemLanguage.Japanese)
        {
        	Util.SetFont(GameObject.Find("UI Root").transform);
        }
	}

	/// <summary>
	/// Order matters here. The inventory and buttons are prepared before the popup character, the
	/// skill views are rebuilt by coroutines that finish over the next frames, and the portrait
	/// load and reward check come last.
	/// </summary>
	public void Init()
	{
		SingletonMono<Inventory>.Instance.Init();
		
		InitCharacterSlotButton ();
		InitStatUpgradeButton ();
		InitUnitItem ();
		InitUILabel ();
		
		SingletonMono<PopupCharacter>.Instance.Init ();
		
		UpdateSkillSlot ();
		UpdateSkillView ();
		// Animates from the numbers currently in goldText and jewelText, which must already be
		// integers.
		UpdateAssetText	();
		
		// The font for the whole UI follows the static DataManager.language, while the name label
		// below follows the saved userData.language string.
		if(DataManager.language == SystemLanguage.Japanese)
		{
			Util.SetFont(GameObject.Find("UI Root").transform);
		}
		
		// Both branches set the same size and user name; only the bitmap font differs.
		if(Singleton<DataManager>.Instance.userData.language == "Japanese") 
		{
			SingletonMono<UIManager>.Instance.allyName.bitmapFont = SingletonMono<UIManager>.Instance.jpnFont;
			SingletonMono<UIManager>.Instance.allyName.fontSize = 1;
			SingletonMono<UIManager>.Instance.allyName.text = Singleton<DataManager>.Instance.userData.userName;
		}
		else
		{
			SingletonMono<UIManager>.Instance.allyName.bitmapFont = SingletonMono<UIManager>.Instance.korFont;
			SingletonMono<UIManager>.Instance.allyName.fontSize = 1;
			SingletonMono<UIManager>.Instance.allyName.text = Singleton<DataManager>.Instance.userData.userName;
		}
		
		
		Singleton<DataManager>.Instance.userData.LoadPortrait();
		// Pauses battle and opens the reward popup only if a daily reward is due.
		ShowRewardPopup();
	}
	
	/// <summary>
	/// Locale.Text is given the English text as its key. Each array index is tied to a fixed store
	/// or popup slot in the scene.
	/// </summary>
	void InitUILabel()
	{
		teamButtonName.text = Locale.Text("Team");
		menuName[0].text = Locale.Text("Stat");
		// Marks the Stat tab with the same grey that OnClickMenuButton gives the selected button,
		// so the first tab looks selected at start.
		mainMenuButtons[0].GetComponent<UIButton>().defaultColor = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		menuName[1].text = Locale.Text("Skill");
		menuName[2].text = Locale.Text("Inventory");
		menuName[3].text = Locale.Text("PvP");
		menuName[4].text = Locale.Text("Free\r\nCharge");
		menuName[5].text = Locale.Text("Store");
		
		storeItemTitle[0].text = Locale.Text("Jewel 100");
		storeItemTitle[1].text = Locale.Text("Jewel 1,000");
		storeItemTitle[2].text = Locale.Text("Jewel 3,000");
		storeItemTitle[3].text = Locale.Text("Jewel 5,000");
		storeItemTitle[4].text = Locale.Text("Jewel 10,000");
		storeItemTitle[5].text = Locale.Text("Jewel 15,000");
		storeItemTitle[6].text = Locale.Text("Jewel 20,000");
		storeItemTitle[7].text = Locale.Text("1,000 Gold");
		storeItemTitle[8].text = Locale.Text("10,000 Gold");
		storeItemTitle[9].text = Locale.Text("Heart 1");
		storeItemTitle[10].text = Locale.Text("Auto Restart 2H");		
		storeItemTitle[11].text = Locale.Text("Auto Restart 6H");		
		storeItemTitle[12].text = Locale.Text("Auto Restart 12H");		
		storeItemTitle[13].text = Locale.Text("Auto Restart 30M");		
		storeItemTitle[14].text = Locale.Text("Game Speed x2 30M");		
		storeItemTitle[15].text = Locale.Text("Game Speed x2 2H");		
		storeItemTitle[16].text = Locale.Text("Game Speed x2 6H");		
		storeItemTitle[17].text = Locale.Text("Game Speed x2 12H");		

		
		storeItemBonus[0].text = Locale.Text("Bonus: +10");
		storeItemBonus[1].text = Locale.Text("Bonus: +50");
		storeItemBonus[2].text = Locale.Text("Bonus: +300");
		storeItemBonus[3].text = Locale.Text("Bonus: +1,000");
		storeItemBonus[4].text = Locale.Text("Bonus: +3,000");
		storeItemBonus[5].text = Locale.Text("Bonus: +6,000");
		storeItemBonus[6].text = Locale.Text("Bonus: +10,000");
		storeItemBonus[7].text = Locale.Text("Applied for 2 hours");
		storeItemBonus[8].text = Locale.Text("Applied for 6 hours");
		storeItemBonus[9].text = Locale.Text("Applied for 12 hours");
		storeItemBonus[10].text = Locale.Text("Applied for 30 mins(Once a day)");
		storeItemBonus[11].text = Locale.Text("Applied for 30 mins(Once a day)");
		storeItemBonus[12].text = Locale.Text("Applied for 2 hours");
		storeItemBonus[13].text = Locale.Text("Applied for 6 hours");
		storeItemBonus[14].text = Locale.Text("Applied for 12 hours");

		
		storeItemPrice[0].text = Locale.Text("0.99$");
		storeItemPrice[1].text = Locale.Text("8.42$");
		storeItemPrice[2].text = Locale.Text("25.61$");
		storeItemPrice[3].text = Locale.Text("42.80$");
		storeItemPrice[4].text = Locale.Text("85.78$");
		storeItemPrice[5].text = Locale.Text("128.75$");
		storeItemPrice[6].text = Locale.Text("171.73$");
		storeItemPrice[7].text = Locale.Text("1.17$");
		storeItemPrice[8].text = Locale.Text("5.13$");
		storeItemPrice[9].text = Locale.Text("10.27$");
		// Price labels are filled out of index order. Indexes 10 and 11 are the entries labelled
		// Free.
		storeItemPrice[12].text = Locale.Text("1.17$");
		storeItemPrice[13].text = Locale.Text("5.13$");
		storeItemPrice[14].text = Locale.Text("10.27$");
		storeItemPrice[10].text = Locale.Text("Free");
		storeItemPrice[11].text = Locale.Text("Free");
		
		clearBonusTitle[0].text = Locale.Text("Stage Clear Reward");
		clearBonusTitle[1].text = Locale.Text("Stage Clear Reward");
		clearBonusContent.text = Locale.Text("Unit Stat");

		rewardContent.text = Locale.Text("You can get the daily reward.");
		rewardButtonTitle.text = Locale.Text("Show Roulette");
		showADTitle[0].text = Locale.Text("Get Jewel");
		showADTitle[1].text = Locale.Text("Get Gold");
		showADContent[0].text = Locale.Text("You will get the 30 jewels when see the advertisement.");
		showADContent[1].text = Locale.Text("You will get the 300 golds when see the advertisement.");
		showADButtonTitle[0].text = Locale.Text("Show AD");
		showADButtonTitle[1].text = Locale.Text("Show AD");
		reviewContent.text = Locale.Text("If you write a review, you can receive 100 gems.");
		reviewButtonTitle.text = Locale.Text("Write Review");
	}
	
	/// <summary>
	/// Gives each button its list index as its slot number. The method is public and called by name
	/// from SetUpdateSelectCharacterButton.
	/// </summary>
	public void InitCharacterSlotButton()
	{
		for(int i=0; i<characterButtons.Count; i++) 
		{
			characterButtons[i].InitButton(i);
		}
	}
	
	void InitStatUpgradeButton()
	{
		for(int i=0; i<statUpgradeButtons.Count; i++) 
		{
		    statUpgradeButtons[i].UpdateLabel(false);
		}
	}
	
	void InitUnitItem()
	{
		// Existing items are destroyed first, so calling Init again rebuilds the list instead of
		// adding to it.
		Util.DestroyChild(unitContainer.transform, false);
		
		List<CharacterData> list = Singleton<DataManager>.Instance.GetCharacterDataList();
		
		UIGrid grid = unitContainer.GetComponent<UIGrid>();
		
		for(int i=0; i<list.Count; i++) 
		{
			// One UnitItem per character data entry. The grid is repositioned after each add.
			GameObject go = Util.CreateGameObject(GamePrefabType.UI, "UnitItem");
			go.transform.parent = unitContainer.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition= Vector3.zero;
			go.name = "Item" + i.ToString();
			
			UnitItem unitItem = go.GetComponent<UnitItem>();
			unitItem.SetItem(list[i]);
			
			grid.Reposition();
		}
	}
	
	/// <summary>
	/// Looks up the popup root by path on each call. It returns true when any child is active,
	/// whatever its layer, unlike IsExistActivePopup, which also requires the inner "Popup" to be
	/// on the Popup layer.
	/// </summary>
	bool IsAnyPopupOpenNow()
	{
	    GameObject obj = GameObject.Find("UI Root/Popup").gameObject;

	    foreach (Transform child in obj.transform)
	    {
	        if (child.gameObject.activeSelf)
	        {
	            return true;
	        }
	    }

	    return false;
	}
	
	public void SetUpdateSelectCharacterButton()
	{
		// Invoke takes the method name as a string, so renaming InitCharacterSlotButton breaks
		// this call silently. The refresh runs after one second.
		Invoke ("InitCharacterSlotButton", 1.0f);
	}
	
	IEnumerator ieUpdateSkillSlot;
	IEnumerator ieUpdateSkillView;
	IEnumerator ieUpdateAssetText;
	IEnumerator ieClosePopup;
	public void UpdateReservedCastingSkill()
	{
		// Runs the reposition from a coroutine so it happens one frame later.
		StartCoroutine (coUpdateReservedCastingSkill ());
	}
	
	IEnumerator coUpdateReservedCastingSkill()
	{
		// Waiting a frame lets this frame's child additions and removals take effect before the
		// grid lays them out.
		yield return null;
		
		UIGrid grid = skillReservedSlotContainer.GetComponent<UIGrid> ();
		grid.Reposition();
	}
	/// <summary>
	/// Only ever increments, giving each reserved button a distinct "ItemN" name.
	/// ResetReservedCastingSkill does not reset it.
	/// </summary>
	int itemIndex;
	/// <summary>
	/// Matches by reference against the selected character's skill list. A skill not in that list
	/// adds nothing, and a null list returns at once.
	/// </summary>
	public void AddReservedCastingSkill(SkillDataInfo skill)
	{
		List<SkillDataInfo> list = Singleton<DataManager>.Instance.GetSelectedCharacterSkillList();
		if(list == null) return;
		
		UIGrid grid = skillReservedSlotContainer.GetComponent<UIGrid>();
		
		for(int i=0; i<list.Count; i++) 
		{
			if(list[i] != skill) continue;
			
			GameObject go = Util.CreateGameObject(GamePrefabType.UI, "BtnUseSkill");
			go.transform.parent = skillReservedSlotContainer.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.name = "Item"+itemIndex;
			itemIndex++;
			
			SkillSlotButton skillSlot = go.GetComponent<SkillSlotButton>();
			skillSlot.SetSkillData(list[i], true);
			
			grid.Reposition();
		}
	}
	
	/// <summary>
	/// Clears every queued cast button. OnClickMenuButton calls this on every menu change.
	/// </summary>
	public void ResetReservedCastingSkill()
	{
		Util.DestroyChild(skillReservedSlotContainer.transform, false);
	}
	
	IEnumerator coResetReservedCastingSkill()
	{
		yield break;
	}
	
	/// <summary>
	/// Stops any build still in progress, so two rebuilds never interleave their buttons in the
	/// same container.
	/// </summary>
	public void UpdateSkillSlot()
	{
		if(ieUpdateSkillSlot != null) StopCoroutine(ieUpdateSkillSlot);
		ieUpdateSkillSlot = coUpdateSkillSlot();
		StartCoroutine(ieUpdateSkillSlot);
	}
	
	IEnumerator coUpdateSkillSlot()
	{
		// The container is cleared before the null check, so a missing skill list leaves it empty.
		Util.DestroyChild(skillControlSlotContainer.transform, false);
        
		List<SkillDataInfo> list = Singleton<DataManager>.Instance.GetSelectedCharacterSkillList();
		UIGrid grid = skillControlSlotContainer.GetComponent<UIGrid>();
		
		if(list == null) yield break;
		
		int hasSkillCount = 0;

		for(int i=0; i<list.Count; i++) 
		{
			// Skills at level 0 get no button. For levels [3,0,1], buttons land at x=0 and
			// x=cellWidth, named Item0 and Item2, because names keep the list index while
			// positions use hasSkillCount.
			if (list [i].level == 0)
				continue;
			
			GameObject go = Util.CreateGameObject(GamePrefabType.UI, "BtnUseSkill");
			go.transform.parent = skillControlSlotContainer.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = new Vector3 (hasSkillCount * grid.cellWidth, 0.0f, 0.0f);
			go.name = "Item" + i.ToString();
			
			SkillSlotButton skillSlot = go.GetComponent<SkillSlotButton>();
			skillSlot.SetSkillData(list[i], false);
			
			grid.Reposition();
			hasSkillCount++;
			// Yields after each button, so the buttons appear one per frame.
			yield return null;
		}
		
		grid.Reposition();
		
		yield return null;
	}
	
	/// <summary>
	/// Same stop-then-restart handling as UpdateSkillSlot, applied to the skill list panel.
	/// </summary>
	void UpdateSkillView()
	{
		if(ieUpdateSkillView != null) StopCoroutine(ieUpdateSkillView);
		ieUpdateSkillView = coUpdateSkillView();
		StartCoroutine(ieUpdateSkillView);
	}
	
	IEnumerator coUpdateSkillView()
	{
		Util.DestroyChild(skillView.transform, false);
		UIPanel panel = skillView.GetComponent<UIPanel>();
		// The panel's clip offset and position are set back to fixed start values before the new
		// list is built.
		panel.clipOffset = new Vector2(0.0f, -124.0f);
		skillView.transform.localPosition = new Vector3(0.0f, -23.0f, 0.0f);
		
		// A new Grid object is made on each rebuild. The previous one was removed with the other
		// children above.
		GameObject gridObject = new GameObject();
		UIGrid grid = gridObject.AddComponent<UIGrid>();
		gridObject.transform.parent = skillView.transform;
		
		gridObject.name = "Grid";
		grid.transform.localPosition = new Vector3(0.0f, 12.3f, 0.0f);
		grid.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		grid.cellWidth = 400.0f;
		grid.cellHeight = 85.0f;
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.sorting = UIGrid.Sorting.Alphabetic;
		grid.animateSmoothly = false;
		grid.hideInactive = false;
		
		// The list is filled one frame after the grid exists.
		yield return null;
		
		List<SkillDataInfo> list = Singleton<DataManager>.Instance.GetSelectedCharacterSkillList();
		
		if(list == null) yield break;
		
		for(int i=0; i<list.Count; i++) 
		{
			GameObject go = Util.CreateGameObject(GamePrefabType.UI, "SkillItem");
			go.transform.parent = gridObject.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// This initial y is replaced by the grid's own layout when Reposition runs.
			go.transform.localPosition = new Vector3(0.0f, i*grid.cellHeight, 0.0f);
			go.name = "Item" + i.ToString();
			
			// The SkillItemButton sits on the prefab's child named "PurchaseButton", not on its
			// root.
			SkillItemButton skillItem = go.transform.Find("PurchaseButton").GetComponent<SkillItemButton>();
			skillItem.SetSkillData(list[i]);
			
			grid.Reposition();
		}
		
		grid.Reposition();
		
		yield return null;
	}
	
	void ChangeWeather()
	{
		// Returns early while battle is paused, so the weather timer and bird sounds freeze while
		// popups are open.
		if(SingletonMono<GameManager>.Instance.IsPauseBattle() == true) return;
		
		if(randomWeatherSumTime < 30.0f)
		{
			randomWeatherSumTime += Time.deltaTime;
		}
		else
		{
			randomWeatherSumTime = 0.0f;
			
			fog.gameObject.SetActive(false);
			snow.gameObject.SetActive(false);
			flyingEmber.gameObject.SetActive(false);
			fallingLeaves.gameObject.SetActive(false);
			
			// Integer Random.Range excludes its upper bound, so this yields 0..9. Values 1, 2 and
			// 3 each pick one effect with a 1-in-10 chance; other values leave the sky clear.
			int randomNum = Random.Range(0, 10);

			if(randomNum == 99) fog.gameObject.SetActive(true);
			else if(randomNum == 1) flyingEmber.gameObject.SetActive(true);
			else if(randomNum == 2) fallingLeaves.gameObject.SetActive(true);
			else if(randomNum == 3) snow.gameObject.SetActive(true);
		}
		
		if(Time.frameCount % 1500 == 0)
		{
			// Integer range 1..3 picks "birds1", "birds2" or "birds3" on every 1500th unpaused
			// frame.
			int randomBirdSound = Random.Range(1, 4);
			SoundManager.instance.playSound("birds" + randomBirdSound, 1.0f);
		}
	}
	
	public void SetUICameraEventMask(LayerType layerType)
	{
	    // Replaces the mask with exactly one layer bit. For example, layer 8 gives 256. The enum
	    // value must be a Unity layer index from 0 to 31.
	    uiCamera.eventReceiverMask = 1 << (int)layerType;
	}
	
	/// <summary>
	/// Resets each stat button to its default type, indexing the list by StatType value, so the
	/// list order must match StatType. The UnitID overload may then override the Attack and Defence
	/// slots.
	/// </summary>
	public void UpdateStatUpgradeButtons()
	{
		statUpgradeButtons[(int)StatType.Attack].upgradeType = StatType.Attack;
		statUpgradeButtons[(int)StatType.Vitility].upgradeType = StatType.Vitility;
		statUpgradeButtons[(int)StatType.Defence].upgradeType = StatType.Defence;
		statUpgradeButtons[(int)StatType.Evade].upgradeType = StatType.Evade;
		statUpgradeButtons[(int)StatType.Critical].upgradeType = StatType.Critical;
		statUpgradeButtons[(int)StatType.Regen].upgradeType = StatType.Regen;
		
		for(int i=0; i<statUpgradeButtons.Count; i++) 
		{
			statUpgradeButtons[i].UpdateIcon();
			statUpgradeButtons[i].UpdateLabel(true);
		}
	}
	
	void RechargeHeart()
	{
		// Recharges only while the heart count is below the maximum.
		if(Singleton<DataManager>.Instance.GetAsset(AssetType.Heart) < Singleton<DataManager>.Instance.GetMaxHeartCount())
		{
			heartRechargeTime.gameObject.SetActive (true);
			
			if(sumTimeForHeartRecharge < needRechargeTime)
			{
				sumTimeForHeartRecharge += Time.deltaTime;
				
				// For example, at 420 seconds the fill is 420/600 = 0.7. The remaining 180 seconds
				// show as RoundToInt(3) = "3m", and at 45.2 seconds left CeilToInt shows "46s".
				heart.fillAmount = sumTimeForHeartRecharge / needRechargeTime;
				
				if(needRechargeTime - sumTimeForHeartRecharge > 60.0f)
				{
					int minute = Mathf.RoundToInt((needRechargeTime - sumTimeForHeartRecharge) / 60.0f);
					heartRechargeTime.text = minute.ToString()+"m";
				}
				else
				{
					int second = Mathf.CeilToInt(needRechargeTime - sumTimeForHeartRecharge);
					heartRechargeTime.text = second.ToString()+"s";
				}
			}
			else
			{
				// The heart is granted on the first frame after the total passes 600. The total
				// then restarts at zero, dropping the overshoot.
				Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Heart, 1, AssetGainReason.HeartRecharge);
				sumTimeForHeartRecharge = 0.0f;
				UpdateHeartText ();
			}
		}
		else
		{
			// At maximum hearts the icon is shown full and the countdown is hidden.
			heart.fillAmount = 1.0f;
			heartRechargeTime.gameObject.SetActive (false);
		}
	}
	
	public void UpdateAssetText()
	{
		// Stopping the running animation lets the new one start from the value currently on
		// screen, even if that value is partway through a count.
		if(ieUpdateAssetText != null) 
		{
			StopCoroutine(ieUpdateAssetText);
			ieUpdateAssetText = null;
		}
		ieUpdateAssetText = coUpdateAssetText();
		StartCoroutine(ieUpdateAssetText);
		UpdateHeartText ();
	}
	
	IEnumerator coUpdateAssetText()
	{
		float playTime = 0.5f;
		float sumTime = 0.0f;
		
		int prevGold = int.Parse(goldText.text);
		int curGold = Singleton<DataManager>.Instance.GetAsset(AssetType.Gold);
		int prevJewel = int.Parse(jewelText.text);
		int curJewel = Singleton<DataManager>.Instance.GetAsset(AssetType.Jewel);

		while(true)
		{
			if(sumTime < playTime)
			{
				// For example, prevGold 100, curGold 300 and ratio 0.5 show 100 + floor(200 × 0.5)
				// = 200. A decrease counts down the same way.
				float curRatio = (updateAssetCurve.Evaluate (sumTime / playTime));
				
				if(curRatio  > 1.0f) curRatio = 1.0f;
				
				goldText.text = (prevGold + Mathf.FloorToInt((curGold - prevGold) * curRatio)).ToString();
				jewelText.text= (prevJewel + Mathf.FloorToInt((curJewel - prevJewel) * curRatio)).ToString();

				// Time is added after drawing, so the first frame shows the curve's value at time
				// 0.
				sumTime += Time.deltaTime;
			}
			else
			{
				// The final values are read from DataManager again, so changes made during the
				// half second still appear.
				goldText.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Gold).ToString();
				jewelText.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Jewel).ToString();
				break;
			}
			
			yield return null;
		}
		
		// Clearing the handle lets UpdateAssetText know no animation is running.
		ieUpdateAssetText = null;
	}
	
	public void UpdateHeartText()
	{
		// Shown as current hearts, a slash, then the maximum.
		heartText.text = Singleton<DataManager>.Instance.GetAsset(AssetType.Heart).ToString()+"/"+Singleton<DataManager>.Instance.GetMaxHeartCount().ToString();
	}
	
	public int GetSelectedCharacterButtonIndex()
	{
		// Returns the first selected button, or 0 when none is selected.
		for(int i=0; i<characterButtons.Count; i++) 
		{
			if(characterButtons[i].isSelected == true) return i;
		}
		
		return 0;
	}
	
	public void UnselectedCharacterButtons(CharacterButton caller)
	{
		// Loops to Global.MAX_CHARACTER_SLOT rather than the list count, so characterButtons must
		// hold at least that many. Passing null unselects every button.
		for(int i=0; i<Global.MAX_CHARACTER_SLOT; i++) 
		{
			if(characterButtons[i] == caller) continue;
			characterButtons[i].UpdateUnselected();
		}
	}
	
	public void SetSelectCharacterButton(CharacterButton caller)
	{
		UnselectedCharacterButtons (null);
		caller.SetSelect(true);
	}
	
	public void SetSelectCharacterButton(int index)
	{
		UnselectedCharacterButtons (null);
		characterButtons[index].SetSelect(true);
	}
	
	//죽은이후 다음 캐릭터 셀렉
	public void SelectNextCharacterButton()
	{
		// After clearing all buttons, selects the first slot whose allocated unit is alive. If
		// none is alive, no button stays selected and GetSelectedCharacterButtonIndex then returns
		// 0.
		UnselectedCharacterButtons (null);
		for(int i=0; i<Global.MAX_CHARACTER_SLOT; i++) 
		{
			CharacterData cd = Singleton<DataManager>.Instance.GetCharacterData (i);
			if(cd == null) continue;
			
			if(cd.allocatedUnit != null && cd.allocatedUnit.IsAlive() == true)
			{
				characterButtons[i].SetSelect(true);
				break;
			}
		}
	}
	
	public void ShowPopup(PopupType pt, UnityEngine.Object caller = null)
	{
		if(pt == PopupType.Purchase1)
		{

		}
		else if(pt == PopupType.Purchase2)
		{
			// Purchase2 is the only popup here that receives the caller object.
			purchasePopup2.GetComponent<PurchasePopup2>().ShowPopup(caller);
		}
		else if(pt == PopupType.Purchase3)
		{
			purchasePopup3.GetComponent<PurchasePopup3>().ShowPopup();
		}
		else if(pt == PopupType.GameOver)
		{
			gameOverPopup.GetComponent<GameOverPopup>().ShowPopup();
		}
		else if(pt == PopupType.Menu)
		{
			menuPopup.GetComponent<MenuPopup>().ShowPopup();
		}
	}
	
	public void ShowConfirmPopup(ConfirmPopupType cpt)
	{
		confirmPopup.GetComponent<ConfirmPopup>().ShowPopup(cpt);
	}
	
	public void UpdateStatUpgradeButton(CharacterButton cb)
	{
		// Resets every stat button to its default before applying the character's overrides. An
		// empty slot keeps the defaults.
		UpdateStatUpgradeButtons();
		if(cb.GetCharacterData() == null) return;
		
		UpdateStatUpgradeButton(cb.GetCharacterData().unitID);
	}
	
	public void UpdateStatUpgradeButton()
	{
		int index = GetSelectedCharacterButtonIndex();
		// Uses the unit allocated to the currently selected slot.
		UpdateStatUpgradeButton(Singleton<DataManager>.Instance.GetCharacterSlotData(index).allocatedUnitID);
	}
	
	public void UpdateStatUpgradeButton(UnitID unitID)
	{
		int index = 0;
		for(int i=0; i<characterButtons.Count; i++) 
		{
			if(Singleton<DataManager>.Instance.GetCharacterSlotData(i).allocatedUnitID == unitID)
			{
				index = i;
				break;
			}
		}

		// Melee and Range keep Attack in the first slot, and any other class gets SpellPower. The
		// Defence slot becomes Defence for Melee, Haste for Range and Cooltime otherwise, so a
		// spell-type unit shows SpellPower and Cooltime.
		UnitClass unitClass = SingletonMono<UnitManager>.Instance.GetUnitType(unitID, UnitTeam.Ally);
		
		if(unitClass == UnitClass.Melee || unitClass == UnitClass.Range)
		{
			statUpgradeButtons[(int)StatType.Attack].upgradeType = StatType.Attack;
		}
		else
		{
			statUpgradeButtons[(int)StatType.Attack].upgradeType = StatType.SpellPower;
		}
		
		
		statUpgradeButtons[(int)StatType.Attack].UpdateLabel (true);
		statUpgradeButtons[(int)StatType.Attack].UpdateIcon ();
		
		
		if(unitClass == UnitClass.Melee)
		{
			statUpgradeButtons[(int)StatType.Defence].upgradeType = StatType.Defence;
		}
		else if(unitClass == UnitClass.Range)
		{
			statUpgradeButtons[(int)StatType.Defence].upgradeType = StatType.Haste;
		}
		else
		{			
			statUpgradeButtons[(int)StatType.Defence].upgradeType = StatType.Cooltime;
		}
		
		statUpgradeButtons[(int)StatType.Defence].UpdateLabel (true);
		statUpgradeButtons[(int)StatType.Defence].UpdateIcon ();
	}
	
	public void ShowMenu(GameMenu menu)
	{
		// Ignored in PvP. Otherwise it acts like a click on the button at the GameMenu index.
		if(SingletonMono<GameManager>.Instance.isPvPMode) return;
		
		
		var obj = mainMenuButtons[(int)menu];
		OnClickMenuButton (obj);
	}
	
	public GameMenu GetCurGameMenu()
	{
		for(int i=0; i<mainMenus.Count; i++) 
		{
			if(mainMenus[i].activeSelf)
			{
				return (GameMenu)i;
			}	
		}
		
		// Falls back to Stat when no menu is active.
		return GameMenu.Stat;
	}
	
	public void OnClickMenuButton(GameObject sender)
	{
		// Menu switches are refused during PvP and while searching for an opponent.
		if(SingletonMono<GameManager>.Instance.isPvPMode) return;
		if(SingletonMono<GameManager>.Instance.searchingOpponent) return;
		
		// Data is saved on every tab change, before the menus are hidden.
		Singleton<DataManager>.Instance.SaveToPrefab();
		
		// The loop bound is mainMenuButtons.Count but it indexes mainMenus too, so mainMenus needs
		// at least as many entries.
		for(int i=0; i<mainMenuButtons.Count; i++) 
		{
			mainMenus[i].SetActive(false);
			mainMenuButtons[i].GetComponent<UIButton>().defaultColor = Color.white;
		}
		
		ResetReservedCastingSkill();

		inventoryMenu.SetActive(false);
		pvpInfo.SetActive (false);
		
		sender.GetComponent<UIButton>().defaultColor = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		
		
		SingletonMono<ItemTooltip>.Instance.DisapearTooltip();
		
		bool isOpenInventory = false;
		for(int i=0; i<mainMenuButtons.Count; i++) 
		{
			if(mainMenuButtons[i] == sender) 
			{
				mainMenus[i].SetActive(true);
				
				if(i == (int)GameMenu.Inventory)
				{
					isOpenInventory = true;
					inventoryMenu.SetActive(true);
					
					SingletonMono<Inventory>.Instance.SetEnable ();
					
					// PlayerPrefs.GetInt returns 0 for a missing key, so the character popup opens
					// automatically only on the first visit to the inventory, and the stored flag
					// stops it afterwards.
					if(PlayerPrefs.GetInt("OpenInventory") == 0)
					{
						PlayerPrefs.SetInt("OpenInventory", 1);
						
						SingletonMono<PopupCharacter>.Instance.Open();
					}
				}
				else if(i == (int)GameMenu.PvP)
				{
					pvpInfo.SetActive (true);
				}
			}
		}
		
		if(isOpenInventory == false)
		{
			// Leaving the inventory always closes the character popup.
			SingletonMono<PopupCharacter>.Instance.Close();
		}
	}
	
	public void OnClickCharacterSlotButton(GameObject sender)
	{
		CharacterButton cb = sender.GetComponent<CharacterButton>();
		cb.OnButtonClick();
		
		// The button handles its own selection first, then both skill views are rebuilt for the
		// newly selected character.
		UpdateView();
	}
	
	public void UpdateView()
	{
		UpdateSkillSlot ();
		UpdateSkillView ();
	}
	
	public void OnClickStoreItem(GameObject sender)
	{
		var item = sender.GetComponent<StoreItemButton>();
		item.OnClickPurchase();
	}
	
	public void OnClickSkillItem(GameObject sender)
	{
		var skill = sender.GetComponent<SkillItemButton>();
		skill.OnClickUpgrade();
	}
	
	public void OnClickSkillSetAuto(GameObject sender)
	{
		var button = sender.GetComponent<SkillItemButton>();
		// Only logs the button title.
		Debug.Log(button.title.text);
	}
	
	public void OnClickSkillSlot(GameObject sender)
	{
		// Skill slot clicks are ignored while the character popup is open.
		if(SingletonMono<PopupCharacter>.Instance.IsOpen()) return;
		
		var skillSlot = sender.GetComponent<SkillSlotButton>();
		skillSlot.OnClick();
	}
	
	public void OnClickTeamButton()
	{
		// Team editing is blocked during PvP.
		if(SingletonMono<GameManager>.Instance.isPvPMode) return;
		
		SingletonMono<UnitPopup>.Instance.ShowPopup(-1);
	}
	
	public void UpdateCharacterButtons()
	{
		// Relies on characterButtons holding at least MAX_CHARACTER_SLOT entries.
		for(int i=0; i<Global.MAX_CHARACTER_SLOT; i++) 
		{
			characterButtons[i].SetInfo();
		}
	}
	
	/// <summary>
	/// go is the animated "Popup" object. Its parent is the container, which must have a child
	/// named "Sprite" that acts as the backdrop.
	/// </summary>
	public void PopupAnimation(GameObject go, PopupAnimationType pat, float delay = 0.0f)
	{
		AnimationCurve curve = null;
		Vector3 toScale = Vector3.zero;
		
		GameObject obj = go.transform.parent.gameObject;
		GameObject sprite =  obj.transform.Find("Sprite").gameObject;
		
		if(pat == PopupAnimationType.Open)
		{
			// Opening pauses battle and moves the whole UI to the UI layer, then only this
			// container to the Popup layer. With the camera mask set to Popup, only this popup
			// receives input.
			SingletonMono<GameManager>.Instance.SetPausePlayBattle (true);
			
			SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.Popup);
			Util.SetLayer(GameObject.Find("UI Root").transform, LayerType.UI);
			Util.SetLayer(go.transform.parent, LayerType.Popup);
            
			obj.SetActive (true);
			go.SetActive (true);
			sprite.SetActive (true);
			go.transform.localScale = Vector3.zero;
			
			curve = animationOpenCurve;
			toScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			// Closing restores UI input but does not unpause. SetInteraction unpauses later, once
			// no child of the popup root is active.
			SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.UI);
		
			toScale = new Vector3(0.0f, 0.0f, 1.0f);
			curve = animationCloseCurve;
			
			StartCoroutine(coClosePopup(go, sprite));
		}
		
		// Scales from 0 up to 1 when opening, or down to (0,0,1) when closing, over 0.3 seconds
		// after the given delay.
		TweenScale tween = TweenScale.Begin(go, 0.3f, toScale);
		tween.duration = 0.3f;
		tween.delay = delay;
		tween.animationCurve = curve;
	}
	
	/// <summary>
	/// Same as the other overload, except that ignoreMask true leaves the camera mask and layers
	/// unchanged and the delay is always 0.
	/// </summary>
	public void PopupAnimation(GameObject go, PopupAnimationType pat, bool ignoreMask)
	{
		AnimationCurve curve = null;
		Vector3 toScale = Vector3.zero;
		
		GameObject obj = go.transform.parent.gameObject;
		GameObject sprite =  obj.transform.Find("Sprite").gameObject;
		
		if(pat == PopupAnimationType.Open)
		{
			SingletonMono<GameManager>.Instance.SetPausePlayBattle (true);
			
			if(ignoreMask == false)
			{
				SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.Popup);
				Util.SetLayer(GameObject.Find("UI Root").transform, LayerType.UI);
				Util.SetLayer(go.transform.parent, LayerType.Popup);
			}

			obj.SetActive (true);
			go.SetActive (true);
			sprite.SetActive (true);
			go.transform.localScale = Vector3.zero;
			
			curve = animationOpenCurve;
			toScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			if(ignoreMask == false)
			{
				SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.UI);
			}
			
			toScale = new Vector3(0.0f, 0.0f, 1.0f);
			curve = animationCloseCurve;
			
			StartCoroutine(coClosePopup(go, sprite));
		}
		
		TweenScale tween = TweenScale.Begin(go, 0.3f, toScale);
		tween.duration = 0.3f;
		tween.delay = 0.0f;
		tween.animationCurve = curve;
	}
	
	IEnumerator coClosePopup(GameObject go, GameObject frame)
	{
		// Waits for the 0.3-second close tween before deactivating anything.
		yield return new WaitForSeconds(0.3f);
		
		go.transform.parent.gameObject.SetActive(false);
		go.SetActive (false);
		if(frame != null) frame.SetActive (false);
		// Unless the inventory menu is showing, another popup that is still open gets the Popup
		// layer, the input mask and the pause back.
		if(mainMenus[(int)GameMenu.Inventory].activeSelf == false) SetLayerActivePopup ();
	}
	
	public void AllPopupClose()
	{
		if(SingletonMono<UnitPopup>.Instance.gameObject.activeSelf) 
		{
			UnitPopup go = SingletonMono<UnitPopup>.Instance.gameObject.GetComponent<UnitPopup>();
			
			if(go != null) 
			{
			}
		}
	}
	
	public void CloseActivePopup()
	{	
		// Closes only the first active container whose inner "Popup" is on the Popup layer, which
		// is the popup currently taking input. Every active child must have a "Popup" child.
		foreach (Transform child in popupRoot.transform)
		{
			if(child.gameObject.activeSelf == false) continue;
				
			Transform tr = child.gameObject.transform.Find("Popup");
			
			
			if(tr.gameObject.layer == (int)LayerType.Popup)
			{
				SingletonMono<UIManager>.Instance.PopupAnimation(tr.gameObject, PopupAnimationType.Close, 0.0f);
				break;
			}

		}
		
	}
	
	/// <summary>
	/// Uses the same test as CloseActivePopup and reports whether such a popup exists.
	/// </summary>
	public bool IsExistActivePopup()
	{
		foreach (Transform child in popupRoot.transform)
		{
			if(child.gameObject.activeSelf == false) continue;
				
			Transform tr = child.gameObject.transform.Find("Popup");
			if(tr.gameObject.layer == (int)LayerType.Popup)
			{
				return true;

			}
		}
		
		return false;
	}
	
	void SetLayerActivePopup() 
	{
	  	// Raises the first active container found and stops, so only one popup regains input.
	  	foreach (Transform child in popupRoot.transform)
		{
			if(child.gameObject.activeSelf == false) continue;
				
			Transform tr = child.gameObject.transform.Find("Popup");
			Util.SetLayer(tr.parent, LayerType.Popup);
			SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.Popup);
			SingletonMono<GameManager>.Instance.SetPausePlayBattle(true);
			break;
		}
	}
	
	void SetInteraction()
	{
		// Returns early while a system popup or the upgrade popup is open, or while any popup root
		// child is active.
		if (Util.isShowSystemPopup) return;
		
		if(SingletonMono<PopupUpgrade>.Instance.IsOpen()) return;
		
		foreach (Transform child in popupRoot.transform)
		{
			if(child.gameObject.activeSelf == true) return;
		}

		SingletonMono<UIManager>.Instance.SetUICameraEventMask (LayerType.UI);
		
		// Unpauses only outside PvP; in PvP, coShowPvPContainer does the unpausing.
		if(SingletonMono<GameManager>.Instance.isPvPMode == false) SingletonMono<GameManager>.Instance.SetPausePlayBattle (false);
	}
	
	public void ShowClearBonus(int attack, AssetType at, int amount)
	{
		StartCoroutine(coShowClearBonus(attack, at, amount));
	}
	
	IEnumerator coShowClearBonus(int attack, AssetType at, int amount)
	{
		// Every wait and tween time in this sequence is multiplied by
		// GameManager.GetGameSpeedFactor().
		yield return new WaitForSeconds(0.5f*SingletonMono<GameManager>.Instance.GetGameSpeedFactor());
		
		clearBonus1.SetActive (false);
		clearBonus2.SetActive (false);
		
		GameObject go = null;
		if(DataManager.language == SystemLanguage.Japanese)
		{
			Util.SetFont(GameObject.Find("UI Root").transform);
		}

		// A positive attack value uses the first panel with both attack and currency; otherwise
		// the currency-only panel is used. The icon is "jewel" for Jewel and "gold" for any other
		// asset type.
		if(attack > 0)
		{
			clearBonus1.SetActive (true);
			go = clearBonus1;
			
			if(at == AssetType.Jewel) bonusIcon1.spriteName = "jewel";
			else bonusIcon1.spriteName = "gold";
			
			bonusMount1.text = "+"+amount;
			bonusAttackPower.text = "+"+attack;
		}
		else
		{
			clearBonus2.SetActive (true);
			go = clearBonus2;
			
			if(at == AssetType.Jewel) bonusIcon2.spriteName = "jewel";
			else bonusIcon2.spriteName = "gold";
			
			bonusMount2.text = "+"+amount;
		}
		
		Vector3 startPos = new Vector3 (-283.78f, 323.6f, 0.0f);
		// Uses world position, not local. The panel slides in, stays about five scaled seconds,
		// slides back and is hidden.
		go.transform.position = startPos;
		
		// One frame passes before the tween so the activation and start position take effect.
		yield return null;
		
		Vector3 endPos = new Vector3 (-130.44f, 323.6f, 0.0f);

		TweenPosition tween = TweenPosition.Begin(go, (0.3f*SingletonMono<GameManager>.Instance.GetGameSpeedFactor()), endPos);
		tween.from = startPos;
		tween.animationCurve = animationOpenCurve;
		
		yield return new WaitForSeconds(5.0f*SingletonMono<GameManager>.Instance.GetGameSpeedFactor());
		
		tween = TweenPosition.Begin(go, (0.3f*SingletonMono<GameManager>.Instance.GetGameSpeedFactor()), startPos);
		tween.from = endPos;
		tween.animationCurve = animationCloseCurve;
		
		yield return new WaitForSeconds(0.5f*SingletonMono<GameManager>.Instance.GetGameSpeedFactor());
		
		clearBonus1.SetActive (false);
		clearBonus2.SetActive (false);
	}
	
	public PvPItemButton lastItem;
	
	public void OnClickPvPMatching(GameObject go)
	{
		if(SingletonMono<GameManager>.Instance.isPvPMode) 
		{
			
		}
		else
		{
			// When not already in PvP, every match button is disabled before the clicked one
			// starts matching.
			for(int i=0; i<pvpItems.Count; i++) 
			{
				pvpItems[i].SetDisable();
			}
		}
		
		
		var item = go.GetComponent<PvPItemButton>();
		item.OnClickMatch();
	}
	
	public void SetPvPButtonsEnable()
	{
		for(int i=0; i<pvpItems.Count; i++) 
		{
			pvpItems[i].SetEnable();
		}
	}
	
	public void ShowPvPContainer(PvPItemButton item)
	{
		StartCoroutine(coShowPvPContainer(item));
	}
	
	IEnumerator coShowPvPContainer(PvPItemButton item)
	{
		dailyQuest.SetActive (false);

		
		// Polls each frame until the opponent portrait has loaded before the intro begins.
		while(Singleton<DataManager>.Instance.opponentUserData.loadPortrait == false)
		{
			
			yield return null;
		}


		lastItem = item;
		
		SoundManager.instance.playSound("bell", 1.0f);
		SingletonMono<UnitManager>.Instance.StopStageBattle ();	
		
		Vector3 toScale = Vector3.zero;
		GameObject frame =  pvpContainer.transform.Find("Back").gameObject;
		GameObject obj = pvpContainer.transform.Find("Popup").gameObject;
		GameObject obj2 = pvpContainer.transform.Find("Popup2").gameObject;
		
		pvpContainer.SetActive (true);
		obj.SetActive (true);
		obj2.SetActive (false);
		frame.SetActive (true);
		obj.transform.localScale = toScale;
		// PvP mode is set at the start of the intro, so Update shows the arena title and menu
		// clicks are refused while the intro runs.
		SingletonMono<GameManager>.Instance.SetPvPMode (true);
		
		toScale = new Vector3(1.0f, 1.0f, 1.0f);
		TweenScale tween = TweenScale.Begin(obj, 0.5f, toScale);
		tween.animationCurve = animationOpenCurve;
		
		yield return new WaitForSeconds(0.5f);
		
		allyName.gameObject.SetActive (true);
		opponentName.gameObject.SetActive (true);
		// Both names stay visible for four seconds after the 0.5-second open tween.
		yield return new WaitForSeconds(4.0f);

		toScale = new Vector3(0.0f, 0.0f, 1.0f);
		tween =  TweenScale.Begin(obj, 0.3f, toScale);
		tween.animationCurve = animationCloseCurve;
		
		allyName.gameObject.SetActive (false);
		opponentName.gameObject.SetActive (false);
		
		yield return new WaitForSeconds(0.3f);
		
		obj.SetActive (false);
		obj2.SetActive (true);
		
		obj.transform.localScale = Vector3.zero;
		toScale = new Vector3(1.0f, 1.0f, 1.0f);
		tween = TweenScale.Begin(obj2, 0.5f, toScale);
		tween.animationCurve = animationOpenCurve;
		
		tk2dTextMesh count = pvpContainer.transform.Find("Popup2/Count").gameObject.GetComponent<tk2dTextMesh>();
		// i from 0 to 4 shows 5, 4, 3, 2, 1. The timer sound follows the first four numbers, and
		// "gamestart" replaces it after 1.
		for(int i = 0; i < 5; i++)
		{
			count.text = (5-i).ToString();
			yield return new WaitForSeconds(1.0f);
			if(i < 4)
			{
				SoundManager.instance.playSound ("timer", 1.0f);
			}
		}

		
		yield return new WaitForSeconds(0.1f);
		SoundManager.instance.playSound ("gamestart", 1.0f);
		
		toScale = new Vector3(0.0f, 0.0f, 1.0f);
		tween = TweenScale.Begin(obj2, 0.3f, toScale);
		tween.animationCurve = animationCloseCurve;

		yield return new WaitForSeconds(0.3f);

		// PvP starts only after the countdown closes. The container is then hidden, searching is
		// cleared and battle is unpaused.
		SingletonMono<GameManager>.Instance.StartPvP ();
		frame.SetActive (false);
		
		pvpContainer.SetActive (false);
		
		SingletonMono<GameManager>.Instance.searchingOpponent = false;
		SingletonMono<GameManager>.Instance.SetPausePlayBattle (false);
		
		item.SetBattleButton ();
	}
	
	public void ShowRewardPopup()
	{
		if(Singleton<DataManager>.Instance.userData.IsNeedToReward())
		{
			// Pauses battle only when a daily reward is due; PopupAnimation also pauses when it
			// opens the popup.
			SingletonMono<GameManager>.Instance.SetPausePlayBattle (true);
            GameObject go = GameObject.Find("/UI Root/Popup/PopupReward/Popup");
			SingletonMono<UIManager>.Instance.PopupAnimation(go, PopupAnimationType.Open, 0.0f);
		}
	}
	
	public void ShowGiftPopup()
	{
	    if (Singleton<DataManager>.Instance.userData.gift > 0)
	    {
            // The handler is added each time the gift prompt opens. OnConfirmGift removes itself
            // on its first call.
            ConfirmPopup.confirmPopupEvent += new ConfirmEventHandler(OnConfirmGift);
	        SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.Gift);
	    }
	}
	
	void OnConfirmGift(bool confirm) {
	    // Unsubscribes first, then credits the gift as jewels, zeroes it, tells the server and
	    // forces a save.
	    ConfirmPopup.confirmPopupEvent -= new ConfirmEventHandler (OnConfirmGift);
	    Singleton<DataManager>.Instance.IncreaseAsset(AssetType.Jewel, Singleton<DataManager>.Instance.userData.gift, AssetGainReason.Gift);
	    Singleton<DataManager>.Instance.userData.gift = 0;
	    SingletonMono<WWWManager>.Instance.SendConsumeGift ();
	    Singleton<DataManager>.Instance.userData.ForceSaveToServer ();
	}
	
	public void OnClickReward()
	{
		// Closes the reward popup and opens the roulette popup. Opening it pauses battle again
		// through PopupAnimation.
		GameObject go = GameObject.Find("/UI Root/Popup/PopupReward/Popup");
		SingletonMono<UIManager>.Instance.PopupAnimation(go, PopupAnimationType.Close, 0.0f);
		
		SingletonMono<GameManager>.Instance.SetPausePlayBattle (false);
		
		go = GameObject.Find("/UI Root/Popup/PopupSpin/Popup");
		SingletonMono<UIManager>.Instance.PopupAnimation(go, PopupAnimationType.Open, 0.0f);
	}
	
	public void ShowEventPopup()
	{

		// Shown only until the user has reviewed.
		if(Singleton<DataManager>.Instance.userData.reviewed == false)
		{
			GameObject go = GameObject.Find("/UI Root/Popup/PopupEvent/Popup");
			SingletonMono<UIManager>.Instance.PopupAnimation(go, PopupAnimationType.Open, 0.0f);
			
			SingletonMono<GameManager>.Instance.SetPausePlayBattle (true);
		}

	}
	
	public void OnClickCloseEvent()
	{
		GameObject go = GameObject.Find("/UI Root/Popup/PopupEvent/Popup");
		SingletonMono<UIManager>.Instance.PopupAnimation(go, PopupAnimationType.Close, 0.0f);			
	}
	
	public void OnClickEvent()
	{
		// Opens the review page, records the review, unpauses and closes the event popup.
		Application.OpenURL(Global.REVIEW_URL);
		Singleton<DataManager>.Instance.userData.CheckReview();
		
		SingletonMono<GameManager>.Instance.SetPausePlayBattle (false);
		GameObject go = GameObject.Find ("/UI Root/Popup/PopupEvent/Popup");
		SingletonMono<UIManager>.Instance.PopupAnimation (go, PopupAnimationType.Close, 0.0f);
	}
	
	public void OnClickShowAD1()
	{
		// The flag and time are saved before the ad is shown, so ADButtonState starts the cooldown
		// at once.
		PlayerPrefs.SetInt("AD0", 1);
		PlayerPrefs.SetString("ADTIME0", Util.Now());
		SingletonMono<AdsManager>.Instance.ShowRewardedAd(AssetType.Jewel);
		SingletonMono<WWWManager>.Instance.ADLog(AssetType.Jewel);
	}
	
	public void OnClickShowAD2()
	{
		PlayerPrefs.SetInt("AD1", 1);
		PlayerPrefs.SetString("ADTIME1", Util.Now());
		SingletonMono<AdsManager>.Instance.ShowRewardedAd(AssetType.Gold);
		SingletonMono<WWWManager>.Instance.ADLog(AssetType.Gold);
	}
	
	void ADButtonState()
	{
		// Runs on every fifth frame and checks the two ads, 0 for jewel and 1 for gold.
		if (Time.frameCount % 5 != 0) return;
		
		for(int i=0; i<2; i++) 
		{
			bool isReward = (PlayerPrefs.GetInt("AD" + i.ToString()) == 0) ? false : true;
			
			if(isReward == true)
			{
				string cacheTime = PlayerPrefs.GetString("ADTIME" + i.ToString());
				// Once AD_SHOW_DELAY_TIME has passed, the flag is cleared. The next pass then
				// re-enables the button and restores the "Show AD" text.
				bool isPassed = Util.IsOverTime(cacheTime, DataManager.AD_SHOW_DELAY_TIME);
			
				if(isPassed == true)
				{
					PlayerPrefs.SetInt("AD" + i.ToString(), 0);
				}
				else
				{
					// While the cooldown runs, the button is disabled and its title shows the
					// remaining time from Util.GetDiffTime.
					showADButtonTitle[i].text = Util.GetDiffTime(cacheTime, DataManager.AD_SHOW_DELAY_TIME);
					adButtons[i].isEnabled = false;
				}
			}
			else
			{
				showADButtonTitle[i].text = Locale.Text("Show AD");
				adButtons[i].isEnabled = true;
			}
			
		}
	}
}
