/*
 * Tests the equipment shop: browsing weapon, head, body and shoe items, buying them with coins,
 * and the damage shown for the equipped set. Selecting an item previews it on the Player skeleton
 * and shows its price and lock status. Buying spends coins, removes the price and the unlock
 * button, and saves the item as current. The cannot-upgrade popup disables the back button, and
 * back is usable again once each popup closes.
 */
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

	/// <summary>
	/// Reads the attachment name in the named slot of the Player skeleton, which shows what is worn
	/// or previewed.
	/// </summary>
	static string Worn(string slot)
	{
		return Find<SkeletonAnimation>("Player").skeleton.GetAttachment(slot);
	}

	[Fact]
	public void ShopPreviewsItemsAndWalksTheTutorial()
	{
		// Each tab visit moves the tutorial hint on. Previewing a locked dagger or hat changes
		// what is worn, and selecting Head1 again brings back the default hat. The starting Shoes1
		// shows as unlocked.
		Run("click PlayButton");
		Assert.False(Shown("MainPanel"));
		Assert.Equal("TAP HERE TO VIEW WEAPON SHOP", Label("TutorialShopText"));
		Run("click WeaponButton", "click Dagger Level 2");
		Assert.Equal("Dagger_R_2", Worn("Twin_R"));
		Assert.Equal("100", Label("Dagger Level 2 Price"));
		Assert.Equal("Locked", Label("status"));
		Assert.True(Shown("UnlockButton"));
		Assert.Equal("TAP HERE TO VIEW HEAD SHOP", Label("TutorialShopText"));
		Run("click HeadButton", "click Head2");
		Assert.Equal("Hat_Gan Ning", Worn("Hat"));
		Assert.True(Shown("ItemUnlockButton"));
		Run("click Head1", "click BodyButton", "click Body1", "click ShoesButton");
		Assert.Equal("YOU CAN BUY SHOES HERE WHEN ENOUGH GOLD", Label("TutorialShopText"));
		Run("click Shoes1");
		Assert.Equal("Cloth Shoes", Label("NameItem"));
		Assert.Equal("Unlocked", Label("status"));
		Assert.False(Shown("ItemUnlockButton"));
		Assert.False(Shown("TutorialShopButton7"));
		Assert.Equal("Hat_Default", Worn("Hat"));
	}

	[Fact]
	public void BuyingAWeaponMakesItCurrent()
	{
		// Tonfa Level 1 costs 80, so 100 coins leave 20, and the bought weapon becomes
		// CurrentWeapon.
		PlayerPrefs.SetFloat("Coins", 100);
		Run("click PlayButton", "click WeaponButton", "click Tonfa Level 1", "click UnlockButton");
		Assert.Equal("Do you want to unlock Tonfa Level 1 for 80 Gold?", Label("UnlockText"));
		Run("click ConfirmUnlockWeaponButton", "wait 0.02");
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
		// Tonfa Level 2 is refused while Level 1 is not owned, which shows as the cannot-upgrade
		// popup in place of the price prompt. Dagger Level 2 is offered because the starting
		// weapon is Dagger Level 1.
		Run("click PlayButton", "click WeaponButton", "click Tonfa Level 2", "click UnlockButton");
		Assert.True(Shown("PopUpCannotUpgrade"));
		Assert.False(Shown("PopUpUnlock"));
		Assert.False(Find<Button>("BackButton").interactable);
		Refused("click BackButton");
		Assert.True(Shown("ShopPanel"));
		Run("click ExitCannotUpgradeButton");
		Assert.False(Shown("PopUpCannotUpgrade"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click Dagger Level 2", "click UnlockButton");
		Assert.Equal("Do you want to unlock Dagger Level 2 for 100 Gold?", Label("UnlockText"));
		Run("click ExitPopUpUnlockButton", "click Tonfa Level 1", "click UnlockButton");
		Assert.False(Shown("PopUpCannotUpgrade"));
		Assert.Equal("Do you want to unlock Tonfa Level 1 for 80 Gold?", Label("UnlockText"));
	}

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		// 79 coins is one short of the 80 the tonfa costs, and the body item fails too. The coins,
		// the saved weapon and the saved body all stay at their starting values.
		PlayerPrefs.SetFloat("Coins", 79);
		Run("click PlayButton", "click WeaponButton", "click Tonfa Level 1", "click UnlockButton", "click ConfirmUnlockWeaponButton");
		Assert.True(Shown("PopUpNotEnoughItems"));
		Assert.False(Shown("PopUpUnlock"));
		Run("click NotEnoughItemsCancelButton");
		Assert.False(Shown("PopUpNotEnoughItems"));
		Assert.True(Find<Button>("BackButton").interactable);
		Run("click BodyButton", "click Body3", "click ItemUnlockButton", "click ConfirmUnlockItemButton", "wait 0.02");
		Assert.True(Shown("PopUpNotEnoughItems"));
		Assert.True(Shown("Body3 Price"));
		Assert.Equal(79, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal("Dagger Level 1", PlayerPrefs.GetString("CurrentWeapon"));
		Assert.Equal("Body1", PlayerPrefs.GetString("CurrentBody"));
	}

	[Fact]
	public void BuyingShoesWearsThem()
	{
		// Shoes2 costs exactly the 40 coins held, leaving 0, and it is worn in the right shoe
		// slot.
		PlayerPrefs.SetFloat("Coins", 40);
		Run("click PlayButton", "click ShoesButton", "click Shoes2", "click ItemUnlockButton");
		Assert.Equal("Do you want to unlock Gan Ning Boots for 40 Gold?", Label("ItemUnlockText"));
		Run("click ConfirmUnlockItemButton", "wait 0.02");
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
		// Base damage of 50 rises to 60 with the tonfa. Buying the matching head, body and shoes
		// spends the other 120 coins and adds a set bonus of 100, for 160.
		PlayerPrefs.SetFloat("Coins", 200);
		Run("click PlayButton", "click WeaponButton", "click Dagger Level 1", "click HeadButton", "click Head1", "click BodyButton", "click Body1", "click ShoesButton", "click Shoes1");
		Assert.Equal("50", Label("DamageText"));
		Assert.Equal("0", Label("BonusDamageText"));
		Run("click WeaponButton", "click Tonfa Level 1", "click UnlockButton", "click ConfirmUnlockWeaponButton");
		Assert.Equal("60", Label("DamageText"));
		Run("click HeadButton", "click Head2", "click ItemUnlockButton", "click ConfirmUnlockItemButton",
			"click BodyButton", "click Body2", "click ItemUnlockButton", "click ConfirmUnlockItemButton",
			"click ShoesButton", "click Shoes2", "click ItemUnlockButton", "click ConfirmUnlockItemButton");
		Assert.Equal("0", Label("CoinText"));
		Assert.Equal("100", Label("BonusDamageText"));
		Assert.Equal("160", Label("DamageText"));
	}
}
