/*
 * Runs the match loop for a tapping fight game: it sets up each match, spawns enemy waves, turns
 * match statistics into coin rewards at game over, and switches the menu, shop and enemy-select
 * panels. Per-match counters live in PlayerPrefs. SetUpStartGame zeroes them, gameplay code
 * elsewhere raises them, and CalculateCoins reads them before SaveGame adds them to lifetime
 * totals. Update spawns timed waves while Spawn is set and adds to TotalTime while updateTimer is
 * set. The other classes reach this instance through the static current field, which Awake sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JellyMadGames;
using UnityEngine.UI;
using SA.Common.Pattern;
using DigitalRubyShared;

public class GameManager : MonoBehaviour {
	public GameObject TestGpS;
	public GameObject Test2;
	public GameObject CharPosOnSelect;
	public GameObject CharPosOnSelectEnemy;
	public GameObject Player;
	public GameObject KingSpine;
	public GameObject EnemyTutorial1;
	public GameObject EnemyTutorial2;
	public PlayerController MainCharacter;
	public KingController king;
	public GameObject[] Spawner;
	public GameObject MainMenu;
	public GameObject MenuOnScene;
	public GameObject GameOverPanel;
	public GameObject TopPanel;
	public GameObject MainPanel;
	public GameObject ShopPanel;
	public GameObject MapEnemyPanel;
	public GameObject InformationPanel;
	/// <summary>
	/// Static handle to the live instance, assigned in Awake so that other components can use it
	/// from their own Start methods onward.
	/// </summary>
	public static GameManager current;
	public bool isGameOver;
	public Text playerName;
	public GameObject nameInputField;
	public GameObject BackButton;
	public bool Spawn;
	/// <summary>
	/// Time.time of the last wave, or of match setup; Update compares it with timeSpawn.
	/// </summary>
	float lastSpawnTime;
	public float timeSpawn = 1;
	public GameObject SelectedEnemy;
	public bool isBossMode;
	public GameObject UnlockButton;
	public GameObject ItemUnlockButton;
	public Text StartGameText;
	[HideInInspector]
	public bool updateTimer;
	public float TotalTime;
	public int KingNumber = 4;
	int WorldRank;
	/// <summary>
	/// Holds the spawners picked for the latest wave; each call to SpawnEnemy or RandomFirstSpawn
	/// replaces it.
	/// </summary>
	public GameObject[] choose;
	public GameObject CountHitTutorial;
	public GameObject TutorialTapPopUpInGame;
	public Text TotalCoinReceived;
	public Text ScoreGameover;
	public Text SoldierKilled;
	public Text Gen1Killed;
	public Text Gen2Killed;
	public Text Gen3Killed;
	public Text Gen4Killed;
	public Text KilledNumber;
	public Text FinishComboNumber;
	public Text FinishComboCoins;
	public Text TapSpeedNumber;
	public Text TapspeedCoins;
	public Text ScoreThisMatchCoins;
	public Text TotalScore;
	public Text BestScore;
	public Text RankWorld;
	public GameObject NewBestScore;
	public GameObject RateGamePopUp;
	int TimeplayCounter;
	float coinsForScore;
	float coinsForSpeed;
	float coinsForCombo;
	bool isBestScore;
	/// <summary>
	/// Coins granted by the latest CalculateCoins call; DoubleCoinGameOver grants this amount a
	/// second time.
	/// </summary>
	public float coinToDouble;
	private string LeaderboardID = "leaderboard_the_strongest_stickmen";
	public GameObject[] AppearEffect;
	public GameObject ButtonWeapon;
	public GameObject ButtonHead;
	public GameObject ButtonBody;
	public GameObject ButtonShoes;
	void Awake (){
		current = this;
		FirebaseAnalytics.Init ();
	}
	void Start () {
		
		// Replaces any array assigned in the Inspector with every object tagged "Spawner", and
		// each of them must carry an EnemySpawner component.
		Spawner = GameObject.FindGameObjectsWithTag ("Spawner");
		lastSpawnTime = Time.time;
	}
	/// <summary>
	/// Spawns a new wave every timeSpawn seconds while Spawn is set; lastSpawnTime is reset at match
	/// setup so the first wave waits a full interval.
	/// </summary>
	void Update () {
		if (Spawn) {
			if (Time.time > (lastSpawnTime + timeSpawn)) {
				SpawnEnemy ();
				lastSpawnTime = Time.time;

			}
		}
		if (updateTimer) {
			TotalTime += Time.deltaTime;
		}
		// PlayAgain and BackToMainMenu both hide GameOverPanel, so a key held over several frames
		// fires only once.
		if (GameOverPanel.activeSelf) {
			if (Input.GetKey (KeyCode.Escape)) {
				BackToMainMenu ();
			}
			if (Input.GetKey (KeyCode.F1) || Input.GetKey (KeyCode.Menu)) {
				PlayAgain ();
			}
		}
	}
	/// <summary>
	/// When delay is false the prompt stays on screen until some later call to delayHideText clears
	/// it.
	/// </summary>
	public void SetStartGame(string text,float timeHide, bool delay){
		TutorialTapPopUpInGame.SetActive (true);
		StartGameText.text = text;
		if (delay) {
			StartCoroutine (delayHideText(timeHide));
		
		}
	
	}

	/// <summary>
	/// Besides clearing the prompt, this also hides the hit counter that counHitTuto shows.
	/// </summary>
	IEnumerator delayHideText(float timeToHide){
		yield return new WaitForSeconds (timeToHide);
		StartGameText.text = string.Empty;
		CountHitTutorial.SetActive (false);
		TutorialTapPopUpInGame.SetActive (false);
	}
	public void counHitTuto(int count){
		CountHitTutorial.SetActive (true);
		// For example, a count of 3 displays "3/10 HITS".
		CountHitTutorial.GetComponent<Text>().text = count.ToString () + "/10" + " HITS";
	
	
	}
	public void SpawnEnemy(){
		// Each wave arms the spawners that RandomTools.PickRandom returns, using a spawn time of
		// 5, while spawners that are not chosen keep their current state.
		choose = RandomTools.PickRandom (Spawner, 3).ToArray ();
		for (int i = 0; i < choose.Length; i++) {
			choose [i].GetComponent<EnemySpawner> ().TimeSpawn = 5;
			choose [i].GetComponent<EnemySpawner> ().OnActive = true;
		}
	}
	/// <summary>
	/// Starts the match clock from zero, arms the first spawners with a spawn time of 1 and turns
	/// on timed waves in Update.
	/// </summary>
	public void RandomFirstSpawn(){
		updateTimer = true;
		TotalTime = 0;
		choose = RandomTools.PickRandom (Spawner, 3).ToArray ();
		for (int i = 0; i < choose.Length; i++) {
			choose [i].GetComponent<EnemySpawner> ().TimeSpawn = 1;
			choose[i].GetComponent<EnemySpawner> ().SpawnBossByProb (100, 0, 0, 0, 0);
			choose [i].GetComponent<EnemySpawner> ().OnActive = true;
		}
		Spawn = true;

	}
	/// <summary>
	/// Disarms every spawner and restores its defaults, so that only later picks become active
	/// again.
	/// </summary>
	void ResetSpawner (){
		for (int i = 0; i < Spawner.Length; i++) {
			Spawner [i].GetComponent<EnemySpawner> ().OnActive = false;
			Spawner [i].GetComponent<EnemySpawner> ().SpawnBossByProb (100, 0, 0, 0, 0);
			Spawner [i].GetComponent<EnemySpawner> ().TimeSpawn = 5;
		}
	
	}
	private void RandomSpawnContinue() {
	}
	void pickSomeNumber(){

	}
	public void PlayGame(){
		UIManager.current.ClickSound.Play ();
		// On the first play this marks the king-select tutorial as seen and hides its overlays.
		if (PlayerPrefs.GetInt("TutorialEnemyKing") == 0) {
			PlayerPrefs.SetInt("TutorialEnemyKing", 1);
			UIManager.current.TutorialEnemyKing.SetActive (false);
			UIManager.current.ShadowTutorialMap.SetActive (false);
		}
		SetUpStartGame ();
		SelectedEnemy.SetActive (false);
		MapEnemyPanel.SetActive (false);
		TutorialInGame ();
		// PlayedTime counts plays for AppearRate, which shows the rating popup.
		PlayerPrefs.SetInt("PlayedTime",PlayerPrefs.GetInt("PlayedTime") + 1);

	}
	public void TutorialInGame(){
		// These tutorial flags are cleared on every match, so the tap prompts run again each time.
		PlayerPrefs.SetInt("TutorialTapToAttack",0);
		PlayerPrefs.SetInt("TutorialTapToFinish",0);
		SetStartGame ("TAP TO BEAT ENEMY",0,false);
		EnemyTutorial1.SetActive (true);
	}
	public void PlayAgain(){
		UIManager.current.ClickSound.Play ();
		SetUpStartGame ();
		TutorialInGame ();
		PlayerPrefs.SetInt("PlayedTime",PlayerPrefs.GetInt("PlayedTime") + 1);
	}
	public void PlayModeBoss(){
		isBossMode = true;
		UIManager.current.ClickSound.Play ();
	}
	/// <summary>
	/// Must run before a match starts: it hides the result effects and panels, disarms the spawners
	/// and resets the characters.
	/// </summary>
	void SetUpStartGame(){
		DisableAppearEffect ();
		GameOverPanel.SetActive (false);
		MainMenu.SetActive (false);
		MenuOnScene.SetActive (true);
		ResetSpawner ();
		isGameOver = false;

		coinsForScore = 0;
		coinsForSpeed = 0;
		coinsForCombo = 0;
		// These per-match PlayerPrefs counters are zeroed here because CalculateCoins and SaveGame
		// read them at game over.
		PlayerPrefs.SetInt ("KilledThisMatch", 0);
		PlayerPrefs.SetInt ("TutorialTapToFinish",0);
		PlayerPrefs.SetFloat ("TotalTap", 0);
		PlayerPrefs.SetFloat ("SoldierKilled", 0);
		PlayerPrefs.SetFloat ("boss1Killed", 0);
		PlayerPrefs.SetFloat ("boss2Killed", 0);
		PlayerPrefs.SetFloat ("boss3Killed", 0);
		PlayerPrefs.SetFloat ("boss4Killed", 0);
		for (int i = 0; i < Spawner.Length; i++) {
			Spawner [i].GetComponent<EnemySpawner> ().ResetGame ();
		}	
		MainCharacter.ResetGame ();
		lastSpawnTime = Time.time;
		king.KingPosWhenPlay();
		PlayerPrefs.SetFloat ("FinishCombo",0);
	}
	public void OnClickRate(){
		RateGamePopUp.SetActive (false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightergame");

		// Setting Rate to 1 stops AppearRate from showing the popup again.
		PlayerPrefs.SetInt ("Rate", 1);

	}
	public void OnClickRateOnShop(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightergame");
		PlayerPrefs.SetInt ("Rate", 1);
	}
	public void OnClickRemindMeLater(){
		RateGamePopUp.SetActive (false);

	}
	void AppearRate(){
		UIManager.current.ClickSound.Play ();
		TimeplayCounter = PlayerPrefs.GetInt ("PlayedTime");
		// Once the count passes 10 it starts again at 0. The popup appears only on the game over
		// where the count is exactly 10 and Rate is still 0, so a count of 11 resets without
		// showing it.
		if (TimeplayCounter > 10) {
			TimeplayCounter = 0;
			PlayerPrefs.SetInt ("PlayedTime",0);
		}
		if (TimeplayCounter == 10 && PlayerPrefs.GetInt("Rate") == 0) {
			RateGamePopUp.SetActive (true);

		
		}

	}
	/// <summary>
	/// AppearRate reads PlayedTime, which PlayGame or PlayAgain raised when this match began.
	/// </summary>
	public void GameOver(){
		AppearRate ();
		GameOverPanel.SetActive (true);
		CalculateCoins ();
		KilledNumber.text = PlayerPrefs.GetFloat ("KilledThisMatch").ToString ();
		FinishComboNumber.text = PlayerPrefs.GetFloat ("FinishCombo").ToString ();
		king.KingPosOutScreen ();
		PlayerController.current.CharPosOutScreen ();
	}
	void CalculateCoins(){
		float totalNumberKilled = PlayerPrefs.GetFloat ("KilledThisMatch");
		float totalCombo = PlayerPrefs.GetFloat ("FinishCombo");
		float scoreThisMatch = PlayerController.current.Score;
		// A new best is saved at once. NewBestScore is hidden here when the score is not a new
		// best, and AppearCalculateEffect shows it later when it is.
		if (scoreThisMatch > PlayerPrefs.GetFloat ("BestScore")) {
			PlayerPrefs.SetFloat ("BestScore", scoreThisMatch);
			isBestScore = true;
		} else {
			isBestScore = false;
			NewBestScore.SetActive (false);
		}

		BestScore.text = "BEST SCORE: " + PlayerPrefs.GetFloat ("BestScore");
		// Example: 3 finishing combos out of 20 kills gives 15 percent.
		float finishPercent = totalCombo / totalNumberKilled * 100;
		float totalTimePlay = PlayerPrefs.GetFloat ("TotalTimePlay");
		float totalTap = PlayerPrefs.GetFloat ("TotalTap");
		// Example: 150 taps over 30 seconds gives 5 taps per second, shown rounded to two
		// decimals.
		float avg = totalTap / totalTimePlay;//tapspeed
		CoinsThisMatch (PlayerController.current.Score, totalCombo,avg,finishPercent);
		TapSpeedNumber.text = System.Math.Round (avg,2) + " Taps/Sec";	
		float totalCoinsReceive = coinsForScore + coinsForCombo + coinsForSpeed;
		SoldierKilled.text = PlayerPrefs.GetFloat ("SoldierKilled").ToString();
		Gen1Killed.text = PlayerPrefs.GetFloat ("boss1Killed").ToString();
		Gen2Killed.text = PlayerPrefs.GetFloat ("boss2Killed").ToString();
		Gen3Killed.text = PlayerPrefs.GetFloat ("boss3Killed").ToString();
		Gen4Killed.text = PlayerPrefs.GetFloat ("boss4Killed").ToString();
		ScoreGameover.text = scoreThisMatch.ToString();
		ScoreThisMatchCoins.text = coinsForScore.ToString();
		TapspeedCoins.text = coinsForSpeed.ToString();
		FinishComboCoins.text = coinsForCombo.ToString();
		TotalCoinReceived.fontSize = 38;
		TotalCoinReceived.text = totalCoinsReceive.ToString ();
		TotalScore.text = "SCORE: " + scoreThisMatch.ToString ();
		// With a stored best below 1 the rank text waits. When connected, the best score is cast
		// to long, submitted, and the rank is read 3.1 seconds later.
		if (PlayerPrefs.GetFloat ("BestScore") < 1) {
			RankWorld.text = "RANK : CALCULATING...";
		
		} else if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){

			Singleton<UM_GameServiceManager>.Instance.SubmitScore(LeaderboardID, (long)PlayerPrefs.GetFloat("BestScore"));
			StartCoroutine (delayCalcuRank());
		}else {
			RankWorld.text = "RANK: CALCULATING...";
		
		}
		// Coins are credited before SaveGame adds this match's counters to the lifetime totals.
		UIManager.current.AddCoins(totalCoinsReceive);
		SaveGame();
		coinToDouble = totalCoinsReceive;
		StartCoroutine (AppearCalculateEffect());
	}
	/// <summary>
	/// Credits coinToDouble a second time, so the player gets twice the base reward, which the
	/// label now shows.
	/// </summary>
	public void DoubleCoinGameOver(){
		UIManager.current.AddCoins (coinToDouble);
		float doubleCoin = coinToDouble * 2;
		TotalCoinReceived.text = doubleCoin.ToString ();
		TotalCoinReceived.fontSize = 50;
	}
	/// <summary>
	/// The loop finishes within this one call and leaves displayText showing target; inc must be
	/// above zero for pre to reach target.
	/// </summary>
	void RunNumber(float pre,float target,float inc,Text displayText){
		bool done = false;
		while (done == false) {
			if (pre < target) {
				pre += inc;
				displayText.text = pre.ToString ();
			
			} else {
				displayText.text = target.ToString ();
				done = true;
			
			}
		
		}
	
	
	}
	/// <summary>
	/// Shows the result effects at half-second steps, at indexes 0 to 4, so AppearEffect needs at
	/// least five entries and the fifth plays no sound. The best-score badge follows 3 seconds
	/// after the start.
	/// </summary>
	IEnumerator AppearCalculateEffect(){
		yield return new WaitForSeconds (0.5f);
		AppearEffect [0].SetActive (true);
		AppearEffect [0].GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.5f);
		AppearEffect [1].SetActive (true);
		AppearEffect [1].GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.5f);
		AppearEffect [2].SetActive (true);
		AppearEffect [2].GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.5f);
		AppearEffect [3].SetActive (true);
		AppearEffect [3].GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		AppearEffect [4].SetActive (true);

		yield return new WaitForSeconds (0.5f);

		if (isBestScore) {
			NewBestScore.SetActive (true);
			NewBestScore.GetComponent<AudioSource> ().Play ();

		} else {
			NewBestScore.SetActive (false);
		
		}
		// The button that offers doubled coins appears only when a rewarded video is ready and
		// some coins were earned.
		if (GoogleMobileAd.IsRewardedVideoReady && coinToDouble > 0) {
			StartAdmob.current.GameOverButton.SetActive (true);
			StartAdmob.current.EffectGameOver.SetActive (false);
		
		}

	
	}
	void DisableAppearEffect(){
		for (int i = 0; i < AppearEffect.Length; i++) {
			AppearEffect [i].SetActive (false);
		
		}
	
	}
	/// <summary>
	/// Adds this match's counters to the lifetime totals and counts one more battle. It must run
	/// before SetUpStartGame zeroes the per-match keys.
	/// </summary>
	void SaveGame(){
		PlayerPrefs.SetFloat ("TotalKill", PlayerPrefs.GetFloat ("TotalKill") + PlayerPrefs.GetFloat ("KilledThisMatch"));
		PlayerPrefs.SetFloat ("AllSoldierKilled", PlayerPrefs.GetFloat ("AllSoldierKilled") + PlayerPrefs.GetFloat ("SoldierKilled"));
		PlayerPrefs.SetFloat ("Allboss1Killed", PlayerPrefs.GetFloat ("Allboss1Killed") + PlayerPrefs.GetFloat ("boss1Killed"));
		PlayerPrefs.SetFloat ("Allboss2Killed", PlayerPrefs.GetFloat ("Allboss2Killed") + PlayerPrefs.GetFloat ("boss2Killed"));
		PlayerPrefs.SetFloat ("Allboss3Killed", PlayerPrefs.GetFloat ("Allboss3Killed") + PlayerPrefs.GetFloat ("boss3Killed"));
		PlayerPrefs.SetFloat ("Allboss4Killed", PlayerPrefs.GetFloat ("Allboss4Killed") + PlayerPrefs.GetFloat ("boss4Killed"));
		PlayerPrefs.SetFloat ("AllFinishCombo", PlayerPrefs.GetFloat ("AllFinishCombo") + PlayerPrefs.GetFloat ("FinishCombo"));
		PlayerPrefs.SetFloat ("AllTimePlay", PlayerPrefs.GetFloat ("AllTimePlay") + PlayerPrefs.GetFloat ("TotalTimePlay"));
		PlayerPrefs.SetFloat ("AllBattle", PlayerPrefs.GetFloat ("AllBattle") + 1);
	}
	public void ShowLeaderboard(){
		UM_GameServiceManager.Instance.ShowLeaderBoardUI(LeaderboardID);

	}
	IEnumerator delayCalcuRank(){
		yield return new WaitForSeconds (3.1f);
		// The rank is read after a fixed 3.1-second wait, and a value below 1 is shown as still
		// calculating.
		WorldRank= UM_GameServiceManager.Instance.GetCurrentPlayerScore(LeaderboardID, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).Rank;
		RankWorld.text = "RANK: " + WorldRank;
		if (WorldRank < 1) {
			RankWorld.text = "RANK: CALCULATING...";
		}
	
	}
	/// <summary>
	/// Example below 40000: a score of 27000 gives Round(2.7) = 3 coins, more than 5 combos gives a
	/// combo bonus of 3, and 5 taps per second gives a speed bonus of 2, for 8 in total. A branch
	/// that matches nothing leaves that bonus at the 0 set by SetUpStartGame.
	/// </summary>
	void CoinsThisMatch(float scoreThisMatch, float finishCombo, float tapspeed , float finishPercent){
		if (scoreThisMatch < 40000) {
			coinsForScore = Mathf.Round (scoreThisMatch / 10000);
			if (finishCombo > 5) {
				coinsForCombo = coinsForScore;
			} else if (finishCombo > 2 && finishPercent < 5 && coinsForScore > 0) {
				coinsForCombo = coinsForScore - 1;
			}
			if(tapspeed > 4.5f && tapspeed < 5.5f && coinsForScore > 1){
				coinsForSpeed = coinsForScore - 1;
				Debug.Log("th1");
			}else if(tapspeed >= 5.5f && coinsForScore >1 ){
				coinsForSpeed = coinsForScore;
				Debug.Log("th2");
			}
		} else {
				// Example: a score of 120000 gives (80000 / 40000) + 9 = 11 coins. A finish
				// percent of 12 gives a combo bonus of 11, and 6 taps per second gives a speed
				// bonus of 10. A finish percent of exactly 10 gives no combo bonus.
				coinsForScore = Mathf.Round ((scoreThisMatch -40000 )/ 40000 + 9f);

			if (finishPercent > 10) {
				coinsForCombo = coinsForScore;
			} else if (finishPercent > 5 && finishPercent < 10 ) {
					coinsForCombo = coinsForScore-1;
			}
			if(tapspeed > 4.5f && tapspeed < 5.5f && coinsForScore > 1){
				coinsForSpeed = coinsForScore - 2;
				Debug.Log("th3");
			}else if(tapspeed >= 5.5f && coinsForScore >1 ){
				coinsForSpeed = coinsForScore - 1;
			}
		}

	}
	public void OpenShop(){
		if (PlayerPrefs.GetInt ("TutorialPlay") == 0) {
			PlayerPrefs.SetInt ("TutorialPlay", 1);
			UIManager.current.TutorialFingerPlay.SetActive (false);
		}
		// Until TutorialButtonWeapon is set, the tutorial finger points at the first select
		// button.
		if (PlayerPrefs.GetInt ("TutorialButtonWeapon") == 0) {
			UIManager.current.TutorialShop.SetActive(true);
			UIManager.current.ShadowTutoShop.SetActive(true);
			UIManager.current.TutorialShopText.text = "Tap here to view WEAPON SHOP".ToUpper ();
			UIManager.current.TutorialFingerShop.SetActive (true);
			UIManager.current.TutorialFingerShop.transform.position = UIManager.current.ButtonSelect [0].transform.position;
		} else {
			UIManager.current.TutorialFingerShop.SetActive (false);
		}
		MainPanel.SetActive (false);
		ShopPanel.SetActive (true);

		BackButton.SetActive (true);
		UnlockButton.SetActive (false);
		ItemUnlockButton.SetActive (false);
		InformationPanel.SetActive (false);
		TopPanel.SetActive (true);
		Player.SetActive(true);
		KingSpine.SetActive (true);
		// Saved equipment is applied only when a current weapon has been stored.
		if (PlayerPrefs.HasKey ("CurrentWeapon")) {
			PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentHead"), "Head");
			PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentBody"), "Body");
			PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentShoes"), "Shoes");
			PlayerController.current.SetUpForPlayer (PlayerPrefs.GetString ("CurrentWeapon"));

			SetSpriteButton ();
		}

		// The player is placed 0.1 seconds later, after the panels and the Player object have been
		// turned on.
		StartCoroutine (setPosChar());
	}
	IEnumerator setPosChar(){
		yield return new WaitForSeconds (0.1f);
		PlayerController.current.CharPosCustom (CharPosOnSelect.transform.position.x,CharPosOnSelect.transform.position.y , 0.9f);
	}
	public void ContinueSelectEnemyAndMap(){
		PlayerController.current.CharPosCustom (CharPosOnSelectEnemy.transform.position.x,CharPosOnSelectEnemy.transform.position.y, 0.9f);

		// Equipment is applied again from PlayerPrefs, so changes made in the shop show on the
		// select screen.
		PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentHead"), "Head");
		PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentBody"), "Body");
		PlayerController.current.SetUpItemPlayer (PlayerPrefs.GetString ("CurrentShoes"), "Shoes");
		PlayerController.current.SetUpForPlayer (PlayerPrefs.GetString ("CurrentWeapon"));
		SelectedEnemy.SetActive (true);
		MapEnemyPanel.SetActive (true);
		ShopPanel.SetActive (false);
		EnemySelect.current.setSkinSelect (PlayerPrefs.GetInt ("CountIndexEnemy"));
		// The first time this screen opens, it marks the shop tutorial done and starts the
		// king-select tutorial.
		if (PlayerPrefs.GetInt ("TutorialShop") == 0) {
			PlayerPrefs.SetInt ("TutorialShop", 1);
			UIManager.current.ShadowTutoShop.SetActive (false);
			UIManager.current.TutorialFingerShop.SetActive (false);
			UIManager.current.TutorialEnemyKing.SetActive (true);
			UIManager.current.TutorialFingerEnemyking.SetActive (true);
			UIManager.current.TutorialEnemyKingSelectButton [0].SetActive (true);
			UIManager.current.TutorialFingerEnemyking.transform.position = UIManager.current.TutorialEnemyKingSelectButton [0].transform.position;
			UIManager.current.TutorialEnemyKingText.text = "For now, you can select king here.\n Each king has his own unique ability".ToUpper ();
			UIManager.current.ShadowTutorialMap.SetActive (true);
		}
	}
	public void BackToSelectItem(){
		MapEnemyPanel.SetActive (false);
		ShopPanel.SetActive (true);
		UnlockButton.SetActive (false);
		ItemUnlockButton.SetActive (false);
		SelectedEnemy.SetActive (false);
		InformationPanel.SetActive (false);
		SetSpriteButton ();
		PlayerController.current.CharPosCustom (CharPosOnSelect.transform.position.x, CharPosOnSelect.transform.position.y, 0.9f);


	}
	public void BackToMainMenu(){

		MainPanel.SetActive (true);
		GameOverPanel.SetActive (false);
		MenuOnScene.SetActive (false);
		MainMenu.SetActive (true);
		ShopPanel.SetActive (false);
		BackButton.SetActive (false);
		ItemUnlockButton.SetActive (false);
		UnlockButton.SetActive (false);
		SelectedEnemy.SetActive (false);
		InformationPanel.SetActive (false);
		PlayerController.current.CharPosOutScreen ();
		king.KingPosOutScreen ();
		TopPanel.SetActive (false);

	}
	/// <summary>
	/// Goes back one screen: from the shop to the main menu, or from the map screen to the shop,
	/// moving the king off screen.
	/// </summary>
	public void OnClickBackButton(){
		if (ShopPanel.activeSelf) {
			BackToMainMenu ();
		} else if (MapEnemyPanel.activeSelf) {
			BackToSelectItem ();
			king.KingPosOutScreen ();
		}
	}
	void SetSpriteButton(){
		UIManager.current.SelectContainer.SetActive (false);
		string weaponResourcePath = "WeaponIcon/";
		string headResourcePath = "HeadIcon/";
		string bodyResourcePath = "BodyIcon/";
		string shoesResourcePath = "ShoesIcon/";
		// Each icon loads from a resource folder plus the stored item name, for example
		// "WeaponIcon/" followed by the CurrentWeapon value. When no resource matches,
		// Resources.Load returns null and the button gets no sprite.
		Sprite weaponIcon = Resources.Load<Sprite>(weaponResourcePath + PlayerPrefs.GetString ("CurrentWeapon"));
		Sprite headIcon = Resources.Load<Sprite>(headResourcePath + PlayerPrefs.GetString ("CurrentHead"));
		Sprite bodyIcon = Resources.Load<Sprite>(bodyResourcePath + PlayerPrefs.GetString ("CurrentBody"));
		Sprite shoesIcon = Resources.Load<Sprite>(shoesResourcePath + PlayerPrefs.GetString ("CurrentShoes"));
		ButtonWeapon.GetComponent<Image> ().sprite = weaponIcon;
		ButtonHead.GetComponent<Image> ().sprite = headIcon;
		ButtonBody.GetComponent<Image> ().sprite = bodyIcon;
		ButtonShoes.GetComponent<Image> ().sprite = shoesIcon;
	}
	public void EnableInputField(){
		nameInputField.SetActive (true);
	
	}
	/// <summary>
	/// The label is refreshed from the stored value, so it shows exactly what was saved.
	/// </summary>
	public void Rename(string NewText){
		PlayerPrefs.SetString ("PlayerName", NewText);
		playerName.text = PlayerPrefs.GetString ("PlayerName");
	
	}
	void OnApplicationQuit(){
		// Only the value 1 moves on to 2 when the application quits; other values stay as they
		// are.
		if (PlayerPrefs.GetInt ("TutorialSaveKingAppear") == 1)
			PlayerPrefs.SetInt ("TutorialSaveKingAppear", 2);
	}
	
}
