using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	const string Pack600 = "com.tallalor.kungfustickman.buy600coins";

	static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void AchievementsShowProgress()
	{
		PlayerPrefs.SetFloat("AllBattle", 7);
		Run("click UIManager ShowAchievement");
		Assert.Equal("7/100", Label("Achi13Progress"));
		Assert.Equal("7/500", Label("Achi14Progress"));
		Run("click UIManager ExitAchiePanel");
		Assert.False(Shown("AchievementPanel"));
	}

	[Fact]
	public void AchievementIsHeldAtTargetThenClaimed()
	{
		PlayerPrefs.SetFloat("AllSoldierKilled", 1200);
		Run("click UIManager ShowAchievement");
		Assert.Equal("1000/1000", Label("Achi1Progress"));
		Assert.True(Shown("Achi1Claim"));
		Assert.Equal("1200/10000", Label("Achi2Progress"));
		Assert.False(Shown("Achi2Claim"));
		Run("click AchievementPanel GetAchi1 1");
		Assert.Equal("50", Label("CoinText"));
		Assert.False(Shown("Achi1Claim"));
		Run("click UIManager ExitAchiePanel", "click UIManager ShowAchievement");
		Assert.Equal("COMPLETED", Label("Achi1Progress"));
		Assert.False(Shown("Achi1Claim"));
		// coinAchi matches "1" to "14" as text: "01" pays nothing.
		Run("click AchievementPanel GetAchi1 01");
		Assert.Equal("50", Label("CoinText"));
	}

	[Fact]
	public void CoinShopSellsNothingUnpaid()
	{
		Run("click GameManager OpenShop", "click GameManager ContinueSelectEnemyAndMap", "click UIManager selectMap", "click UIManager EnablePopupUnlockMap", "click UIManager CancelPopupUnlock");
		Assert.False(Shown("PopUpUnlockMap"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click UIManager EnablePopupUnlockMap", "click UIManager onClickYesUnlockMap", "click UIManager OpenShopCoinsFromEnemySelectPanel");
		Assert.False(Shown("PopUpNotEnoughEnemyKing"));
		Assert.True(Shown("ShopCoinsCanvas"));
		Run("click UIManager OnClickYesIAP " + Pack600);
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Coins"));
	}

	[Fact]
	public void PaidPackCreditsItsCoinsPlusTheSale()
	{
		UM_InAppPurchaseManager.Client.PaidForTest = true;
		Run("click UIManager OnClickYesIAP " + Pack600);
		Assert.Equal("600", Label("CoinText"));
		Find<UIManager>("UIManager").SaleOff = 1;
		Run("click UIManager OnClickYesIAP com.tallalor.kungfustickman.buy1900coins");
		Assert.Equal("3450", Label("CoinText"));
	}

	[Fact]
	public void LikePagePaysOnce()
	{
		string printed = Run("click UIManager LikeFb");
		Assert.Contains("Open URL: https://www.facebook.com/", printed);
		Assert.Equal("200", Label("CoinText"));
		Assert.False(Shown("LikeFBbutton"));
		Run("click UIManager LikeFb");
		Assert.Equal(200, PlayerPrefs.GetFloat("Coins"));
	}

	[Fact]
	public void SoundTogglesOffAndOn()
	{
		Run("click UIManager OnOffSound");
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.Equal(0, AudioListener.volume);
		Run("click UIManager OnOffSound");
		Assert.True(Shown("SoundOn"));
		Assert.False(Shown("SoundOff"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RenameShowsTheNewName()
	{
		Run("click GameManager EnableInputField");
		Assert.True(Shown("nameInputField"));
		Run("click GameManager Rename Lu Bu");
		Assert.Equal("Lu Bu", Label("playerName"));
		Assert.Equal("Lu Bu", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		Assert.Contains("Open URL: https://play.google.com/store/apps/dev", Run("click UIManager MoreGame"));
	}

	[Fact]
	public void BossModeIsChosen()
	{
		Run("click GameManager PlayModeBoss");
		Assert.True(GameManager.current.isBossMode);
	}

	[Fact]
	public void ProgressAndSoundOutlastARestart()
	{
		PlayerPrefs.SetFloat("Coins", 300);
		PlayerPrefs.SetInt("TutorialSaveKingAppear", 1);
		Run("click UIManager OnOffSound", "quit");
		Program.Start();
		Assert.Equal("300", Label("CoinText"));
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(2, PlayerPrefs.GetInt("TutorialSaveKingAppear"));
	}
}
