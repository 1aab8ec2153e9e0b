/*
 * Checks the game-over results screen: the score, kill and coin labels, the best score, lifetime
 * totals, coin rewards and the rate popup. Most tests go through Over, which starts or restarts a
 * match, writes that match's counters into PlayerPrefs, sets the hero's score and calls GameOver.
 * This way the results come from chosen numbers rather than from play. The timed waits matter
 * because some results, such as the rank and the last appear effect, show up only after a delay.
 */
using UnityEngine;
using Xunit;

public class ResultsTests : PlayTest
{
	/// <summary>A new match ended with these counts.</summary>
	static void Over(float score, float kills = 0, float combos = 0, float taps = 0, float seconds = 0)
	{
		if (Gm.GameOverPanel.activeSelf)
			Run("click PlayAgainButton");
		else
			Play();
		PlayerPrefs.SetFloat("KilledThisMatch", kills);
		PlayerPrefs.SetFloat("FinishCombo", combos);
		PlayerPrefs.SetFloat("TotalTap", taps);
		PlayerPrefs.SetFloat("TotalTimePlay", seconds);
		Hero.Score = score;
		Gm.GameOver();
	}

	[Fact]
	public void GameOverShowsTheMatchResults()
	{
		Begin();
		Gm.RandomFirstSpawn();
		Tap(Place(0, -8, 4), 2);
		Place(0, 1.6f, -1);
		// At 5.7 seconds the first appear effect is still off. After 3.2 more seconds the rank and
		// effect 4 are on, with one soldier kill scoring 250.
		Run("wait 5.7");
		Assert.True(Gm.GameOverPanel.activeSelf);
		Assert.Equal("1", Label("KilledNumber"));
		Assert.Equal("1", Label("SoldierKilled"));
		Assert.Equal("0", Label("Gen1Killed"));
		Assert.Equal("250", Label("ScoreGameover"));
		Assert.Equal("SCORE: 250", Label("TotalScore"));
		Assert.Equal("BEST SCORE: 250", Label("BestScore"));
		Assert.Equal("0", Label("TotalCoinReceived"));
		Assert.False(Gm.AppearEffect[0].activeSelf);
		Run("wait 3.2");
		Assert.Equal("RANK: 1", Label("RankWorld"));
		Assert.True(Gm.AppearEffect[4].activeSelf);
		Assert.True(Gm.NewBestScore.activeSelf);
		Assert.Equal(250, PlayerPrefs.GetFloat("BestScore"));
		Assert.Equal(1, PlayerPrefs.GetFloat("TotalKill"));
		Assert.Equal(1, PlayerPrefs.GetFloat("AllSoldierKilled"));
		Assert.Equal(1, PlayerPrefs.GetFloat("AllBattle"));
	}

	[Fact]
	public void DoubleCoinsCreditTheRewardAgain()
	{
		// After a zero-score match the double-coins button is refused even at 3.5 seconds. After a
		// 30000 score it is refused at 2.5 seconds and accepted at 3.5. Label and balance both
		// reading 6 afterwards is the doubled reward, and a second press is refused.
		Over(0);
		Run("wait 3.5");
		Refused("click GameOverButton");
		Over(30000);
		Run("wait 2.5");
		Refused("click GameOverButton");
		Run("wait 1", "click GameOverButton");
		Assert.Equal("6", Label("TotalCoinReceived"));
		Assert.Equal("6", Label("CoinText"));
		Refused("click GameOverButton");
	}

	[Fact]
	public void RateButtons()
	{
		// PlayedTime 9 makes this the tenth match, so the popup appears. Reminding later leaves
		// Rate at 0, while the rate button in the shop opens the store address and sets Rate to 1.
		PlayerPrefs.SetInt("PlayedTime", 9);
		Over(0);
		Assert.True(Gm.RateGamePopUp.activeSelf);
		Run("click RemindMeLaterButton");
		Assert.False(Gm.RateGamePopUp.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
		Assert.Contains("Open URL: https://play.google.com/", Run("click MainMenuButton", "click PlayButton", "click RateOnShopButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
	}

	[Fact]
	public void LeaderboardShowsTheBestScore()
	{
		Over(500);
		Over(300);
		Assert.Contains("1. this player 500", Run("click LeaderboardButton"));
	}

	[Fact]
	public void CoinBands()
	{
		// Each row holds one match's inputs, followed by the expected coins for score, finish
		// combos and tap speed. For example, the two 40000 rows differ in kills (10 against 20)
		// and taps (45 against 50), and pay 0 against 7 for tap speed.
		float[][] rows =
		{
			// score, kills, finish combos, taps, seconds: coins for score, combos, tap speed
			new float[] { 25000, 10, 6, 50, 10, 2, 2, 1 },
			new float[] { 30000, 100, 3, 55, 10, 3, 2, 3 },
			new float[] { 30000, 10, 3, 45, 10, 3, 0, 0 },
			new float[] { 10000, 10, 6, 60, 10, 1, 1, 0 },
			new float[] { 40000, 10, 1, 45, 10, 9, 0, 0 },
			new float[] { 40000, 20, 1, 50, 10, 9, 0, 7 },
			new float[] { 60000, 100, 7, 60, 10, 10, 9, 9 },
			new float[] { 120000, 10, 2, 55, 10, 11, 11, 10 },
		};
		float all = 0;
		foreach (float[] r in rows)
		{
			Over(r[0], r[1], r[2], r[3], r[4]);
			// The row's values prefix both sides of each assertion, so a failure names the row it
			// came from.
			string row = string.Join(",", r) + ": ";
			Assert.Equal(row + r[5], row + Label("ScoreThisMatchCoins"));
			Assert.Equal(row + r[6], row + Label("FinishComboCoins"));
			Assert.Equal(row + r[7], row + Label("TapspeedCoins"));
			Assert.Equal(row + (r[5] + r[6] + r[7]), row + Label("TotalCoinReceived"));
			all += r[5] + r[6] + r[7];
		}
		// The eight rows pay 5+8+3+2+9+16+28+32 = 103 coins, and the balance must match that sum.
		Assert.Equal(all.ToString(), Label("CoinText"));
	}

	[Fact]
	public void BestScoreAndLifetimeTotals()
	{
		// The three matches give lifetime totals of 3+2+0 = 5 kills, 1+1 = 2 finish combos,
		// 20+15+0 = 35 seconds and 3 battles. The 4000 match neither replaces the 5000 best nor
		// shows the new-best marker.
		Over(5000, 3, 1, 20, 20);
		Run("wait 3.1");
		Assert.Equal("BEST SCORE: 5000", Label("BestScore"));
		Assert.True(Gm.NewBestScore.activeSelf);
		Over(4000, 2, 1, 20, 15);
		Run("wait 3.1");
		Assert.Equal("BEST SCORE: 5000", Label("BestScore"));
		Assert.Equal("SCORE: 4000", Label("TotalScore"));
		Assert.False(Gm.NewBestScore.activeSelf);
		Over(0);
		Run("wait 3.1");
		Assert.Equal(5, PlayerPrefs.GetFloat("TotalKill"));
		Assert.Equal(2, PlayerPrefs.GetFloat("AllFinishCombo"));
		Assert.Equal(35, PlayerPrefs.GetFloat("AllTimePlay"));
		Assert.Equal(3, PlayerPrefs.GetFloat("AllBattle"));
	}

	[Fact]
	public void RatePopupOnTheTenthMatchWhileUnrated()
	{
		// Starting the count at 8, the ninth match shows no popup and the tenth does. Once the
		// player has rated, the next match leaves PlayedTime at 0 and ten more count it up to 10
		// without a popup.
		PlayerPrefs.SetInt("PlayedTime", 8);
		Over(0);
		Assert.False(Gm.RateGamePopUp.activeSelf);
		Over(0);
		Assert.True(Gm.RateGamePopUp.activeSelf);
		Run("click RateNowButton");
		Assert.False(Gm.RateGamePopUp.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
		Over(0);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayedTime"));
		for (int i = 0; i < 10; i++)
			Over(0);
		Assert.Equal(10, PlayerPrefs.GetInt("PlayedTime"));
		Assert.False(Gm.RateGamePopUp.activeSelf);
	}
}
