/*
 * Drives fights through the host's tap, click, wait and key commands and checks enemy hit points,
 * score, PlayerPrefs counters, Spine animation names, sounds and effect objects. Each test starts
 * with Begin, which enters a match with the tutorials marked done. Place then copies an enemy
 * prefab to a point, and Tap sends a tap at that enemy's position. Fury is readied by setting
 * Hero.currentMana to maxMana before a tap, and FuryReady reads whether the fury button can be
 * pressed.
 */
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : PlayTest
{
	static bool FuryReady { get { return Hero.furyButton.GetComponent<Button>().interactable; } }

	[Fact]
	public void TapHitsAnEnemy()
	{
		Begin();
		Enemy e = Place(0, 5, 2);
		Tap(e);
		Assert.Equal(50, e.Hp);
		Assert.Equal(50, Hero.Score);
		// The hero ends 3 units left of its target at the target's height, so a tap on the soldier
		// at (5, 2) leaves it at (2, 2); the third argument is the decimal precision.
		Assert.Equal(e.transform.position.x - 3, Hero.transform.position.x, 3);
		Assert.Equal(e.transform.position.y, Hero.transform.position.y, 3);
		Assert.Equal("Attack_Twin_1_1", Anim(Hero, 1));
		Assert.StartsWith("Hit_", Anim(e));
		Assert.True(GameObject.Find("SoundManager").transform.Find("TwinKnifeAtt1").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1 / 300f, Hero.ManaBar.GetComponent<EnergyBar>().ValueF);
		Assert.NotNull(GameObject.Find("CFX_Explosion0(Clone)"));
		Assert.NotNull(GameObject.Find("CFX_Hit(Clone)"));
		Run("wait 2.1");
		Assert.Null(GameObject.Find("CFX_Explosion0(Clone)"));
		Assert.Null(GameObject.Find("CFX_Hit(Clone)"));
		Assert.Equal("Walk", Anim(e));
	}

	[Fact]
	public void FuryLetsTheKingStrike()
	{
		Begin();
		Enemy e = Place(0, 5, 2);
		// With full mana and the save-king step at 2, this tap readies fury and raises the fury
		// tutorial, which holds time at 0 until the button is pressed.
		Hero.currentMana = Hero.maxMana;
		Tap(e);
		Assert.True(FuryReady);
		Assert.True(Hero.FuryShiny.activeSelf);
		Assert.True(Hero.TutorialFury.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("click furyButton");
		Assert.False(Hero.TutorialFury.activeSelf);
		Assert.False(FuryReady);
		Assert.Equal("Fury", Anim(Gm.king));
		Assert.Equal(1.2f, Time.timeScale);
		Tap(e);
		Assert.Equal("Attack2", Anim(Gm.king));
		Assert.Equal("Dead_2", Anim(e));
		// Fury ends between 24.9 and 25.1 seconds of waiting. It is still on after the first wait
		// and off after 0.2 more, when the time scale drops back from 1.2 to 1.
		Run("wait 24.9");
		Assert.True(Hero.isFury);
		Run("wait 0.2");
		Assert.False(Hero.isFury);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Idle", Anim(Gm.king));
		// A match lost during fury: its fury timer does not cut the next match's fury short.
		Hero.currentMana = Hero.maxMana;
		Tap(Place(0, 5, 2));
		Run("click furyButton");
		// A soldier at (1.6, -1) reaches the king and ends this match while its fury is still
		// running. Escape then leaves, and Begin starts a fresh match.
		Place(0, 1.6f, -1);
		Run("wait 6", "key Escape");
		Begin();
		Hero.currentMana = Hero.maxMana;
		e = Place(0, 5, 2);
		Tap(e);
		Run("click furyButton");
		Tap(e);
		// The new fury is 24.9 seconds old here and must still be on, so the lost match's timer
		// has not ended it.
		Run("wait 24.9");
		Assert.True(Hero.isFury);
		Assert.Equal(1.2f, Time.timeScale);
	}

	[Fact]
	public void AnimationEventsReachTheirHandlers()
	{
		Begin();
		Enemy e = Place(0, 5, 2);
		Run("wait 0.1");
		// The events are raised directly on each SkeletonAnimation, so each handler is checked by
		// the animation, sound or ghosting state it sets.
		SkeletonAnimation enemy = e.GetComponent<SkeletonAnimation>(), hero = Hero.GetComponent<SkeletonAnimation>();
		enemy.RaiseEvent("Sit");
		Assert.Equal("Before Death", Anim(e));
		enemy.RaiseEvent("Die");
		Assert.Equal("Dead_1", Anim(e));
		enemy.RaiseEvent("Attack");
		Assert.True(GameObject.Find("SoundManager").transform.Find("EnemyAttack").GetComponent<AudioSource>().isPlaying);
		hero.RaiseEvent("GhostEnable");
		Assert.True(Hero.GetComponent<SkeletonGhost>().ghostingEnabled);
		hero.RaiseEvent("GhostDisable");
		Assert.False(Hero.GetComponent<SkeletonGhost>().ghostingEnabled);
	}

	[Fact]
	public void KillsScoreAndFinishCombo()
	{
		Begin();
		// The arrays are indexed by kind. For example, Boss2 (kind 2) dies on the tenth tap,
		// scores 3250 and sets boss2Killed to 1.
		string[] keys = { "SoldierKilled", "boss1Killed", "boss2Killed", "boss3Killed", "boss4Killed" };
		int[] hits = { 2, 6, 10, 16, 24 };
		float[] score = { 250, 1350, 3250, 7600, 16200 };
		for (int kind = 0; kind < 5; kind++)
		{
			Hero.Score = 0;
			Enemy e = Place(kind, -8, 4);
			// One tap fewer than needed leaves the enemy alive and its kill unrecorded, and the
			// next tap kills it.
			Tap(e, hits[kind] - 1);
			Assert.True(e.Hp > 0);
			Assert.Equal(0, PlayerPrefs.GetFloat(keys[kind]));
			Tap(e);
			Assert.Equal(score[kind], Hero.Score);
			Assert.Equal(1, PlayerPrefs.GetFloat(keys[kind]));
			Assert.Equal(kind + 1, PlayerPrefs.GetFloat("KilledThisMatch"));
			// FinishCombo is 0 after the soldier, 1 after Boss1 and 2 from Boss2 on.
			Assert.Equal(kind >= 2 ? 2 : kind, PlayerPrefs.GetFloat("FinishCombo"));
			if (kind == 2)
				Assert.Equal("Dead_2", Anim(e));
			// A tap on the body does not record the kill a second time.
			Tap(e);
			Assert.Equal(1, PlayerPrefs.GetFloat(keys[kind]));
			if (kind == 0)
			{
				// The body takes taps up to the tenth, a finish combo; an eleventh changes nothing.
				Tap(e, 7);
				Assert.Equal(1, PlayerPrefs.GetFloat("FinishCombo"));
				float finished = Hero.Score;
				Tap(e);
				Assert.Equal(finished, Hero.Score);
				Assert.Equal(1, PlayerPrefs.GetFloat("FinishCombo"));
			}
			// Killed while a hit plays: the hit never completes, so it does not get up again.
			Vector3 fallen = e.transform.position;
			Run("wait 1");
			Assert.Equal(fallen, e.transform.position);
			Assert.NotEqual("Walk", Anim(e));
			Run("wait 1.1");
			// Two seconds after the kill the body is gone, so Unity's null comparison on e holds.
			Assert.True(e == null);
		}
	}

	[Fact]
	public void FuryHitsAndMana()
	{
		Begin();
		Enemy boss = Place(4, -8, 4);
		// One mana short plus one hit fills the bar, but fury is only ready after the next tap, so
		// pressing the button before then is refused.
		Hero.currentMana = Hero.maxMana - 1;
		Tap(boss);
		Assert.Equal(1, Hero.ManaBar.GetComponent<EnergyBar>().ValueF);
		Assert.False(FuryReady);
		Refused("click furyButton");
		Assert.False(Hero.isFury);
		Tap(boss);
		Assert.True(FuryReady);
		Assert.True(Gm.king.transform.Find("Shield").gameObject.activeSelf);
		Run("click furyButton");
		Assert.Equal(0, Hero.currentMana);
		Hero.Score = 0;
		Tap(boss);
		// In fury a single tap kills Boss4, which takes 24 taps outside fury.
		Assert.Equal(150 + 1000, Hero.Score);
		Assert.Equal(1, PlayerPrefs.GetFloat("boss4Killed"));
		Run("wait 1.2");
		Assert.True(boss == null);
	}

	[Fact]
	public void IgnoredTaps()
	{
		// Save-king step 0 with an enemy at (1.6, -1) stops time. Taps on any other enemy are then
		// ignored, as are taps while the fury tutorial is up and taps after the game is over.
		Begin(0);
		Enemy saved = Place(0, 1.6f, -1), other = Place(0, -8, 4);
		Run("wait 0.1");
		Tap(other);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(100, other.Hp);
		Tap(saved);
		Hero.currentMana = Hero.maxMana;
		Tap(other);
		Assert.Equal(50, other.Hp);
		Assert.True(Hero.TutorialFury.activeSelf);
		Tap(other);
		Assert.Equal(50, other.Hp);
		Run("click furyButton", "wait 1");
		Assert.True(Gm.isGameOver);
		Tap(other);
		Assert.Equal(50, other.Hp);
	}
}
