/*
 * xUnit tests that play the game end to end: each one resets PlayerPrefs, loads the scene, sends
 * text commands such as show, click, call and wait, then checks the printed screen, the captured
 * console and the data singletons. Singleton, SingletonMono, GameServer and Billing keep static
 * state shared across tests, so parallel runs are turned off and every test begins from a fresh
 * load.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Purchasing.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, run through the host's scene, commands and frames as a user would.
public class JobTests
{
	/// <summary>
	/// Collects all Console output, which is where the sound, URL, billing and log messages appear.
	/// </summary>
	StringWriter console = new StringWriter();

	public JobTests()
	{
		// xUnit makes a new instance per test, so console holds only that test's output.
		Console.SetOut(console);
		// The request log is static; clearing it lets each test read its own requests from index
		// 0.
		GameServer.requests.Clear();
	}

	static DataManager Data
	{
		get { return Singleton<DataManager>.Instance; }
	}

	static UIManager UI
	{
		get { return SingletonMono<UIManager>.Instance; }
	}

	// A new user, started again the same day (no reward popup), with its saved data edited before.
	static UserData Start(Action<UserData> edit = null)
	{
		// The first load builds a new user; the edit is applied, SaveToPrefab writes it, and the
		// second load reads that JSON back as a restart would.
		PlayerPrefs.DeleteAll();
		Scene.Load();
		if(edit != null) edit(Data.userData);
		Data.SaveToPrefab();
		Scene.Load();
		return Data.userData;
	}

	static string Do(params string[] commands)
	{
		string output = "";
		// Outputs are joined in order, so one assertion can span several commands.
		foreach(string command in commands) output += Program.Execute(command);
		return output;
	}

	[Fact]
	public void NewUserStartsWithDefaultsAndSavedDataIsShownOnRestart()
	{
		// No Start here, so the first-day reward popup is still expected.
		PlayerPrefs.DeleteAll();
		Scene.Load();
		string screen = Do("show", "show UI Root/Menus/Store", "show UI Root/Menus/FreeCharge", "wait 0.5", "show UI Root/Menus/Skill");
		// Defaults from CreateUserData: 0 gold, 0 jewels, 5 of 5 hearts, a level 1 character per
		// slot, and a second skill at level 0; the ally portrait is the blank one LoadPortrait
		// sets.
		foreach(string line in new string[] { "Gold: \"0\"", "Jewel: \"0\"", "Hearts: \"5/5\"", "Character0/Label: \"Knight Lv.1\"", "Character2/Label: \"Wizard Lv.1\"",
			"Stat5/Label: \"Regen\"", "SkillSlots/Item0/Label: \"Knight Skill 1\"", "Item1/Title: \"Knight Skill 2 Lv.0\"", "AllyName: \"Player\"", "PortraitAlly: portrait=blank",
			"PopupReward/Popup/Content: \"You can get the daily reward.\"", "Item17/Title: \"Game Speed x2 12H\"", "Item17/Price: \"10.27$\"", "Item13/Price: \"Free\"", "AD1/Content: \"You will get the 300 golds" })
		{
			Assert.Contains(line, screen);
		}
		Assert.True(UI.characterButtons[0].isSelected);
		// asset[0] is gold; the value must survive the save and reload.
		Data.userData.asset[0] = 1234;
		Data.SaveToPrefab();
		Scene.Load();
		Assert.Contains("Gold: \"1234\"", Do("show UI Root/HUD"));
		// rewardDate was stored on the first load, so the same day brings no reward popup.
		Assert.DoesNotContain("PopupReward", Do("show"));
	}

	[Fact]
	public void HeartsRechargeOneEveryTenMinutes()
	{
		// Two hearts of five, so recharging is running.
		Start(u => u.asset[2] = 2);
		Assert.Contains("Hearts: \"2/5\"", Do("show UI Root/HUD"));
		Assert.Contains("HeartTime: \"10m\"", Do("show UI Root/HUD"));
		// At 570 s under a minute is left and the label switches to seconds; 30 s more reaches 600
		// s and adds one heart, 2 becoming 3.
		Assert.Matches("HeartTime: \"[1-5]?[0-9]s\"", Do("wait 570", "show UI Root/HUD"));
		string hud = Do("wait 30", "show UI Root/HUD");
		Assert.Contains("Hearts: \"3/5\"", hud);
		Assert.Equal(3, Data.GetAsset(AssetType.Heart));
	}

	[Fact]
	public void NoRechargeAtTheMaximum()
	{
		Start();
		// At the maximum of 5, 601 s add nothing, no timer shows and the heart icon stays full.
		string hud = Do("wait 601", "show UI Root/HUD");
		Assert.Equal(5, Data.GetAsset(AssetType.Heart));
		Assert.DoesNotContain("HeartTime", hud);
		Assert.Contains("Heart: sprite=heart fill=1", hud);
	}

	[Fact]
	public void StoreBuffsShowTheirTimeAndSpeedUpTheGameWhileTheyRun()
	{
		Start(u =>
		{
			// Index 0 is AutoRestart at 90 s and index 1 is GameSpeedUp at 30 s, in StoreBuffType
			// order.
			u.buffEndTime[0] = Util.AddSeconds(Util.Now(), 90);
			u.buffEndTime[1] = Util.AddSeconds(Util.Now(), 30);
		});
		string hud = Do("show UI Root/HUD");
		Assert.Contains("AutoRestart/Remain: \"1m\"", hud);
		// 90 s shows as "1m"; 30 s shows in seconds, or 29 if a second has passed.
		Assert.Matches("GameSpeed/Remain: \"(29|30)s\"", hud);
		Assert.Equal(211.2f, UI.gameSpeed.transform.localPosition.y);
		// While the speed buff runs gameSpeed is 2, and GameManager.Update copies it into
		// Time.timeScale.
		Assert.Equal(2.0f, SingletonMono<GameManager>.Instance.gameSpeed);
		// An end time of now ends the buff, so 1.1 s later the speed label is gone and timeScale
		// is back at 1.
		Data.userData.buffEndTime[1] = Util.Now();
		hud = Do("wait 1.1", "show UI Root/HUD");
		Assert.DoesNotContain("GameSpeed", hud);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void WeatherAndBirdsongChangeOnlyWhileTheBattleRuns()
	{
		Start();
		// 60 s behind the Menu popup bring no birdsong.
		Do("call ShowPopup Menu", "wait 60");
		Assert.DoesNotContain("birds", console.ToString());
		string screen = Do("call CloseActivePopup", "wait 31", "show UI Root/Weather");
		Assert.Contains("sound: birds", console.ToString());
		// Closed, 31 s of play are enough for birds; splitting on "Weather/" into at most two
		// parts means at most one weather child.
		Assert.True(screen.Split("Weather/").Length <= 2);
		Assert.DoesNotContain("Fog", screen);
	}

	[Fact]
	public void MenuTabsShowTheirMenuAlone()
	{
		Start();
		foreach(GameMenu menu in Enum.GetValues(typeof(GameMenu)))
		{
			Do("click UI Root/MenuButtons/" + menu);
			Assert.Equal(menu, UI.GetCurGameMenu());
			// Only the chosen menu is active, its tab button takes the same grey as a selected
			// character, and the character popup opens only with Inventory.
			for(int i = 0; i < UI.mainMenus.Count; i++) Assert.Equal(i == (int)menu, UI.mainMenus[i].activeSelf);
			Assert.Equal(0.6039216f, UI.mainMenuButtons[(int)menu].GetComponent<UIButton>().defaultColor.r);
			Assert.Equal(menu == GameMenu.Inventory, SingletonMono<PopupCharacter>.Instance.IsOpen() && UI.inventoryMenu.activeSelf);
			Do("wait 0.5");
		}
		Assert.DoesNotContain("(disabled)", Do("show UI Root/InventoryMenu"));
		// Power 30 is 3 characters × level 1 × 10 with zero stats; Rate is 0 because no games have
		// been played.
		Assert.Contains("Win 0  Lose 0  Rate 0%  Power 30", Do("call ShowMenu PvP", "wait 0.1", "show UI Root/PvPInfo"));
		Do("click UI Root/MenuButtons/Inventory", "wait 0.5");
		Assert.False(SingletonMono<PopupCharacter>.Instance.IsOpen());
		SingletonMono<GameManager>.Instance.isPvPMode = true;
		// In PvP mode the Store tab is refused and the menu stays Inventory; the split keeps the
		// text after the click's output.
		Assert.Equal("Inventory\n", Do("click UI Root/MenuButtons/Store", "call GetCurGameMenu").Split("Store\n")[1]);
	}

	[Fact]
	public void CharacterSlotsSelectOneAtATime()
	{
		Start();
		Do("click UI Root/Characters/Character1", "wait 0.5");
		// Selecting slot 1 switches the skill list to the Archer's skills.
		Assert.Contains("Item0/Title: \"Archer Skill 1 Lv.1\"", Do("show UI Root/Menus/Skill"));
		Assert.Equal(0.6039216f, UI.characterButtons[1].GetComponent<UIButton>().defaultColor.r);
		Assert.Equal(1.0f, UI.characterButtons[0].GetComponent<UIButton>().defaultColor.r);
		Do("call SetSelectCharacterButton 2");
		Assert.Equal(2, UI.GetSelectedCharacterButtonIndex());
		// Slot 0's unit at hp 0 is no longer alive; moving on from slot 2 is expected to pass it
		// and land on slot 1.
		Data.GetCharacterData(0).allocatedUnit.hp = 0;
		Do("call SelectNextCharacterButton");
		Assert.Equal(1, UI.GetSelectedCharacterButtonIndex());
		// Changed in data only; the label shows Lv.7 after the refresh and a wait.
		Data.GetCharacterData(1).level = 7;
		Do("call SetUpdateSelectCharacterButton", "wait 1.1");
		Assert.Contains("Character1/Label: \"Archer Lv.7\"", Do("show UI Root/Characters"));
		Assert.True(UI.characterButtons[1].isSelected && !UI.characterButtons[0].isSelected);
	}

	[Fact]
	public void StatButtonsFollowTheSelectedClass()
	{
		Start();
		// Per GetUnitType: Knight is Melee, Archer Range, Wizard Magic; new stats are all 0, so
		// every label reads Lv.0, and Regen sits in the same place for all three.
		string[] expected = { "Attack Defence", "Attack Haste", "SpellPower Cooltime" };
		for(int i = 0; i < 3; i++)
		{
			string screen = Do("click UI Root/Characters/Character" + i, "show UI Root/Menus/Stat");
			string[] pair = expected[i].Split(' ');
			Assert.Contains("Stat0: sprite=" + pair[0], screen);
			Assert.Contains("Stat0/Label: \"" + pair[0] + " Lv.0\"", screen);
			Assert.Contains("Stat2/Label: \"" + pair[1] + " Lv.0\"", screen);
			Assert.Contains("Stat5/Label: \"Regen Lv.0\"", screen);
		}
	}

	[Fact]
	public void SkillsUpgradeForGoldAndReserveCasts()
	{
		// 150 gold: the level 0 second skill costs (0 + 1) × 100, leaving 50.
		Start(u => u.asset[0] = 150);
		Do("click UI Root/MenuButtons/Skill", "wait 0.5", "click UI Root/Menus/Skill/SkillView/Grid/Item1/PurchaseButton", "wait 0.5");
		Assert.Equal(50, Data.GetAsset(AssetType.Gold));
		Do("click UI Root/Menus/Skill/SkillView/Grid/Item0/Auto");
		Assert.Contains("Knight Skill 1 Lv.1", console.ToString());
		// The saved JSON must already hold level 1 for the second skill.
		Assert.Contains("\"level\":1", PlayerPrefs.GetString("UserData").Split("Knight Skill 2")[1]);
		Assert.Contains("SkillSlots/Item1/Label: \"Knight Skill 2\"", Do("show UI Root/HUD"));
		// The next level costs (1 + 1) × 100 = 200, more than 50, so the level stays 1 and the
		// Purchase2 popup opens.
		Do("click UI Root/Menus/Skill/SkillView/Grid/Item1/PurchaseButton", "wait 0.5");
		Assert.Equal(1, Data.GetCharacterData(0).skills[1].level);
		Assert.True(UI.IsExistActivePopup());
		Do("call CloseActivePopup", "wait 0.5", "click UI Root/HUD/SkillSlots/Item0", "click UI Root/HUD/SkillSlots/Item1", "wait 0.1");
		// Both HUD skill slots were reserved, giving two reserved buttons.
		Assert.Equal(2, UI.skillReservedSlotContainer.transform.GetComponentsInChildren<SkillSlotButton>(true).Length);
		// Clicking a reserved slot destroys it, so the first reserved item is gone.
		Do("click UI Root/HUD/ReservedSlots/Item0", "wait 0.1");
		Assert.DoesNotContain("Item0", Do("show UI Root/HUD/ReservedSlots"));
		// Changing the tab to Stat leaves the reserved row empty: the line after its header is
		// blank.
		Assert.Equal("", Do("click UI Root/MenuButtons/Stat", "show UI Root/HUD/ReservedSlots").Split('\n')[1]);
	}

	[Fact]
	public void StoreSellsThroughBillingJewelsAndFreeBuffs()
	{
		// With 20 jewels and billing unpaid, neither first click changes jewels or starts
		// AutoRestart.
		Start(u => u.asset[1] = 20);
		Do("click UI Root/MenuButtons/Store", "click UI Root/Menus/Store/Item0", "click UI Root/Menus/Store/Item10");
		Assert.Equal(20, Data.GetAsset(AssetType.Jewel));
		Assert.Equal(0, Data.userData.GetRemainBuffTime(StoreBuffType.AutoRestart));
		Billing.paid = true;
		Do("click UI Root/Menus/Store/Item0", "click UI Root/Menus/Store/Item15");
		// Billing.paid is static, so it is reset for later tests.
		Billing.paid = false;
		// The two paid items add 110 jewels in total: 20 becomes 130.
		Assert.Equal(130, Data.GetAsset(AssetType.Jewel));
		Do("click UI Root/Menus/Store/Item7", "click UI Root/Menus/Store/Item9", "click UI Root/Menus/Store/Item13", "click UI Root/Menus/Store/Item13", "click UI Root/Menus/Store/Item14");
		// Gold ends at 1000, jewels at 110 after a 20-jewel purchase, and hearts at 6, above the
		// maximum of 5, because IncreaseAsset adds as given; the free Item13 pays only on its
		// first click of the day.
		Assert.Equal(new int[] { 1000, 110, 6 }, Data.userData.asset);
		// 1800 s is 30 minutes and 9000 s is 150 minutes; the ranges allow for seconds elapsed
		// during the test.
		Assert.InRange(Data.userData.GetRemainBuffTime(StoreBuffType.AutoRestart), 1795, 1800);
		Assert.InRange(Data.userData.GetRemainBuffTime(StoreBuffType.GameSpeedUp), 8995, 9000);
		// One second later less than 1800 s is left, so the label reads 29 or 30 minutes.
		Assert.Matches("AutoRestart/Remain: \"(29|30)m\"", Do("wait 1", "show UI Root/HUD"));
	}

	[Fact]
	public void ShortOfJewelsOpensPurchase3()
	{
		Start();
		// With 0 jewels the purchase fails, gold stays 0 and Purchase3 opens, as StoreItemButton
		// does on a failed DecreaseAsset.
		Do("click UI Root/MenuButtons/Store", "click UI Root/Menus/Store/Item8", "wait 0.5");
		Assert.Equal(0, Data.GetAsset(AssetType.Gold));
		Assert.Contains("PopupPurchase3/Popup/Content", Do("show UI Root/Popup"));
	}

	[Fact]
	public void PopupsTakeTheInputAndPauseTheBattle()
	{
		Start();
		Do("call ShowPopup Purchase1", "wait 0.5");
		Assert.False(UI.IsExistActivePopup());
		Do("call ShowPopup GameOver", "wait 0.15");
		// At 0.15 s the open tween is midway, so the popup scale lies between 0.3 and 0.7.
		Assert.InRange(UI.gameOverPopup.transform.Find("Popup").localScale.x, 0.3f, 0.7f);
		// Layer 8 is LayerType.Popup.
		Assert.Equal(8, UI.gameOverPopup.layer);
		// While the popup is open, clicks elsewhere are refused and the battle is paused.
		Assert.StartsWith("refused", Do("wait 0.5", "click UI Root/MenuButtons/Skill"));
		Assert.True(SingletonMono<GameManager>.Instance.IsPauseBattle());
		Assert.Equal("True\n", Do("call IsExistActivePopup"));
		Do("call CloseActivePopup", "wait 0.5");
		Assert.False(UI.gameOverPopup.activeSelf || SingletonMono<GameManager>.Instance.IsPauseBattle());
		Assert.StartsWith("clicked", Do("click UI Root/MenuButtons/Skill"));
		Do("click UI Root/Team", "wait 0.5");
		// The Team button opens the unit popup listing all three characters, Wizard third.
		Assert.Contains("Units/Item2/Label: \"Wizard Lv.1\"", Do("show UI Root/Popup/PopupUnit"));
		Do("call CloseActivePopup", "wait 0.5", "call ShowConfirmPopup Gift");
		Assert.True(UI.confirmPopup.activeSelf);
	}

	[Fact]
	public void CountersCountUpInHalfASecond()
	{
		Start();
		Do("click UI Root/MenuButtons/FreeCharge", "click UI Root/Menus/FreeCharge/AD0/Button", "wait 0.25");
		// After 0.25 s the jewel counter is partway from 0 to 30; by 0.55 s it has reached 30.
		Assert.InRange(int.Parse(UI.jewelText.text), 1, 29);
		Assert.Contains("Jewel: \"30\"", Do("wait 0.3", "show UI Root/HUD"));
	}

	[Fact]
	public void ClearBonusBannerSlidesInAndGoes()
	{
		Start();
		// Arguments are the attack bonus, the reward asset and its amount.
		string banner = Do("call ShowClearBonus 10, Gold, 100", "wait 1", "show UI Root/ClearBonus1");
		Assert.Contains("Attack: \"+10\"", banner);
		Assert.Contains("Amount: \"+100\"", banner);
		Assert.Contains("Icon: sprite=gold", banner);
		Assert.Equal(-130.44f, UI.clearBonus1.transform.position.x, 0.01f);
		Do("wait 5.5");
		Assert.False(UI.clearBonus1.activeSelf);
		// The next banner uses the second banner object, with the jewel icon.
		Assert.Contains("Icon: sprite=jewel", Do("call ShowClearBonus 0, Jewel, 50", "wait 1", "show UI Root/ClearBonus2"));
	}

	[Fact]
	public void PvPMatchCountdownBattleAndResult()
	{
		Start();
		Do("click UI Root/MenuButtons/PvP", "click UI Root/Menus/PvP/Item1", "wait 1");
		// The last request is the match; GameServer answers it with the player's own data renamed
		// Rival.
		Assert.Contains("match", GameServer.requests[GameServer.requests.Count - 1]);
		string screen = Do("show UI Root/HUD");
		Assert.Contains("OpponentName: \"Rival\"", screen);
		Assert.Contains("PortraitOpponent: portrait=blank", screen);
		Assert.Contains("(disabled)", Do("show UI Root/Menus/PvP/Item0"));
		Do("wait 9.5");
		// Within 9.5 s the countdown plays bell, four timers, then gamestart.
		Assert.Contains("sound: bell\nsound: timer\nsound: timer\nsound: timer\nsound: timer\nsound: gamestart", console.ToString().Replace("\r", ""));
		Assert.Contains("StageTitle: \"arena\"", Do("show UI Root/HUD"));
		Assert.Contains("Item1/Label: \"Battle\"", Do("show UI Root/Menus/PvP"));
		// The stage units are removed for the arena match.
		Assert.Empty(SingletonMono<UnitManager>.Instance.GetComponentsInChildren<Unit>(true));
		// After PVP_BATTLE_TIME of 30 s the copied opponent has equal power, 30 against 30, which
		// counts as a win: Rate 100%.
		Assert.Contains("Win 1  Lose 0  Rate 100%", Do("wait 30.5", "show UI Root/PvPInfo"));
		Assert.DoesNotContain("disabled", Do("show UI Root/Menus/PvP"));
		Assert.False(SingletonMono<GameManager>.Instance.isPvPMode);
		// Leaving PvP spawns the three stage units again.
		Assert.Equal(3, SingletonMono<UnitManager>.Instance.GetComponentsInChildren<Unit>(true).Length);
	}

	[Fact]
	public void AStrongerOpponentMeansALoss()
	{
		Start();
		Do("click UI Root/MenuButtons/PvP", "click UI Root/Menus/PvP/Item0");
		// Wizard at level 2 raises the opponent to 40 against the player's 30, a loss; 41 s cover
		// the countdown and the 30 s match.
		Data.opponentUserData.characters[2].level = 2;
		Assert.Contains("Win 0  Lose 1  Rate 0%", Do("wait 41", "show UI Root/PvPInfo"));
	}

	[Fact]
	public void DailyRewardOpensTheRouletteOnceADay()
	{
		PlayerPrefs.DeleteAll();
		Scene.Load();
		// A new user sees the reward popup; its button leads on to the roulette.
		Do("click UI Root/Popup/PopupReward/Popup/Button", "wait 0.5");
		string screen = Do("show UI Root/Popup");
		Assert.Contains("PopupSpin/Popup/Content: \"Roulette\"", screen);
		Assert.DoesNotContain("PopupReward", screen);
		// rewardDate was stored, so a reload the same day shows no popup.
		Scene.Load();
		Assert.False(UI.IsExistActivePopup());
	}

	[Fact]
	public void AWaitingGiftIsConfirmedAndAdded()
	{
		Start(u => u.gift = 50);
		// A waiting gift of 50 shows its confirm popup within 12 s.
		Assert.Contains("received a gift of 50 jewels", Do("wait 12", "show UI Root/Popup/PopupConfirm"));
		Do("click UI Root/Popup/PopupConfirm/Popup/OK", "wait 0.5");
		Assert.Equal(50, Data.GetAsset(AssetType.Jewel));
		Assert.Equal(0, Data.userData.gift);
		// OK pays 50 jewels and zeroes gift, then reports consumeGift before saveUserData, in that
		// order.
		Assert.StartsWith("consumeGift", GameServer.requests[0]);
		Assert.StartsWith("saveUserData", GameServer.requests[1]);
		Assert.False(UI.confirmPopup.activeSelf);
	}

	[Fact]
	public void NoGiftPopupOverAnotherPopup()
	{
		Start(u => u.gift = 50);
		Do("call ShowPopup Menu", "wait 12");
		// The gift popup does not open over the Menu popup.
		Assert.False(UI.confirmPopup.activeSelf);
	}

	[Fact]
	public void ReviewGivesJewelsOnce()
	{
		Start();
		// Closing the event popup pays nothing and leaves no popup.
		Do("call ShowEventPopup", "wait 0.5", "click UI Root/Popup/PopupEvent/Popup/Close", "wait 0.5");
		Assert.False(UI.IsExistActivePopup());
		Do("call ShowEventPopup", "wait 0.5", "click UI Root/Popup/PopupEvent/Popup/Review", "wait 0.5");
		// Review opens REVIEW_URL and pays 100 jewels once through CheckReview; the third call
		// shows no popup since reviewed is set.
		Assert.Contains("open url: " + Global.REVIEW_URL, console.ToString());
		Assert.Equal(100, Data.GetAsset(AssetType.Jewel));
		Do("call ShowEventPopup", "wait 0.5");
		Assert.False(UI.IsExistActivePopup());
	}

	[Fact]
	public void RewardedAdsThenTheButtonWaitsTenMinutes()
	{
		Start();
		Do("click UI Root/MenuButtons/FreeCharge", "click UI Root/Menus/FreeCharge/AD0/Button", "click UI Root/Menus/FreeCharge/AD1/Button", "wait 0.5");
		// AD0 pays 30 jewels, AD1 300 gold, and the first request logs the jewel ad.
		Assert.Equal(30, Data.GetAsset(AssetType.Jewel));
		Assert.Equal(300, Data.GetAsset(AssetType.Gold));
		Assert.Equal("adLog Jewel", GameServer.requests[0]);
		// The button is disabled and its label counts down in mm:ss from 10:00, 600 s.
		Assert.Matches("AD0/Button: \\[button\\] \\(disabled\\)\n.*Label: \"(09:5.|10:00)\"", Do("show UI Root/Menus/FreeCharge"));
		// Moving ADTIME0 660 s into the past puts it beyond the ten-minute wait, so the button is
		// back.
		PlayerPrefs.SetString("ADTIME0", Util.AddSeconds(Util.Now(), -660));
		Assert.Contains("AD0/Button/Label: \"Show AD\"", Do("wait 0.2", "show UI Root/Menus/FreeCharge"));
		Assert.StartsWith("clicked", Do("click UI Root/Menus/FreeCharge/AD0/Button"));
	}

	[Fact]
	public void JapaneseUsersGetTheJapaneseFont()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		// LANG sets the language a new user saves, so each Start follows LANG at that moment; the
		// original is restored afterwards.
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		Start();
		string screen = Do("wait 0.5", "show");
		Environment.SetEnvironmentVariable("LANG", null);
		Start();
		string english = Do("show");
		Environment.SetEnvironmentVariable("LANG", lang);
		Assert.DoesNotContain("font=English", screen);
		Assert.Contains("AllyName: \"Player\" font=Japanese", screen);
		Assert.Contains("AllyName: \"Player\" font=Korean", english);
		Assert.Contains("Stat/Label: \"Stat\" font=English", english);
	}

	[Fact]
	public void ReceiptKeysDeobfuscate()
	{
		Assert.Contains("CN=Apple Root CA", X509CertificateLoader.LoadCertificate(AppleTangle.Data()).Subject);
		RSA key = RSA.Create();
		key.ImportSubjectPublicKeyInfo(GooglePlayTangle.Data(), out int read);
		Assert.Equal(2048, key.KeySize);
	}
}
