/*
 * Checks the menu scene page by page through command scripts run by play. The tests assert which
 * pages and buttons are shown after each click and what the labels read. They also check how
 * money, gold, armor, kits and bought rifles change in PlayerModel and Snipers. The expected
 * numbers start from a first run's 3000 money, 3 gold, 2 kits and 0 armor, as the wallet test
 * asserts. Several tests first set PlayerModel, Snipers or PlayerPrefs values to reach locked,
 * unlocked or unaffordable states. The last test reads the level, contract and rifle registries
 * directly, together with the Level preference.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void mainMenuOpensEachPageAndBackWalksTheHistory()
	{
		// Each entry pairs a button name with the page it opens, split on the colon. Back from
		// every page must bring the main menu back.
		foreach (string page in new string[] { "Campaign:CampaignMenu", "Contracts:ContractsMenu", "Training:TrainingMenu", "Market:MarketMenu", "Equip:EquipMenu" }) {
			play("click " + page.Split(':')[0]);
			Assert.True(shown(page.Split(':')[1]));
			Assert.False(shown("MainMenu"));
			play("click Back");
			Assert.True(shown("MainMenu"));
		}
		play("click Exit");
		// Exit reaches Application.Quit, which here only sets Engine.quitRequested.
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void historyReturnsThroughEveryPageOpenedAndOverwritesAfterBack()
	{
		// Play opens another page on top of Campaign, and Back walks one step down the history to
		// Campaign.
		play("click Campaign\nclick Play\nclick Back");
		Assert.True(shown("CampaignMenu"));
		play("click Back\nclick Market\nclick Back");
		// After Back to the main menu, opening Market replaces the Campaign entries above that
		// point. Back from Market therefore lands on the main menu, not Campaign.
		Assert.True(shown("MainMenu"));
		Assert.False(shown("MarketMenu"));
	}

	[Fact]
	public void laterMenuLoadsShowAnInterstitialThroughTheSurvivingNativeScript()
	{
		Assert.Equal(1, PlayerPrefs.GetInt("allow_ads"));
		// allow_ads is 1 on a first run, and reloading the menu prints only the interstitial line.
		// Replace drops carriage returns so the comparison holds with Windows line endings.
		Assert.Equal("ad: interstitial shown\n", play("load menu").Replace("\r", ""));
		// Only one NativeScript object stays active after the reload.
		Assert.Single(Engine.activeObjects().FindAll(gameObject => gameObject.name == "NativeScript"));
	}

	[Fact]
	public void firstRunSeedsTheWalletAndTheHeaderShowsWhatIsSaved()
	{
		Assert.Equal(new string[] { "0", "2", "3", "3000" }, new string[] { text("Armor"), text("Kits"), text("Gold"), text("Money") });
		Assert.Equal(0, PlayerModel.instance.getAchievedLevel());
		// A 3-armor pack costs 2 gold, taking gold from 3 to 1.
		play("click Market\nclick Armor\nclick 3 armor");
		// Clearing PlayerModel's static _instance through reflection drops the model held in
		// memory. The next frame's header can then show 3 armor and 1 gold only if those values
		// were saved.
		typeof(PlayerModel).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		play("frames 1");
		Assert.Equal(new string[] { "3", "1" }, new string[] { text("Armor"), text("Gold") });
	}

	[Fact]
	public void campaignOpensAtTheFurthestUnlockedMissionAndLocksTheRest()
	{
		PlayerModel.instance.setAchievedLevel(2);
		play("click Campaign");
		// Achieved level 2 means Missions 1 and 2 are won, so the campaign opens on Mission 3 and
		// makes it the current level.
		Assert.Equal("Mission 3", text("MissionTitle"));
		Assert.True(shown("Play"));
		Assert.Equal("Mission 3", GameManager.instance.getCurrentLevel().name);
		play("click Next");
		Assert.Equal("Mission 4", text("MissionTitle"));
		// Browsing to locked Mission 4 shows the lock and hides Play, but the current level stays
		// Mission 3.
		Assert.True(shown("Lock") && shown("Locked") && !shown("Play"));
		Assert.Equal("Mission 3", GameManager.instance.getCurrentLevel().name);
	}

	[Fact]
	public void campaignWrapsBothWays()
	{
		play("click Campaign\nclick Previous");
		// There are 19 missions, so Previous from Mission 1 shows Mission 19, and Next from there
		// wraps back to Mission 1.
		Assert.Equal("Mission 19", text("MissionTitle"));
		play("click Next");
		Assert.Equal("Mission 1", text("MissionTitle"));
	}

	[Fact]
	public void campaignOpensAtTheLastMissionOnceAllAreWon()
	{
		PlayerModel.instance.setAchievedLevel(19);
		play("click Campaign");
		// With all 19 won, the campaign opens on the last mission instead of going past it.
		Assert.Equal("Mission 19", text("MissionTitle"));
		Assert.True(shown("Play"));
		play("click Next");
		Assert.Equal("Mission 1", text("MissionTitle"));
	}

	[Fact]
	public void contractsShowOneOfBuyPlayLockedOrNoMoney()
	{
		play("click Contracts");
		// The first contract costs 650 and pays 200 per kill, and only Buy is shown.
		Assert.Equal(new string[] { "Price: 650$", "money", "Each kill will bring 200$ profit", "1:30" }, new string[] { text("Price"), text("Earnings"), text("Description"), text("Duration") });
		Assert.True(shown("Buy") && !shown("Play") && !shown("Locked") && !shown("NoMoney"));
		play("click Buy");
		// Buying takes 650 from 3000, leaving 2350, and swaps Buy for Play.
		Assert.Equal(2350, PlayerModel.instance.getMoney());
		Assert.True(shown("Play") && !shown("Buy"));
		PlayerModel.instance.setMoney(1000);
		play("click Previous");
		// Previous wraps to Business 6, which 1000 money cannot pay for, so NoMoney shows instead
		// of Buy.
		Assert.Equal("Business 6", GameManager.instance.getCurrentLevel().name);
		Assert.True(shown("NoMoney") && !shown("Buy"));
	}

	[Fact]
	public void contractLockCountsDownAndThePageRefreshesWhenItEnds()
	{
		// The lock key holds the DateTime.ToBinary value of a moment one second ahead, written as
		// a string.
		PlayerPrefs.SetString("business_ticket_locked_till_0", System.DateTime.Now.AddSeconds(1).ToBinary().ToString());
		play("click Contracts");
		Assert.True(shown("Locked") && !shown("Buy"));
		// With under a minute left, the timer shows minutes and seconds only, unlike the hour form
		// GameTests matches.
		Assert.Equal("0:00", text("LockTimer"));
		System.Threading.Thread.Sleep(1100);
		// After 1.1 seconds of sleep the lock has passed, and 1.2 seconds of frames let the page
		// switch back to Buy.
		play("frames 12 0.1");
		Assert.True(shown("Buy") && !shown("Locked"));
	}

	[Fact]
	public void contractsWrapBothWays()
	{
		play("click Contracts\nclick Previous");
		// Previous from the first contract shows the last one's description, and Next returns to
		// the 650$ first contract.
		Assert.Equal("To earn 5 gold you need to do 15 headshots in 7 minutes", text("Description"));
		play("click Next");
		Assert.Equal("Price: 650$", text("Price"));
	}

	[Fact]
	public void trainingBrowsesEveryRifleAndMakesTheTrainingLevelCurrent()
	{
		play("click Training\nclick Next\nclick Next");
		// Two Next clicks reach SVD Pro: its stats fill the labels, only its model is shown, and
		// the training level becomes current.
		Assert.Equal(new string[] { "SVD Pro", "zoom: middle", "clip size: 5", "accuracy: middle" }, new string[] { text("Rifle"), text("Zoom"), text("Clip"), text("Accuracy") });
		Assert.True(shown("SVD Pro") && !shown("QBU-88"));
		Assert.Equal("training", GameManager.instance.getCurrentLevel().scene);
		play("click Previous\nclick Previous\nclick Previous");
		// Three Previous clicks from SVD Pro arrive at Dragunov.
		Assert.Equal("Dragunov", text("Rifle"));
	}

	[Fact]
	public void marketNextShowsTheSecondRifleModelAndBuyingChargesAndMarksIt()
	{
		play("click Market");
		// SVD is owned from the first run, so its page shows Bought and no Buy button.
		Assert.True(shown("SVD") && shown("Bought") && !shown("Buy"));
		play("click Next");
		Assert.True(shown("QBU-88") && !shown("SVD"));
		play("click Buy");
		// QBU-88 costs 2000, taking money from 3000 to 1000, and is marked bought.
		Assert.Equal(1000, PlayerModel.instance.getMoney());
		Assert.Equal(1, Snipers.instance.find("QBU-88").getIsBought());
		Assert.True(shown("Bought") && !shown("Buy"));
		play("click Next\nclick Buy");
		// With 1000 left, SVD Pro is not bought: both money and its bought flag stay unchanged.
		Assert.Equal(1000, PlayerModel.instance.getMoney());
		Assert.Equal(0, Snipers.instance.find("SVD Pro").getIsBought());
		play("click Previous\nclick Previous\nclick Previous");
		Assert.True(shown("Dragunov"));
		play("click Back");
		// Back hides the rifle model the market showed.
		Assert.False(shown("Dragunov"));
	}

	[Fact]
	public void marketPacksChargeOnlyWhenMoneyAndGoldBothSuffice()
	{
		play("click Market\nclick Armor");
		Assert.False(shown("SVD"));
		play("click 1 armor\nclick 3 armor\nclick 3 armor");
		// One armor plus one 3-armor pack cost 1500 money and 2 gold in all. The second 3-armor
		// pack fails with 1 gold left, so armory is 1 + 3 = 4.
		Assert.Equal(new int[] { 1500, 1, 4 }, new int[] { PlayerModel.instance.getMoney(), PlayerModel.instance.getGold(), PlayerModel.instance.getArmory() });
		play("click First aid\nclick 5 kits\nclick 5 kits");
		// One 5-kit pack costs 1000 money and 1 gold, taking kits from 2 to 7. The second pack
		// fails with no gold left.
		Assert.Equal(new int[] { 500, 0, 7 }, new int[] { PlayerModel.instance.getMoney(), PlayerModel.instance.getGold(), PlayerModel.instance.getAids() });
		play("click 1 kit\nclick 1 kit");
		// A single kit costs 500 and spends the last money. The second click fails at 0 money.
		Assert.Equal(new int[] { 0, 8 }, new int[] { PlayerModel.instance.getMoney(), PlayerModel.instance.getAids() });
	}

	[Fact]
	public void equipBrowsesBoughtRiflesAndStartsOnlyWithAmmo()
	{
		Snipers.instance.find("SV-98").setIsBought(1);
		PlayerModel.instance.setArmory(2);
		play("click Equip\nclick Next");
		// Equip lists only bought rifles. Next from SVD, the first bought at index 0, shows SV-98
		// with its price.
		Assert.Equal("SV-98 - 10000$", text("Rifle"));
		Assert.Equal(0, Snipers.instance.firstBoughtSniperIndex);
		Assert.False(shown("Start"));
		// Without ammo the Start button stays hidden.
		Assert.Equal("You have no ammo, please add to start game", text("Message"));
		play("click Buy ammo");
		Assert.Equal(new string[] { "Ammo: 10", "Select a weapon and start" }, new string[] { text("Ammo"), text("Message") });
		// Ammo comes as 10 rounds for 300, taking money from 3000 to 2700, and Start appears.
		Assert.Equal(2700, PlayerModel.instance.getMoney());
		Assert.True(shown("Start"));
		play("click Next");
		// With two rifles bought, Next wraps from SV-98 back to SVD.
		Assert.Equal("SVD - 0$", text("Rifle"));
		play("click Previous");
		Assert.Equal("SV-98 - 10000$", text("Rifle"));
		play("click Add armor");
		// Add armor sets hasArmor and swaps its button for ArmorAdded.
		Assert.True(GameManager.instance.hasArmor && shown("ArmorAdded") && !shown("Add armor"));
		play("click Back\nclick Equip");
		Assert.False(GameManager.instance.hasArmor);
		Assert.True(shown("Add armor"));
		// Leaving and reopening Equip clears hasArmor and shows Add armor again, yet one of the 2
		// armors is spent.
		Assert.Equal(1, PlayerModel.instance.getArmory());
	}

	[Fact]
	public void equipAmmoNeedsTheMoney()
	{
		Snipers.instance.find("Dragunov").setIsBought(1);
		PlayerModel.instance.setMoney(300);
		play("click Equip\nclick Next\nclick Buy ammo");
		// 300 money does not buy Dragunov ammo, so ammo stays 0 and money stays 300.
		Assert.Equal("Ammo: 0", text("Ammo"));
		Assert.Equal(300, PlayerModel.instance.getMoney());
	}

	[Fact]
	public void startLoadsTheCurrentLevelsScene()
	{
		string printed = play("click Training\nclick Start\nframes 1");
		// Start loads the current level's scene, training. One frame later the HUD line and the
		// player are up.
		Assert.Contains("application: loading training", printed);
		Assert.Contains("HUD: Training", printed);
		Assert.True(shown("AdvancedPlayerMobile"));
		printed = play("load menu\nclick Training\nclick Start\nframes 1");
		Assert.Contains("HUD: Training", printed);
		// A second start after reloading the menu must print no error lines.
		Assert.DoesNotContain("error:", printed);
	}

	[Fact]
	public void menuEnemyIdlesDiesWhenHitAndAlertsItsBuddy()
	{
		GameObject first = GameObject.Find("Menu Soldier 1");
		GameObject second = GameObject.Find("Menu Soldier 2");
		// Menu Soldier 1 starts in state 2 and moves to state 0 within 6 seconds.
		Assert.Equal(2, state(first));
		waitFor(() => state(first) == 0, 6);
		Assert.Equal(0, state(first));
		string shownPoses = play("hit\nshow");
		// After the hit, show lists the hit soldier dying at (3, 0, 10) and its buddy at (6, 0,
		// 10) aiming. 3.2 seconds later only the buddy is still shown.
		Assert.Contains("enemy Menu Soldier 1: die at (3, 0, 10)", shownPoses);
		Assert.Contains("enemy Menu Soldier 2: aim at (6, 0, 10)", shownPoses);
		play("frames 32 0.1");
		Assert.False(shown("Menu Soldier 1"));
		Assert.True(shown("Menu Soldier 2"));
	}

	[Fact]
	public void titlePulsesAndTheGuiTextIsDrawn()
	{
		Color start = GameObject.Find("Title").GetComponent<UILabel>().color;
		play("frames 10");
		// Ten frames lower the red value of the title's colour, and the first text OnGUI drew is
		// the FPS label.
		Assert.True(GameObject.Find("Title").GetComponent<UILabel>().color.r < start.r);
		Assert.StartsWith("FPS: 50", GUI.texts[0]);
		Assert.Contains("player start", play("click Training\nclick Start\nframes 1\nshow"));
	}

	[Fact]
	public void registriesByIndexAndNameAndTheSavedLevelCounter()
	{
		// Index 2 of the level registry is Mission 3. Index 19 lies past the 19 missions, so it
		// gives null.
		Assert.Same(Levels.instance.getLevels()["Mission 3"], Levels.instance.getByIndex(2));
		Assert.Null(Levels.instance.getByIndex(19));
		// The second contract costs 800, and the rifle at index 3 is MK12.
		Assert.Equal(800, BusinessLevels.instance.getByIndex(1).price);
		Assert.Same(Snipers.instance.find("MK12"), Snipers.instance.getByIndex(3));
		GameObject mission = new GameObject("Mission 3");
		// attachGameObject ties a scene object to the level with the same name.
		Levels.instance.attachGameObject(mission);
		Assert.Same(mission, Levels.instance.getByIndex(2).gameObject);
		// The Dragunov model is child 5 of MenuSnipers.
		Assert.Same(GameObject.Find("MenuSnipers").transform.GetChild(5).gameObject, Snipers.instance.find("Dragunov").gameObject);
		// The Level preference reads 1 at first. Levels.increaseLevel raises the current level ID
		// to 2, and BusinessLevels.setLevel(7) writes 7 to the same preference.
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Levels.instance.increaseLevel();
		Assert.Equal(2, Levels.instance.getCurrentLevelID());
		BusinessLevels.instance.setLevel(7);
		Assert.Equal(7, PlayerPrefs.GetInt("Level"));
	}
}
