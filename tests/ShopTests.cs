using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	static string Worn(string slot)
	{
		return Find<SkeletonAnimation>("Player").skeleton.GetAttachment(slot);
	}

	[Fact]
	public void ShopPreviewsItemsAndWalksTheTutorial()
	{
		Run("click GameManager OpenShop");
		Assert.False(Shown("MainPanel"));
		Assert.Equal("TAP HERE TO VIEW WEAPON SHOP", Label("TutorialShopText"));
		Run("click UIManager SelectButtonWeapons", "click Dagger Level 2 OnClickWeapon");
		Assert.Equal("Dagger_R_2", Worn("Twin_R"));
		Assert.Equal("100", Label("Dagger Level 2 Price"));
		Assert.Equal("Locked", Label("status"));
		Assert.True(Shown("UnlockButton"));
		Assert.Equal("TAP HERE TO VIEW HEAD SHOP", Label("TutorialShopText"));
		Run("click UIManager SelectButtonHead", "click Head2 OnClickHead");
		Assert.Equal("Hat_Gan Ning", Worn("Hat"));
		Assert.True(Shown("ItemUnlockButton"));
		Run("click Head1 OnClickHead", "click UIManager SelectButtonBody", "click Body1 OnClickBody", "click UIManager SelectButtonShoes");
		Assert.Equal("YOU CAN BUY SHOES HERE WHEN ENOUGH GOLD", Label("TutorialShopText"));
		Run("click Shoes1 OnClickShoes");
		Assert.Equal("Cloth Shoes", Label("NameItem"));
		Assert.Equal("Unlocked", Label("status"));
		Assert.False(Shown("ItemUnlockButton"));
		Assert.False(Shown("TutorialShopButton7"));
		Assert.Equal("Hat_Default", Worn("Hat"));
	}

	[Fact]
	public void BuyingAWeaponMakesItCurrent()
	{
		PlayerPrefs.SetFloat("Coins", 100);
		Run("click GameManager OpenShop", "click UIManager SelectButtonWeapons", "click Tonfa Level 1 OnClickWeapon", "click UIManager OnClickUnlockWeapon");
		Assert.Equal("Do you want to unlock Tonfa Level 1 for 80 Gold?", Label("UnlockText"));
		Run("click UIManager ConfirmUnlockWeapon", "wait 0.02");
		Assert.Equal("20", Label("CoinText"));
		Assert.Equal("Tonfa Level 1", PlayerPrefs.GetString("CurrentWeapon"));
		Assert.False(Shown("PopUpUnlock"));
		Assert.False(Shown("UnlockButton"));
		Assert.False(Shown("Tonfa Level 1 Price"));
		Assert.True(Find<Button>("BackButton").interactable);
	}

	[Fact]
	public void WeaponLevelNeedsTheLevelBelow()
	{
		Run("click GameManager OpenShop", "click UIManager SelectButtonWeapons", "click Tonfa Level 2 OnClickWeapon", "click UIManager OnClickUnlockWeapon");
		Assert.True(Shown("PopUpCannotUpgrade"));
		Assert.False(Shown("PopUpUnlock"));
		Assert.False(Find<Button>("BackButton").interactable);
		Run("click UIManager ExitPopUp");
		Assert.False(Shown("PopUpCannotUpgrade"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click Dagger Level 2 OnClickWeapon", "click UIManager OnClickUnlockWeapon");
		Assert.Equal("Do you want to unlock Dagger Level 2 for 100 Gold?", Label("UnlockText"));
		Run("click UIManager ExitPopUpUnlock", "click Tonfa Level 1 OnClickWeapon", "click UIManager OnClickUnlockWeapon");
		Assert.False(Shown("PopUpCannotUpgrade"));
		Assert.Equal("Do you want to unlock Tonfa Level 1 for 80 Gold?", Label("UnlockText"));
	}

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		PlayerPrefs.SetFloat("Coins", 79);
		Run("click GameManager OpenShop", "click UIManager SelectButtonWeapons", "click Tonfa Level 1 OnClickWeapon", "click UIManager OnClickUnlockWeapon", "click UIManager ConfirmUnlockWeapon");
		Assert.True(Shown("PopUpNotEnoughItems"));
		Assert.False(Shown("PopUpUnlock"));
		Run("click UIManager CancelNotEnoughPopup");
		Assert.False(Shown("PopUpNotEnoughItems"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click UIManager SelectButtonBody", "click Body3 OnClickBody", "click UIManager OnClickUnlockItem", "click UIManager ConfirmUnlockItem", "wait 0.02");
		Assert.True(Shown("PopUpNotEnoughItems"));
		Assert.True(Shown("Body3 Price"));
		Assert.Equal(79, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal("Dagger Level 1", PlayerPrefs.GetString("CurrentWeapon"));
		Assert.Equal("Body1", PlayerPrefs.GetString("CurrentBody"));
	}

	[Fact]
	public void BuyingShoesWearsThem()
	{
		PlayerPrefs.SetFloat("Coins", 40);
		Run("click GameManager OpenShop", "click UIManager SelectButtonShoes", "click Shoes2 OnClickShoes", "click UIManager OnClickUnlockItem");
		Assert.Equal("Do you want to unlock Gan Ning Boots for 40 Gold?", Label("ItemUnlockText"));
		Run("click UIManager ConfirmUnlockItem", "wait 0.02");
		Assert.Equal("0", Label("CoinText"));
		Assert.False(Shown("PopUpUnlockItems"));
		Assert.False(Shown("ItemUnlockButton"));
		Assert.False(Shown("Shoes2 Price"));
		Assert.Equal("Shoes2", PlayerPrefs.GetString("CurrentShoes"));
		Assert.Equal("Shoes_R_Gan Ning", Worn("Shoes_R"));
	}

	[Fact]
	public void FullSetOfOneCharacterAddsHundred()
	{
		PlayerPrefs.SetFloat("Coins", 200);
		Run("click GameManager OpenShop", "click UIManager SelectButtonWeapons", "click Dagger Level 1 OnClickWeapon", "click UIManager SelectButtonHead", "click Head1 OnClickHead", "click UIManager SelectButtonBody", "click Body1 OnClickBody", "click UIManager SelectButtonShoes", "click Shoes1 OnClickShoes");
		Assert.Equal("50", Label("DamageText"));
		Assert.Equal("0", Label("BonusDamageText"));
		Run("click UIManager SelectButtonWeapons", "click Tonfa Level 1 OnClickWeapon", "click UIManager OnClickUnlockWeapon", "click UIManager ConfirmUnlockWeapon");
		Assert.Equal("60", Label("DamageText"));
		Run("click UIManager SelectButtonHead", "click Head2 OnClickHead", "click UIManager OnClickUnlockItem", "click UIManager ConfirmUnlockItem",
			"click UIManager SelectButtonBody", "click Body2 OnClickBody", "click UIManager OnClickUnlockItem", "click UIManager ConfirmUnlockItem",
			"click UIManager SelectButtonShoes", "click Shoes2 OnClickShoes", "click UIManager OnClickUnlockItem", "click UIManager ConfirmUnlockItem");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal("100", Label("BonusDamageText"));
		Assert.Equal("160", Label("DamageText"));
	}
}
