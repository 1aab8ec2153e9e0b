/*
 * Checks the saved defaults and menu state on a first start: the starting weapon, shoes, king,
 * enemy force and map, zero coins, and sound switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartSavesTheStartingLoadout()
	{
		Assert.Equal("Dagger Level 1", PlayerPrefs.GetString("CurrentWeapon"));
		Assert.Equal(1, PlayerPrefs.GetInt("Shoes1Unlock"));
		Assert.Equal("Han Dynasty", PlayerPrefs.GetString("KingSkin"));
		Assert.Equal("Yellow Scarves", PlayerPrefs.GetString("EnemySkin"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountIndexMap"));
		Assert.Equal("0", Find<Text>("CoinText").text);
		Assert.True(GameObject.Find("SoundOn") != null);
	}
}
