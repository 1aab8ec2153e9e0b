/*
 * Drives the main menu through the game's scripted command runner and checks labels, visibility,
 * saved PlayerPrefs values and audio volume after each step. The achievement tests seed lifetime
 * counters before opening the panel. The shop tests cover both a refused coin purchase and one
 * made with the test payment flag. The last test quits and restarts to check what persists. Tests
 * that do not seed coins expect balances counted up from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so a false result means the named object is
	/// hidden or absent, not merely off screen.
	/// </summary>
	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void AchievementsShowProgress()
	{
		PlayerPrefs.SetFloat("AllBattle", 7);
		Run("click AchievementButton");
		Assert.Equal("7/100", Label("Achi13Progress"));
		Assert.Equal("7/500", Label("Achi14Progress"));
		Run("click ExitAchievementButton");
		Assert.False(Shown("AchievementPanel"));
	}

	[Fact]
	public void AchievementIsHeldAtTargetThenClaimed()
	{
		// 1200 kills pass the first target of 1000 but not the second of 10000. So only the first
		// achievement shows its progress clamped to the target and offers a claim button. Claiming
		// pays 50 coins, and reopening the panel shows COMPLETED with no second payout.
		PlayerPrefs.SetFloat("AllSoldierKilled", 1200);
		Run("click AchievementButton");
		Assert.Equal("1000/1000", Label("Achi1Progress"));
		Assert.True(Shown("Achi1Claim"));
		Assert.Equal("1200/10000", Label("Achi2Progress"));
		Assert.False(Shown("Achi2Claim"));
		Refused("click Achi2Claim");
		Run("click Achi1Claim");
		Assert.Equal("50", Label("CoinText"));
		Assert.False(Shown("Achi1Claim"));
		Run("click ExitAchievementButton", "click AchievementButton");
		Assert.Equal("COMPLETED", Label("Achi1Progress"));
		Assert.False(Shown("Achi1Claim"));
		Refused("click Achi1Claim");
		Assert.Equal("50", Label("CoinText"));
	}

	[Fact]
	public void CoinShopSellsNothingUnpaid()
	{
		// With no coins, choosing to unlock a map leads to the not-enough popup and from there to
		// the coin shop. While the unlock popup is open the back button is refused.
		Run("click PlayButton", "click ContinueButton", "click SelectMapButton", "click ButtonUnlockMap");
		Refused("click BackButton");
		Run("click UnlockMapCancelButton");
		Assert.False(Shown("PopUpUnlockMap"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click ButtonUnlockMap", "click UnlockMapYesButton", "click NotEnoughEnemyKingShopCoinsButton");
		Assert.False(Shown("PopUpNotEnoughEnemyKing"));
		Assert.True(Shown("ShopCoinsCanvas"));
		// Without the paid flag the pack click credits nothing, which is checked on both the label
		// and the saved Coins value.
		Run("click Buy600CoinsButton");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Coins"));
		Run("click ExitShopCoinsButton", "click ShopCoinsButton");
		Assert.True(Shown("ShopCoinsCanvas"));
		Run("click ExitShopCoinsButton");
		Assert.False(Shown("ShopCoinsCanvas"));
	}

	[Fact]
	public void PaidPackCreditsItsCoinsPlusTheSale()
	{
		UM_InAppPurchaseManager.Client.PaidForTest = true;
		Run("click PlayButton", "click ShopCoinsButton", "click Buy600CoinsButton");
		Assert.Equal("600", Label("CoinText"));
		// After the 600 pack, setting SaleOff to 1 makes the 1900 pack raise the balance from 600
		// to 3450. That is a credit of 2850, or 1900 plus half again.
		Find<UIManager>("UIManager").SaleOff = 1;
		Run("click Buy1900CoinsButton");
		Assert.Equal("3450", Label("CoinText"));
	}

	[Fact]
	public void LikePagePaysOnce()
	{
		// Run returns the printed output, which carries the opened address. The reward is 200
		// coins, paid once. After it the button is hidden, and both a second click and a direct
		// AddCoins call are refused.
		string printed = Run("click LikeFBbutton");
		Assert.Contains("Open URL: https://www.facebook.com/", printed);
		Assert.Equal("200", Label("CoinText"));
		Assert.False(Shown("LikeFBbutton"));
		Refused("click LikeFBbutton");
		Refused("click UIManager AddCoins 5000");
		Assert.Equal(200, PlayerPrefs.GetFloat("Coins"));
	}

	[Fact]
	public void SoundTogglesOffAndOn()
	{
		Run("click SoundOn");
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.Equal(0, AudioListener.volume);
		Run("click SoundOff");
		Assert.True(Shown("SoundOn"));
		Assert.False(Shown("SoundOff"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RenameShowsTheNewName()
	{
		Run("click NameButton");
		Assert.True(Shown("nameInputField"));
		Run("type nameInputField Lu Bu");
		Assert.Equal("Lu Bu", Label("playerName"));
		Assert.Equal("Lu Bu", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		Assert.Contains("Open URL: https://play.google.com/store/apps/dev", Run("click MoreGameButton"));
	}

	[Fact]
	public void BossModeIsChosen()
	{
		Run("click BossModeButton");
		Assert.True(GameManager.current.isBossMode);
	}

	[Fact]
	public void ProgressAndSoundOutlastARestart()
	{
		// Because these values are seeded before the quit, the restarted game must read them back
		// from PlayerPrefs. The tutorial counter is expected to go from 1 to 2 across the restart.
		PlayerPrefs.SetFloat("Coins", 300);
		PlayerPrefs.SetInt("TutorialSaveKingAppear", 1);
		Run("click SoundOn", "quit");
		Program.Start();
		Assert.Equal("300", Label("CoinText"));
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(2, PlayerPrefs.GetInt("TutorialSaveKingAppear"));
	}
}
