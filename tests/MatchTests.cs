/*
 * PlayTest gives match tests shortcuts over the running game. Begin enters a match and marks
 * tutorial steps done in PlayerPrefs, and Place copies a spawner prefab to a point. Tap sends host
 * tap commands at a component's position, while Anim, Label, Far and Enemies read animation names,
 * texts, planar distances and enemy objects. MatchTests plays the in-game tutorial, the save-king
 * pause, a loss at the king and the results panel, checking texts, PlayerPrefs and the time scale
 * after timed waits.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Helpers for tests that play a match.</summary>
public abstract class PlayTest : GameTest
{
	/// <summary>
	/// Both read the static current instance on each call, so they follow the match that is running
	/// after a restart.
	/// </summary>
	protected static GameManager Gm { get { return GameManager.current; } }
	protected static PlayerController Hero { get { return PlayerController.current; } }

	/// <summary>PlayGame past the in-game tutorial, with the save-king tutorial at the given step.</summary>
	protected static void Begin(int saveKing = 2)
	{
		Play();
		// The flags are written after Play has entered the match, and the first tutorial enemy is
		// hidden by hand. A saveKing of 0 leaves the save-king tutorial to come, and tapping its
		// enemy raises the value to 2.
		PlayerPrefs.SetInt("TutorialTapToAttack", 1);
		PlayerPrefs.SetInt("TutorialTapToFinish", 1);
		PlayerPrefs.SetInt("TutorialSaveKingAppear", saveKing);
		Gm.EnemyTutorial1.SetActive(false);
	}

	/// <summary>A copy of the spawners' prefab (0 soldier, 1-4 Boss1-Boss4) at x, y.</summary>
	protected static Enemy Place(int kind, float x, float y)
	{
		GameObject e = UnityEngine.Object.Instantiate(Find<EnemySpawner>("Spawner").EnemyPrefabs[kind]);
		// z is set to 0 whatever the prefab held.
		e.transform.position = new Vector3(x, y, 0);
		return e.GetComponent<Enemy>();
	}

	protected static void Tap(Component c, int times = 1)
	{
		for (int i = 0; i < times; i++)
			Run(FormattableString.Invariant($"tap {c.transform.position.x} {c.transform.position.y}"));
	}

	protected static string Anim(Component c, int track = 0)
	{
		// Null when the track has no current entry. Track 1 carries the king's Alert and the
		// hero's attacks.
		return c.GetComponent<SkeletonAnimation>().state.GetCurrent(track)?.AnimationName;
	}

	protected static string Label(string name)
	{
		return Find<Text>(name).text;
	}

	protected static float Far(Vector3 a, Vector3 b)
	{
		// The distance covers x and y only, so (3, 4, 9) is 5 from the origin.
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	protected static GameObject[] Enemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy");
	}
}

public class MatchTests : PlayTest
{
	[Fact]
	public void TutorialLeadsToTheFirstWave()
	{
		Play();
		Assert.Equal("TAP TO BEAT ENEMY", Label("StartGameText"));
		Assert.True(Gm.EnemyTutorial1.activeSelf);
		// The first tutorial enemy stands at (3, -1.5), so this raw tap hits it, and 1.1 seconds
		// later the ten-tap step shows.
		Run("tap 3 -1.5", "wait 1.1");
		Assert.Equal("TAP 10 TIMES TO FINISH COMBO", Label("StartGameText"));
		Assert.False(Gm.EnemyTutorial1.activeSelf);
		Assert.True(Gm.EnemyTutorial2.activeSelf);
		Tap(Gm.EnemyTutorial2.transform, 10);
		Assert.Equal("VERY GOOD! NOW YOU CAN JOIN THE BATTLE!", Label("StartGameText"));
		Run("wait 1.2");
		Assert.Equal("ARE YOU READY ?", Label("StartGameText"));
		Run("wait 2");
		Assert.False(Gm.EnemyTutorial2.activeSelf);
		Assert.False(Gm.TutorialTapPopUpInGame.activeSelf);
		Run("wait 1");
		// Three soldiers appear within 0.5 of a spawner, and each comes more than 0.5 closer to
		// the origin during the next half second.
		GameObject[] wave = Enemies();
		Vector3[] spawners = GameObject.FindGameObjectsWithTag("Spawner").Select(s => s.transform.position).ToArray();
		Assert.Equal(3, wave.Length);
		Assert.All(wave, e => Assert.Equal("Soldier(Clone)", e.name));
		Assert.All(wave, e => Assert.Contains(spawners, s => Far(s, e.transform.position) < 0.5f));
		float[] before = wave.Select(e => Far(e.transform.position, default(Vector3))).ToArray();
		Run("wait 0.5");
		Assert.All(wave.Select((e, i) => Far(e.transform.position, default(Vector3)) < before[i] - 0.5f), Assert.True);
	}

	[Fact]
	public void SaveKingStopsTimeUntilTheEnemyIsTapped()
	{
		Begin(0);
		// An enemy at (1.6, -1) is the one that attacks the king.
		Enemy e = Place(0, 1.6f, -1);
		Run("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("SAVE KING WHEN HE NEED HELP!\n TAP ENEMY WHOM HAVE ARROW", Label("StartGameText"));
		Assert.True(e.transform.Find("Arrow").gameObject.activeSelf);
		// With time stopped, three seconds of waiting do not let the enemy end the match.
		Run("wait 3");
		Assert.False(Gm.isGameOver);
		Tap(e);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Gm.TutorialTapPopUpInGame.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("TutorialSaveKingAppear"));
		// The tap that closes the tutorial does no damage; the two taps after it kill the soldier.
		Assert.Equal(100, e.Hp);
		Tap(e, 2);
		Run("wait 2");
		Assert.False(Gm.isGameOver);
		Assert.Equal(1, PlayerPrefs.GetFloat("KilledThisMatch"));
	}

	[Fact]
	public void EnemyAtTheKingEndsTheMatch()
	{
		Begin();
		Gm.RandomFirstSpawn();
		Enemy attacker = Place(0, 1.6f, -1), other = Place(0, -8, 4);
		Run("wait 0.1");
		Assert.Equal("Before_Attack", Anim(attacker));
		Assert.Equal("Alert", Anim(Gm.king, 1));
		Run("wait 1");
		Assert.True(Gm.isGameOver);
		Assert.Equal("Attack_Single_1_1", Anim(attacker));
		Assert.Equal("Victory_1", Anim(other));
		Assert.Equal("Loser_Twin", Anim(Hero));
		Run("wait 1.1");
		Assert.Equal("Die", Anim(Gm.king));
		Assert.False(Gm.GameOverPanel.activeSelf);
		// The results panel appears 5.7 seconds after the enemies were placed. By then the enemies
		// are cleared, and none spawn in the following 6 seconds.
		Run("wait 3.5");
		Assert.True(Gm.GameOverPanel.activeSelf);
		Assert.Empty(Enemies());
		Run("wait 6");
		Assert.Empty(Enemies());
	}

	[Fact]
	public void ResultsPanelPlaysAgainOrLeaves()
	{
		Play();
		Gm.GameOver();
		Run("click PlayAgainButton");
		Assert.False(Gm.GameOverPanel.activeSelf);
		Assert.Equal("TAP TO BEAT ENEMY", Label("StartGameText"));
		// PlayedTime counts matches started: 1 from Play, 2 after PlayAgainButton and 3 after F1.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayedTime"));
		Gm.GameOver();
		Run("key F1");
		Assert.False(Gm.GameOverPanel.activeSelf);
		Assert.True(Gm.EnemyTutorial1.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayedTime"));
		Gm.GameOver();
		Run("key Escape");
		Assert.False(Gm.GameOverPanel.activeSelf);
		Assert.False(Gm.MenuOnScene.activeSelf);
		Assert.True(Gm.MainMenu.activeSelf);
		Assert.True(Gm.MainPanel.activeSelf);
	}

	[Fact]
	public void TutorialRules()
	{
		Play();
		GameObject first = Gm.EnemyTutorial1;
		Run("tap 3 -1.5");
		Assert.False(first.transform.Find("Finger").gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialTapToAttack"));
		// Of these taps, only the two after the 1.1 second wait count, giving 2/10.
		Run("tap 3 -1.5", "wait 1.1", "tap 3 -1.5", "tap 3 -1.5");
		Assert.Equal("2/10 HITS", Label("CountHitTutorial"));
		Run("wait 3");
		Tap(Gm.EnemyTutorial2.transform, 8);
		Assert.Equal("10/10 HITS", Label("CountHitTutorial"));
		// Tutorial taps neither move nor hurt the enemy, add no score and leave the finish flag
		// unsaved.
		Assert.Equal(new Vector3(3, -1.5f, 0), Gm.EnemyTutorial2.transform.position);
		Assert.Equal(100, Gm.EnemyTutorial2.GetComponent<Enemy>().Hp);
		Assert.Equal(0, Hero.Score);
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialTapToFinish"));
		// An eleventh tap leaves the count at 10/10. TutorialTapToFinish is saved only after the
		// 3.2 second wait.
		Run("tap 3 -1.5");
		Assert.Equal("10/10 HITS", Label("CountHitTutorial"));
		Run("wait 3.2");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialTapToFinish"));
	}
}
