/*
 * Exercises the selection screens for enemy force, king and battle map. The tests cover cycling
 * through choices, previewing locked ones, unlocking them with coins, and the tutorial hints that
 * advance as each list is walked. Locked choices are shown but not saved, while unlocked ones are
 * written to PlayerPrefs as soon as they are selected. The saved value is what the king in the
 * scene and a later return to the screen show.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests : GameTest
{
	/// <summary>
	/// Runs before every test, since xUnit creates a new instance per test, so each test begins on
	/// the selection screen.
	/// </summary>
	public SelectTests()
	{
		Run("click PlayButton", "click ContinueButton");
	}

	static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Reads the skin name of a Spine UI skeleton, which is how the previewed costume is checked.
	/// </summary>
	static string Skin(string name)
	{
		return Find<SkeletonGraphic>(name).Skeleton.Skin;
	}

	static void Press(string button, int times)
	{
		for (int i = 0; i < times; i++)
			Run("click " + button);
	}

	[Fact]
	public void EnemyForceCanBeUnlocked()
	{
		// The 500 price taken from 600 coins leaves 100. The popup shows the force's costume and
		// hides the king figure.
		PlayerPrefs.SetFloat("Coins", 600);
		Run("click SelectEnemyButton");
		Assert.Equal("Wei", Label("EnemyForceName"));
		Assert.Equal("Enemy_Costume_Wei", Skin("SelectedEnemy"));
		Run("click ButtonUnlockEnemy");
		Assert.Equal("Do you want to unlock Wei Force Enemy for 500 Gold ?", Label("UnlockEnemyAndKingText"));
		Assert.Equal("Enemy_Costume_Wei", Skin("EnemyPopup"));
		Assert.False(Shown("KingPopup"));
		Run("click UnlockEnemyOrKingYesButton");
		Assert.Equal("100", Label("CoinText"));
		Assert.Equal("Wei", PlayerPrefs.GetString("EnemySkin"));
		Assert.False(Shown("ButtonUnlockEnemy"));
		Assert.False(Shown("PopUpUnlockEnemyAndKing"));
	}

	[Fact]
	public void KingCanBeUnlockedAndLeadsTheBattle()
	{
		// The 1000 price uses the whole balance. After unlocking, the king in the scene wears the
		// new skin, not only the preview.
		PlayerPrefs.SetFloat("Coins", 1000);
		Run("click SelectKingButton");
		Assert.Equal("Cao Cao", Label("KingName"));
		Assert.Equal("King_Cao Cao", Skin("KingSelect"));
		Assert.Equal("Skill_Cao Cao", Find<Image>("SkillKing").sprite.name);
		Run("click ButtonUnlockKing");
		Assert.Equal("Do you want to unlock Cao Cao for 1000 Gold ?", Label("UnlockEnemyAndKingText"));
		Assert.True(Shown("KingPopup"));
		Run("click UnlockEnemyOrKingYesButton");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal("Cao Cao", PlayerPrefs.GetString("KingSkin"));
		Assert.False(Shown("ButtonUnlockKing"));
		Assert.Equal("King_Cao Cao", Find<SkeletonAnimation>("King").skeleton.Skin);
	}

	[Fact]
	public void BattleMapCanBeUnlocked()
	{
		// Unlocking the second map spends all 500 coins and saves CountIndexMap as 2.
		PlayerPrefs.SetFloat("Coins", 500);
		Run("click SelectMapButton");
		Assert.Equal("Yellow Turban Rebellion", Label("MapName"));
		Assert.Equal("MAP2", Find<Image>("MapSelect").sprite.name);
		Assert.True(Shown("ButtonUnlockMap"));
		Run("click ButtonUnlockMap");
		Assert.Equal("Do you want to unlock Yellow Turban Rebellion for 500 Gold ?", Label("UnlockMapText"));
		Assert.Equal("MAP2", Find<Image>("MapOnPopUp").sprite.name);
		Run("click UnlockMapYesButton");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal(2, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.False(Shown("ButtonUnlockMap"));
		Assert.False(Shown("PopUpUnlockMap"));
	}

	[Fact]
	public void BackButtonLeadsBackThroughTheScreens()
	{
		// Back leads from the selection panel to the shop panel and then to the main panel, where
		// the back button itself is hidden.
		Assert.True(Shown("MapEnemyPanel"));
		Assert.False(Shown("ShopPanel"));
		Assert.Equal("FOR NOW, YOU CAN SELECT KING HERE.\n EACH KING HAS HIS OWN UNIQUE ABILITY", Label("TutorialEnemyKingText"));
		Assert.True(Shown("TutorialEnemyKingSelectButton0"));
		Run("click BackButton");
		Assert.True(Shown("ShopPanel"));
		Assert.False(Shown("MapEnemyPanel"));
		Assert.False(Shown("SelectedEnemy"));
		Assert.False(Shown("ShadowTutorialMap"));
		Run("click BackButton");
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("ShopPanel"));
		Assert.False(Shown("BackButton"));
	}

	[Fact]
	public void LockedChoicesArePreviewedNotSaved()
	{
		// One press of each button previews the second entry, while the saved choices and the
		// scene's king stay at their defaults.
		Run("click SelectEnemyButton", "click SelectKingButton", "click SelectMapButton");
		Assert.Equal("Enemy_Costume_Wei", Skin("SelectedEnemy"));
		Assert.Equal("King_Cao Cao", Skin("KingSelect"));
		Assert.Equal("MAP2", Find<Image>("MapSelect").sprite.name);
		Assert.Equal("Yellow Scarves", PlayerPrefs.GetString("EnemySkin"));
		Assert.Equal("Han Dynasty", PlayerPrefs.GetString("KingSkin"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.Equal("King_Han Dynasty", Find<SkeletonAnimation>("King").skeleton.Skin);
		// The balance is one coin short of the 500 price. Each of the three unlock attempts ends
		// in the not-enough popup, the balance stays at 499 and no unlock flag is set.
		PlayerPrefs.SetFloat("Coins", 499);
		Run("click ButtonUnlockEnemy", "click UnlockEnemyOrKingYesButton");
		Assert.True(Shown("PopUpNotEnoughEnemyKing"));
		Assert.False(Shown("PopUpUnlockEnemyAndKing"));
		Run("click NotEnoughEnemyKingCancelButton", "click ButtonUnlockKing", "click UnlockEnemyOrKingYesButton",
			"click NotEnoughEnemyKingCancelButton", "click ButtonUnlockMap", "click UnlockMapYesButton");
		Assert.True(Shown("PopUpNotEnoughEnemyKing"));
		Assert.False(Shown("PopUpUnlockMap"));
		Assert.Equal(499, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Wei") + PlayerPrefs.GetInt("Cao Cao") + PlayerPrefs.GetInt("MAP2"));
	}

	[Fact]
	public void ChoicesWrapToTheFirstWhichIsAlwaysUnlocked()
	{
		// Marking the second entries as unlocked makes the first press save them. Wrapping then
		// returns to the first entries after four king presses, four enemy presses and five map
		// presses in total, each landing on an unlocked entry with no unlock button. The tutorial
		// hint moves on after each list wraps and ends on the join-battle prompt.
		PlayerPrefs.SetInt("Cao Cao", 1);
		PlayerPrefs.SetInt("Wei", 1);
		PlayerPrefs.SetInt("MAP2", 1);
		Run("click SelectKingButton", "click SelectEnemyButton", "click SelectMapButton");
		Assert.Equal("King_Cao Cao", Find<SkeletonAnimation>("King").skeleton.Skin);
		Assert.Equal("Wei", PlayerPrefs.GetString("EnemySkin"));
		Assert.Equal(2, PlayerPrefs.GetInt("CountIndexMap"));
		Press("SelectKingButton", 3);
		Assert.Equal("Han Dynasty", PlayerPrefs.GetString("KingSkin"));
		Assert.Equal("King_Han Dynasty", Find<SkeletonAnimation>("King").skeleton.Skin);
		Assert.False(Shown("ButtonUnlockKing"));
		Assert.Equal("FOR NOW, YOU CAN SELECT ENEMY HERE", Label("TutorialEnemyKingText"));
		Press("SelectEnemyButton", 3);
		Assert.Equal("Yellow Scarves", Label("EnemyForceName"));
		Assert.Equal("Yellow Scarves", PlayerPrefs.GetString("EnemySkin"));
		Assert.False(Shown("ButtonUnlockEnemy"));
		Assert.Equal("FOR NOW, YOU CAN SELECT BATTLE HERE", Label("TutorialEnemyKingText"));
		Press("SelectMapButton", 4);
		Assert.Equal("Fan Castle", Label("MapName"));
		Assert.Equal("MAP1", Find<Image>("MapSelect").sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.Equal("NOW JOIN BATTLE TO DEFEND THE KING", Label("TutorialEnemyKingText"));
		Assert.True(Shown("TutorialEnemyKingSelectButton3"));
	}

	[Fact]
	public void ChosenEnemyForceStaysAfterGoingBackToTheShop()
	{
		// With Wu unlocked, two presses save it, and the choice survives going back and
		// continuing. The next press after that shows Shu.
		PlayerPrefs.SetInt("Wu", 1);
		Press("SelectEnemyButton", 2);
		Run("click BackButton", "click ContinueButton");
		Assert.Equal("Wu", Label("EnemyForceName"));
		Assert.Equal("Wu", PlayerPrefs.GetString("EnemySkin"));
		Run("click SelectEnemyButton");
		Assert.Equal("Shu", Label("EnemyForceName"));
	}
}
