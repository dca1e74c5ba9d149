/*
 * The tests play each mission and contract rule through the Play helpers and check the outcome.
 * start buys and opens a contract or campaign level, and hit and play drive the enemies and the
 * frames. The tests then read the MenuBar label and the PlayerModel wallet. Each test begins on
 * the fresh prefs and singletons that the Play constructor sets up.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The five mission types and the four business earning types, win or death, what is
/// paid and what the menu bar shows.
/// </summary>
public class MissionRulesTests : Play
{
	[Fact]
	public void killEarningsShowTheRunningPayoutAndArePaidWhenTheTimeIsUp()
	{
		Assert.Contains("HUD: Each kill will bring 200$ profit", start("Contracts"));
		hit(2, "head");
		Assert.Equal("400$", text("MenuBar"));
		// 880 frames of 0.1 s come to 88 seconds, and the round has not ended yet; 30 more frames
		// reach the end of the round.
		Assert.DoesNotContain("menu:", play("frames 880 0.1"));
		Assert.Contains("menu: win", play("frames 30 0.1"));
		// The expected money is the starting 3000, less the 650 ticket, plus two kills at 200$.
		Assert.Equal(3000 - 650 + 400, PlayerModel.instance.getMoney());
		Assert.Equal(0, PlayerModel.instance.getAchievedLevel());

		// Where the contract pays gold, the bar's gold is what the wallet gets.
		BusinessLevels.instance.getByIndex(0).possibleEarnings = "gold";
		// Clearing the lock key lets contract 0 be bought again in the same test.
		PlayerPrefs.SetString("business_ticket_locked_till_0", "");
		play("load menu");
		start("Contracts");
		hit(2);
		Assert.Equal("400", text("MenuBar"));
		Assert.Contains("menu: win", play("frames 910 0.1"));
		Assert.Equal(3 + 400, PlayerModel.instance.getGold());
	}

	[Fact]
	public void headshotEarningsCountOnlyHeadshotsAndArePaidWhenTheTimeIsUp()
	{
		start("Contracts", 1);
		hit(1, "head");
		hit(2, "body");
		Assert.Equal("600$", text("MenuBar"));
		// 1510 frames of 0.1 s come to about 151 seconds; the one body shot adds nothing, so the
		// three headshots make up the 600$.
		Assert.Contains("menu: win", play("frames 1510 0.1"));
		Assert.Equal(3000 - 800 + 600, PlayerModel.instance.getMoney());
	}

	[Fact]
	public void winEarningsPayGoldOnlyForTheKillTargetAndTheTimeUpIsDeath()
	{
		start("Contracts", 2);
		hit(3);
		Assert.Equal("3", text("MenuBar"));
		Assert.Contains("menu: death", play("frames 3010 0.1"));
		Assert.Equal(3, PlayerModel.instance.getGold());
		// A death still costs the ticket, 3000 less 600, and pays no gold.
		Assert.Equal(2400, PlayerModel.instance.getMoney());

		// Half a day later the contract is unlocked.
		PlayerPrefs.SetString("business_ticket_locked_till_2", "");
		play("load menu");
		start("Contracts", 2);
		Assert.Contains("menu: win", hit(50));
		Assert.Equal(4, PlayerModel.instance.getGold());
	}

	[Fact]
	public void headshotWinEarningsIgnoreKillsAndPayFiveGoldAtFifteenHeadshots()
	{
		start("Contracts", 5);
		hit(2, "body");
		Assert.Equal("0", text("MenuBar"));
		// 14 headshots stay below the 15 that this contract needs.
		Assert.DoesNotContain("menu:", hit(14, "head"));
		Assert.Equal("14", text("MenuBar"));
		Assert.Contains("menu: win", hit(1, "head"));
		// The gold is the starting 3 plus the 5 paid.
		Assert.Equal(8, PlayerModel.instance.getGold());
	}

	[Fact]
	public void runIsWonWhenNoRunnerEntersBeforeTheTimeIsUp()
	{
		startMission(3);
		string printed = "";
		for (int second = 0; second < 92 && !vp_TimeUtility.Paused; second++) {
			// State 3 is die, so every living enemy is shot before time moves on by one second.
			while (enemies().Exists(enemy => state(enemy) != 3)) {
				printed += play("hit");
			}
			printed += play("frames 10 0.1");
		}
		Assert.Contains("menu: win", printed);
		Assert.DoesNotContain("menu: death", printed);
		// The achieved level rises from 3 to 4 on the first clear.
		Assert.Equal(4, PlayerModel.instance.getAchievedLevel());
	}

	[Fact]
	public void trainingNeverEnds()
	{
		string printed = play("click Training\nclick Next\nclick Start\nframes 1");
		Assert.Contains("HUD: Training", printed);
		Assert.Equal(1, GameManager.instance.selectedSniperID);
		printed = hit(3) + play("frames 3000 0.1");
		Assert.DoesNotContain("menu:", printed);
		Assert.DoesNotContain("no ammo", printed);
	}

	[Fact]
	public void progressAndBonusComeOnlyWithTheFirstClear()
	{
		// Level 3 is already past Mission 1, so the replay adds no progress and no money.
		PlayerModel.instance.setAchievedLevel(3);
		start("Campaign", 16);
		Assert.Equal("Mission 1", GameManager.instance.getCurrentLevel().name);
		Assert.Contains("menu: win", hit(5));
		Assert.Equal(3000, PlayerModel.instance.getMoney());
		Assert.Equal(3, PlayerModel.instance.getAchievedLevel());
	}
}
