using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests : GameTest
{
	public SelectTests()
	{
		Run("click GameManager OpenShop", "click GameManager ContinueSelectEnemyAndMap");
	}

	static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	static string Skin(string name)
	{
		return Find<SkeletonGraphic>(name).Skeleton.Skin;
	}

	static void Press(string method, int times)
	{
		for (int i = 0; i < times; i++)
			Run("click UIManager " + method);
	}

	[Fact]
	public void EnemyForceCanBeUnlocked()
	{
		PlayerPrefs.SetFloat("Coins", 600);
		Run("click UIManager SelectEnemy");
		Assert.Equal("Wei", Label("EnemyForceName"));
		Assert.Equal("Enemy_Costume_Wei", Skin("SelectedEnemy"));
		Run("click UIManager EnablePopupUnlockEnemy");
		Assert.Equal("Do you want to unlock Wei Force Enemy for 500 Gold ?", Label("UnlockEnemyAndKingText"));
		Assert.Equal("Enemy_Costume_Wei", Skin("EnemyPopup"));
		Assert.False(Shown("KingPopup"));
		Run("click SelectedEnemy PosEnemySelectPopup");
		Assert.Equal(new Vector3(0, -1, 0), GameObject.Find("SelectedEnemy").transform.position);
		Run("click UIManager onClickYesUnlockEnemyOrKing", "click SelectedEnemy PosEnemySelectDefault");
		Assert.Equal("100", Label("CoinText"));
		Assert.Equal("Wei", PlayerPrefs.GetString("EnemySkin"));
		Assert.False(Shown("ButtonUnlockEnemy"));
		Assert.False(Shown("PopUpUnlockEnemyAndKing"));
		Assert.Equal(new Vector3(6.26f, -1, 0), GameObject.Find("SelectedEnemy").transform.position);
	}

	[Fact]
	public void KingCanBeUnlockedAndLeadsTheBattle()
	{
		PlayerPrefs.SetFloat("Coins", 1000);
		Run("click UIManager SelectKing");
		Assert.Equal("Cao Cao", Label("KingName"));
		Assert.Equal("King_Cao Cao", Skin("KingSelect"));
		Assert.Equal("Skill_Cao Cao", Find<Image>("SkillKing").sprite.name);
		Run("click UIManager EnablePopupUnlockKing");
		Assert.Equal("Do you want to unlock Cao Cao for 1000 Gold ?", Label("UnlockEnemyAndKingText"));
		Assert.True(Shown("KingPopup"));
		Run("click UIManager onClickYesUnlockEnemyOrKing");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal("Cao Cao", PlayerPrefs.GetString("KingSkin"));
		Assert.False(Shown("ButtonUnlockKing"));
		Assert.Equal("King_Cao Cao", Find<SkeletonAnimation>("King").skeleton.Skin);
	}

	[Fact]
	public void BattleMapCanBeUnlocked()
	{
		PlayerPrefs.SetFloat("Coins", 500);
		Run("click UIManager selectMap");
		Assert.Equal("Yellow Turban Rebellion", Label("MapName"));
		Assert.Equal("MAP2", Find<Image>("MapSelect").sprite.name);
		Assert.True(Shown("ButtonUnlockMap"));
		Run("click UIManager EnablePopupUnlockMap");
		Assert.Equal("Do you want to unlock Yellow Turban Rebellion for 500 Gold ?", Label("UnlockMapText"));
		Assert.Equal("MAP2", Find<Image>("MapOnPopUp").sprite.name);
		Run("click UIManager onClickYesUnlockMap");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal(2, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.False(Shown("ButtonUnlockMap"));
		Assert.False(Shown("PopUpUnlockMap"));
	}

	[Fact]
	public void BackButtonLeadsBackThroughTheScreens()
	{
		Assert.True(Shown("MapEnemyPanel"));
		Assert.False(Shown("ShopPanel"));
		Assert.Equal("FOR NOW, YOU CAN SELECT KING HERE.\n EACH KING HAS HIS OWN UNIQUE ABILITY", Label("TutorialEnemyKingText"));
		Assert.True(Shown("TutorialEnemyKingSelectButton0"));
		Run("click GameManager OnClickBackButton");
		Assert.True(Shown("ShopPanel"));
		Assert.False(Shown("MapEnemyPanel"));
		Assert.False(Shown("SelectedEnemy"));
		Run("click GameManager OnClickBackButton");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("ShopPanel"));
		Assert.False(Shown("BackButton"));
	}

	[Fact]
	public void LockedChoicesArePreviewedNotSaved()
	{
		Run("click UIManager SelectEnemy", "click UIManager SelectKing", "click UIManager selectMap");
		Assert.Equal("Enemy_Costume_Wei", Skin("SelectedEnemy"));
		Assert.Equal("King_Cao Cao", Skin("KingSelect"));
		Assert.Equal("MAP2", Find<Image>("MapSelect").sprite.name);
		Assert.Equal("Yellow Scarves", PlayerPrefs.GetString("EnemySkin"));
		Assert.Equal("Han Dynasty", PlayerPrefs.GetString("KingSkin"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.Equal("King_Han Dynasty", Find<SkeletonAnimation>("King").skeleton.Skin);
		PlayerPrefs.SetFloat("Coins", 499);
		Run("click UIManager EnablePopupUnlockEnemy", "click UIManager onClickYesUnlockEnemyOrKing");
		Assert.True(Shown("PopUpNotEnoughEnemyKing"));
		Assert.False(Shown("PopUpUnlockEnemyAndKing"));
		Run("click UIManager CancelNotEnoughPopup", "click UIManager EnablePopupUnlockKing", "click UIManager onClickYesUnlockEnemyOrKing",
			"click UIManager CancelNotEnoughPopup", "click UIManager EnablePopupUnlockMap", "click UIManager onClickYesUnlockMap");
		Assert.True(Shown("PopUpNotEnoughEnemyKing"));
		Assert.False(Shown("PopUpUnlockMap"));
		Assert.Equal(499, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Wei") + PlayerPrefs.GetInt("Cao Cao") + PlayerPrefs.GetInt("MAP2"));
	}

	[Fact]
	public void ChoicesWrapToTheFirstWhichIsAlwaysUnlocked()
	{
		PlayerPrefs.SetInt("Cao Cao", 1);
		PlayerPrefs.SetInt("Wei", 1);
		PlayerPrefs.SetInt("MAP2", 1);
		Run("click UIManager SelectKing", "click UIManager SelectEnemy", "click UIManager selectMap");
		Assert.Equal("King_Cao Cao", Find<SkeletonAnimation>("King").skeleton.Skin);
		Assert.Equal("Wei", PlayerPrefs.GetString("EnemySkin"));
		Assert.Equal(2, PlayerPrefs.GetInt("CountIndexMap"));
		Press("SelectKing", 3);
		Assert.Equal("Han Dynasty", PlayerPrefs.GetString("KingSkin"));
		Assert.Equal("King_Han Dynasty", Find<SkeletonAnimation>("King").skeleton.Skin);
		Assert.False(Shown("ButtonUnlockKing"));
		Assert.Equal("FOR NOW, YOU CAN SELECT ENEMY HERE", Label("TutorialEnemyKingText"));
		Press("SelectEnemy", 3);
		Assert.Equal("Yellow Scarves", Label("EnemyForceName"));
		Assert.Equal("Yellow Scarves", PlayerPrefs.GetString("EnemySkin"));
		Assert.False(Shown("ButtonUnlockEnemy"));
		Assert.Equal("FOR NOW, YOU CAN SELECT BATTLE HERE", Label("TutorialEnemyKingText"));
		Press("selectMap", 4);
		Assert.Equal("Fan Castle", Label("MapName"));
		Assert.Equal("MAP1", Find<Image>("MapSelect").sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.Equal("NOW JOIN BATTLE TO DEFEND THE KING", Label("TutorialEnemyKingText"));
		Assert.True(Shown("TutorialEnemyKingSelectButton3"));
	}

	[Fact]
	public void ChosenEnemyForceStaysAfterGoingBackToTheShop()
	{
		PlayerPrefs.SetInt("Wu", 1);
		Press("SelectEnemy", 2);
		Run("click GameManager OnClickBackButton", "click GameManager ContinueSelectEnemyAndMap");
		Assert.Equal("Wu", Label("EnemyForceName"));
		Assert.Equal("Wu", PlayerPrefs.GetString("EnemySkin"));
		Run("click UIManager SelectEnemy");
		Assert.Equal("Shu", Label("EnemyForceName"));
	}
}
