// The game's scene, built in code from the project's classes, as Unity would load it from a scene
// file (none is written). The host and the tests build it through Build().
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code. It makes the managers, the king and the enemies with their
/// spawners, the menu, shop and select panels, a shop item for each line of the Items resource, the
/// achievement panel, the player and the ad objects. Later steps use objects made by earlier ones
/// as parents, targets and field values, so the order of calls matters. Small helpers make and nest
/// objects and attach buttons and labels. Fill then gives each public field that is still empty an
/// object of its own, so it must run after a field's explicit assignments. One counts dictionary,
/// shared by every ShopItem call, spaces out each panel's items.
/// </summary>
public static class Scene
{
	/// <summary>Builds every object, unloaded; Engine.LoadScene wakes them.</summary>
	public static void Build()
	{
		Engine.Reset();
		GameObject sound = Make("SoundManager");
		// Each clip becomes a child of SoundManager named after it. The SwordSound lookup further
		// down finds its child by this name, so renaming the clip there makes Find return null and
		// the GetComponent call on it throw.
		foreach (string clip in new[] { "SwordSound", "EnemyAttack", "AlertEnemyAttack", "Finish1", "WarDrum", "Hit1", "Hit2", "Hit3", "Hit4", "Hit5", "KingDieSound", "Fury", "TwinKnifeAtt1", "TwinKnifeAtt2", "TwinKnifeAtt3", "TwinKnifeAtt4", "DropCoins" })
			Make(clip, sound).AddComponent<AudioSource>();
		// The camera sits ten units toward negative z, looking at the scene, and carries the
		// MainCamera tag that Unity's Camera.main looks for.
		GameObject camera = Make("Main Camera", null, true, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Shake>();
		Make("ItemManager").AddComponent<ItemManager>();
		GameManager gm = Make("GameManager").AddComponent<GameManager>();
		UIManager ui = Make("UIManager").AddComponent<UIManager>();
		Transform canvas = Make("Canvas").transform;
		// Prefabs is inactive, so the enemy and effect templates under it are never active in the
		// hierarchy and the show command never lists them. Instantiate puts each copy at the root,
		// and EnemySpawner switches it on there.
		Transform prefabs = Make("Prefabs", null, false).transform;

		// The king, his trigger reaching the spots one unit off him where enemies stop.
		GameObject king = Make("King");
		king.tag = "King";
		king.layer = 2;
		king.AddComponent<SkeletonAnimation>();
		BoxCollider2D reach = king.AddComponent<BoxCollider2D>();
		reach.isTrigger = true;
		reach.size = new Vector2(2, 2);
		GameObject kingBody = Make("KingCollider", king);
		kingBody.layer = 2;
		kingBody.AddComponent<BoxCollider2D>();
		// The shield starts hidden under the king.
		Make("Shield", king, false).AddComponent<ParticleSystem>();
		KingController kingControl = king.AddComponent<KingController>();

		// Enemies: prefabs copied by the spawners, and the two tutorial enemies.
		GameObject[] enemies = { MakeEnemy("Soldier", prefabs, 100), MakeEnemy("Boss1", prefabs, 300), MakeEnemy("Boss2", prefabs, 500), MakeEnemy("Boss3", prefabs, 800), MakeEnemy("Boss4", prefabs, 1200) };
		// Both tutorial enemies start hidden at the same spot, at the root. Their names hold
		// Tutorial, so MakeEnemy makes their Finger child active.
		gm.EnemyTutorial1 = MakeEnemy("EnemyTutorial1", null, 100, false, new Vector3(3, -1.5f, 0));
		gm.EnemyTutorial2 = MakeEnemy("EnemyTutorial2", null, 100, false, new Vector3(3, -1.5f, 0));
		// Each of the six spawners gets the same enemies array. Its order (soldier, then Boss1 to
		// Boss4) is the order of the weights that EnemySpawner.SpawnBossByProb takes.
		foreach (Vector3 spot in new[] { new Vector3(-9, 1.5f, 0), new Vector3(-9, -1.5f, 0), new Vector3(9, 1.5f, 0), new Vector3(9, -1.5f, 0), new Vector3(-4, 6, 0), new Vector3(4, -6, 0) })
		{
			GameObject spawner = Make("Spawner", null, true, spot);
			spawner.tag = "Spawner";
			spawner.AddComponent<EnemySpawner>().EnemyPrefabs = enemies;
		}
		Make("FingerTapSave", null, true, new Vector3(3000, 3000, 0));

		// Panels.
		GameObject mainMenu = Make("MainMenu", canvas);
		GameObject mainPanel = Make("MainPanel", canvas);
		GameObject menuOnScene = Make("MenuOnScene", canvas, false);
		menuOnScene.AddComponent<Shake>();
		GameObject shop = Make("ShopPanel", canvas, false);
		GameObject select = Make("MapEnemyPanel", canvas, false);
		GameObject gameOver = Make("GameOverPanel", canvas, false);
		// The information panel is a child of the shop, so it can only show while the shop is on.
		GameObject info = Make("InformationPanel", shop, false);
		gm.MainMenu = mainMenu;
		gm.MainPanel = mainPanel;
		gm.MenuOnScene = menuOnScene;
		gm.ShopPanel = shop;
		gm.MapEnemyPanel = select;
		gm.GameOverPanel = gameOver;
		gm.InformationPanel = info;
		gm.TopPanel = Make("TopPanel", canvas, false);
		gm.king = kingControl;
		gm.KingSpine = king;
		gm.CharPosOnSelect = Make("CharPosOnSelect", null, true, new Vector3(-4.65f, 0.31f, 0));
		gm.CharPosOnSelectEnemy = Make("CharPosOnSelectEnemy", null, true, new Vector3(-6.26f, -1, 0));
		// Labelled and then Wire gives the object a Text with its own name, so show lists it, and
		// a Button, so click can press it by that name.
		gm.BackButton = Wire(Labelled("BackButton", canvas, false), gm.OnClickBackButton);
		gm.UnlockButton = Wire(Labelled("UnlockButton", shop, false), ui.OnClickUnlockWeapon);
		gm.ItemUnlockButton = Wire(Labelled("ItemUnlockButton", shop, false), ui.OnClickUnlockItem);
		gm.playerName = Label("playerName", mainPanel);
		MakeButton("PlayButton", mainPanel, gm.OpenShop);
		MakeButton("BossModeButton", mainPanel, gm.PlayModeBoss);
		MakeButton("NameButton", mainPanel, gm.EnableInputField);
		// The name field starts hidden. The type command goes through Program.Shown, which only
		// finds active objects, so typing a name fails until the field is shown. After a
		// successful type, onEndEdit passes the new text to gm.Rename.
		gm.nameInputField = Make("nameInputField", mainPanel, false);
		gm.nameInputField.AddComponent<InputField>().onEndEdit.AddListener(gm.Rename);
		MakeButton("ShopCoinsButton", gm.TopPanel, ui.OpenShopCoins);
		MakeButton("ContinueButton", shop, gm.ContinueSelectEnemyAndMap);
		MakeButton("RateOnShopButton", shop, gm.OnClickRateOnShop);
		MakeButton("PlayGameButton", select, gm.PlayGame);
		MakeButton("PlayAgainButton", gameOver, gm.PlayAgain);
		MakeButton("MainMenuButton", gameOver, gm.BackToMainMenu);
		MakeButton("LeaderboardButton", gameOver, gm.ShowLeaderboard);
		// This Fill must come before the two buttons below. Without it gm.RateGamePopUp would
		// still be null, and Make would put those buttons at the root instead of inside the popup.
		Fill(gm, canvas, "RateGamePopUp");
		MakeButton("RateNowButton", gm.RateGamePopUp, gm.OnClickRate);
		MakeButton("RemindMeLaterButton", gm.RateGamePopUp, gm.OnClickRemindMeLater);
		gm.TutorialTapPopUpInGame = Make("TutorialTapPopUpInGame", menuOnScene, false);
		gm.StartGameText = Label("StartGameText", gm.TutorialTapPopUpInGame);
		gm.CountHitTutorial = Make("CountHitTutorial", menuOnScene, false);
		gm.CountHitTutorial.AddComponent<Text>();
		gm.NewBestScore = Labelled("NewBestScore", gameOver, false);
		gm.NewBestScore.AddComponent<AudioSource>();
		gm.AppearEffect = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			gm.AppearEffect[i] = Labelled("AppearEffect" + i, gameOver, false);
			// Only AppearEffect0 to AppearEffect3 get an AudioSource; the fifth has none.
			if (i < 4)
				gm.AppearEffect[i].AddComponent<AudioSource>();
		}
		Fill(gm, gameOver.transform, "TotalCoinReceived", "ScoreGameover", "SoldierKilled", "Gen1Killed", "Gen2Killed", "Gen3Killed", "Gen4Killed", "KilledNumber", "FinishComboNumber", "FinishComboCoins", "TapSpeedNumber", "TapspeedCoins", "ScoreThisMatchCoins", "TotalScore", "BestScore", "RankWorld");

		// The shop: tab buttons, item panels with an object per catalogue item, popups.
		string[] kinds = { "Weapon", "Head", "Body", "Shoes" };
		ui.ButtonSelect = new GameObject[4];
		ui.PanelItems = new GameObject[4];
		UnityAction[] tabs = { ui.SelectButtonWeapons, ui.SelectButtonHead, ui.SelectButtonBody, ui.SelectButtonShoes };
		for (int k = 0; k < 4; k++)
		{
			// The tab buttons sit side by side at x = -1, 0, 1 and 2. They are named WeaponButton,
			// HeadButton, BodyButton and ShoesButton, which are the names ChooseWeapon and
			// ChooseShoes look up with GameObject.Find to copy the chosen item's sprite.
			ui.ButtonSelect[k] = Make(kinds[k] + "Button", shop, true, new Vector3(-1 + k, 4, 0));
			ui.ButtonSelect[k].AddComponent<Image>();
			Wire(ui.ButtonSelect[k], tabs[k]);
			// Only the Weapon panel (k = 0) starts active. The other three item panels start
			// hidden.
			ui.PanelItems[k] = Make(kinds[k] + "Panel", shop, k == 0);
		}
		gm.ButtonWeapon = ui.ButtonSelect[0];
		gm.ButtonHead = ui.ButtonSelect[1];
		gm.ButtonBody = ui.ButtonSelect[2];
		gm.ButtonShoes = ui.ButtonSelect[3];
		// Counts how many items each panel holds so far, keyed by panel name. ShopItem uses the
		// count to place the next item.
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (string line in Resources.Load<TextAsset>("Items").text.Split('\n'))
		{
			// Trim drops a trailing carriage return before the split. The first cell names the
			// kind and the second the item. A line whose first cell is not one of the four kinds,
			// such as a blank line, is skipped.
			string[] cells = line.Trim().Split(',');
			int k = System.Array.IndexOf(kinds, cells[0]);
			if (k < 0)
				continue;
			// A weapon line makes five shop items, for example X Level 1 to X Level 5.
			// ChooseWeapon reads the level from the last character of the name, so X Level 3
			// counts as level 3, and X Level 2 is the level below it.
			if (k == 0)
				for (int level = 1; level <= 5; level++)
					ShopItem(ui.PanelItems[0], cells[1] + " Level " + level, counts);
			else
				ShopItem(ui.PanelItems[k], cells[1], counts);
		}
		ui.OpenShopButton = Wire(Labelled("OpenShopButton", mainPanel, true), ui.OpenShop);
		ui.SelectedContainer = Make("SelectedContainer", shop, false);
		ui.SelectContainer = Make("SelectContainer", shop, false);
		ui.SelectContainer.AddComponent<SelectContainer>();
		ui.CoinText = Label("CoinText", canvas);
		// SoundOn and SoundOff are both active labels calling the same toggle. Label sets their
		// text, so show prints, for example, SoundOn: SOUND ON.
		ui.SoundOn = Wire(Label("SoundOn", mainPanel, "SOUND ON").gameObject, ui.OnOffSound);
		ui.SoundOff = Wire(Label("SoundOff", mainPanel, "SOUND OFF").gameObject, ui.OnOffSound);
		ui.LikeFBbutton = Wire(Labelled("LikeFBbutton", mainPanel, true), ui.LikeFb);
		MakeButton("AchievementButton", mainPanel, ui.ShowAchievement);
		MakeButton("MoreGameButton", mainPanel, ui.MoreGame);
		ui.TutorialFingerPlay = Labelled("TutorialFingerPlay", mainPanel, true);
		ui.PopUpUnlock = Labelled("PopUpUnlock", canvas, false);
		ui.UnlockText = Label("UnlockText", ui.PopUpUnlock);
		MakeButton("ConfirmUnlockWeaponButton", ui.PopUpUnlock, ui.ConfirmUnlockWeapon);
		MakeButton("ExitPopUpUnlockButton", ui.PopUpUnlock, ui.ExitPopUpUnlock);
		ui.PopUpUnlockItems = Labelled("PopUpUnlockItems", canvas, false);
		ui.ItemUnlockText = Label("ItemUnlockText", ui.PopUpUnlockItems);
		MakeButton("ConfirmUnlockItemButton", ui.PopUpUnlockItems, ui.ConfirmUnlockItem);
		MakeButton("ExitPopUpUnlockItemsButton", ui.PopUpUnlockItems, ui.ExitPopUp);
		// These popups are filled here because the cancel, shop and unlock buttons below use them
		// as parents.
		Fill(ui, canvas, "PopUpCannotUpgrade", "PopUpNotEnoughItems", "PopUpNotEnoughEnemyKing", "ShopCoinsCanvas");
		MakeButton("ExitCannotUpgradeButton", ui.PopUpCannotUpgrade, ui.ExitPopUp);
		MakeButton("NotEnoughItemsCancelButton", ui.PopUpNotEnoughItems, ui.CancelNotEnoughPopup);
		MakeButton("NotEnoughItemsShopCoinsButton", ui.PopUpNotEnoughItems, ui.OpenShopCoinsFromEnemySelectPanel);
		MakeButton("NotEnoughItemsUnlockButton", ui.PopUpNotEnoughItems, ui.EnablePopUpUnlockItem);
		MakeButton("NotEnoughEnemyKingCancelButton", ui.PopUpNotEnoughEnemyKing, ui.CancelNotEnoughPopup);
		MakeButton("NotEnoughEnemyKingShopCoinsButton", ui.PopUpNotEnoughEnemyKing, ui.OpenShopCoinsFromEnemySelectPanel);
		// Each button gets its own coins value, so Buy600CoinsButton passes a purchase id ending
		// in buy600coins.
		foreach (string coins in new[] { "600", "1900", "3200", "6500", "13500", "34000", "70000" })
			MakeButton("Buy" + coins + "CoinsButton", ui.ShopCoinsCanvas, () => ui.OnClickYesIAP("com.tallalor.kungfustickman.buy" + coins + "coins"));
		// This exit button hides the coin shop directly, without going through a UIManager method.
		MakeButton("ExitShopCoinsButton", ui.ShopCoinsCanvas, () => ui.ShopCoinsCanvas.SetActive(false));
		ui.TutorialShop = Make("TutorialShop", shop, false);
		ui.TutorialShopText = Label("TutorialShopText", ui.TutorialShop);
		// Makes eight hidden tutorial step buttons, TutorialShopButton0 to TutorialShopButton7,
		// and shows only step 0. The ChooseWeapon and ChooseShoes taps move the steps on from
		// there.
		ui.TutorialShopButton = Buttons("TutorialShopButton", 8, ui.TutorialShop);
		ui.TutorialShopButton[0].SetActive(true);
		Fill(ui, shop.transform, "DamageText", "BonusDamageText");
		Fill(ui, info.transform, "NameItem", "CharacterName", "Damageindex", "status");
		gm.SelectedEnemy = Make("SelectedEnemy", null, true, new Vector3(6.26f, -1, 0));
		gm.SelectedEnemy.AddComponent<SkeletonGraphic>();
		gm.SelectedEnemy.AddComponent<EnemySelect>();

		// The select screen: enemy force, king and battle map, with their unlock popups.
		ui.TutorialEnemyKing = Make("TutorialEnemyKing", select, false);
		ui.TutorialEnemyKingText = Label("TutorialEnemyKingText", ui.TutorialEnemyKing);
		ui.TutorialEnemyKingSelectButton = Buttons("TutorialEnemyKingSelectButton", 5, ui.TutorialEnemyKing);
		Fill(ui, select.transform, "KingName", "EnemyForceName", "MapName");
		ui.ButtonUnlockEnemy = Wire(Labelled("ButtonUnlockEnemy", select, false), ui.EnablePopupUnlockEnemy);
		ui.ButtonUnlockKing = Wire(Labelled("ButtonUnlockKing", select, false), ui.EnablePopupUnlockKing);
		ui.ButtonUnlockMap = Wire(Labelled("ButtonUnlockMap", select, false), ui.EnablePopupUnlockMap);
		MakeButton("SelectKingButton", select, ui.SelectKing);
		MakeButton("SelectEnemyButton", select, ui.SelectEnemy);
		MakeButton("SelectMapButton", select, ui.selectMap);
		Fill(ui, select.transform, "TutorialFingerEnemyking", "ShadowTutorialMap");
		Fill(ui, shop.transform, "TutorialFingerShop", "ShadowTutoShop");
		ui.MapSelect = Make("MapSelect", select);
		ui.MapSelect.AddComponent<Image>();
		// The king preview is placed at y = 100, far from the other objects. Its skill icon is an
		// Image under the select panel.
		GameObject kingSelect = Make("KingSelect", null, true, new Vector3(0, 100, 0));
		kingSelect.AddComponent<SkeletonGraphic>();
		kingSelect.AddComponent<KingSelectUI>().SkillKing = Make("SkillKing", select).AddComponent<Image>();
		ui.PopUpUnlockEnemyAndKing = Make("PopUpUnlockEnemyAndKing", canvas, false);
		// The field holds a GameObject, so the Text's object is stored rather than the Text
		// itself.
		ui.UnlockEnemyAndKingText = Label("UnlockEnemyAndKingText", ui.PopUpUnlockEnemyAndKing).gameObject;
		MakeButton("UnlockEnemyOrKingYesButton", ui.PopUpUnlockEnemyAndKing, ui.onClickYesUnlockEnemyOrKing);
		MakeButton("UnlockEnemyOrKingCancelButton", ui.PopUpUnlockEnemyAndKing, ui.CancelPopupUnlock);
		ui.KingPopup = Labelled("KingPopup", ui.PopUpUnlockEnemyAndKing, false);
		ui.EnemyPopup = Make("EnemyPopup", ui.PopUpUnlockEnemyAndKing, false);
		ui.EnemyPopup.AddComponent<SkeletonGraphic>();
		ui.EnemyPopup.AddComponent<EnemyOnPopUp>();
		ui.PopUpUnlockMap = Make("PopUpUnlockMap", canvas, false);
		ui.UnlockMapText = Label("UnlockMapText", ui.PopUpUnlockMap);
		MakeButton("UnlockMapYesButton", ui.PopUpUnlockMap, ui.onClickYesUnlockMap);
		MakeButton("UnlockMapCancelButton", ui.PopUpUnlockMap, ui.CancelPopupUnlock);
		ui.MapOnPopUp = Make("MapOnPopUp", ui.PopUpUnlockMap);
		ui.MapOnPopUp.AddComponent<Image>();

		// The achievement panel: 14 entries, each with a claim button, an icon and a progress text.
		ui.AchievementPanel = Make("AchievementPanel", canvas, false);
		ui.AchievementPanel.AddComponent<AudioSource>();
		AchievementScript achievements = ui.AchievementPanel.AddComponent<AchievementScript>();
		achievements.Achi = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			// Each entry is named from 1, so i = 0 makes Achi1, with children Achi1Claim,
			// Achi1Icon and Achi1Text, and Achi1Progress inside Achi1Text.
			GameObject entry = achievements.Achi[i] = Make("Achi" + (i + 1), ui.AchievementPanel);
			// number is declared inside the loop, so each claim closure keeps its own copy.
			// Pressing Achi3Claim calls GetAchi1 with "3".
			string number = (i + 1).ToString();
			Wire(Labelled("Achi" + number + "Claim", entry, false), () => achievements.GetAchi1(number));
			Make("Achi" + (i + 1) + "Icon", entry);
			Label("Achi" + (i + 1) + "Progress", Make("Achi" + (i + 1) + "Text", entry));
		}
		MakeButton("ExitAchievementButton", ui.AchievementPanel, ui.ExitAchiePanel);
		ui.SoundManager = sound;
		// The click sound uses the SwordSound clip made at the start of Build.
		ui.ClickSound = sound.transform.Find("SwordSound").GetComponent<AudioSource>();
		// These three sounds are not in the clip list, so Fill makes them as AudioSource children
		// of SoundManager.
		Fill(ui, sound.transform, "ErrorSound", "SwitchItemSound", "RewardSound");
		// With no names given, every public UIManager field still null gets a fresh object. This
		// comes after all of the UIManager assignments above, so none of them is replaced.
		Fill(ui, canvas);
		ui.PercentSale = 50;

		// The player, his in-game HUD and his effects.
		GameObject player = Make("Player");
		player.AddComponent<SkeletonAnimation>();
		player.AddComponent<SkeletonGhost>();
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.posTou = new Vector3[10];
		pc.cameraObject = camera;
		pc.kingControl = kingControl;
		pc.ManaBar = Make("ManaBar", menuOnScene, true, new Vector3(-7, 4, 0));
		pc.ManaBar.AddComponent<EnergyBar>();
		pc.furyButton = Wire(Labelled("furyButton", menuOnScene, true), pc.UseFuryButton);
		// The king and the player share the one fury button object: the player holds its
		// GameObject and the king its Button.
		kingControl.furyButton = pc.furyButton.GetComponent<Button>();
		pc.chuoikiem = Make("chuoikiem", menuOnScene, true, new Vector3(-7, 3, 0));
		pc.FuryShiny = Labelled("FuryShiny", menuOnScene, false);
		pc.TutorialFury = Labelled("TutorialFury", menuOnScene, false);
		Make("TutorialHand", pc.TutorialFury);
		pc.ParticleExamples = new[] { Effect("CFX_Hit", prefabs), Effect("CFX_SmallExplosion", prefabs) };
		// Nine explosion effects, CFX_Explosion0 to CFX_Explosion8, all stored under Prefabs.
		pc.effect = new GameObject[9];
		for (int i = 0; i < 9; i++)
			pc.effect[i] = Effect("CFX_Explosion" + i, prefabs);
		pc.SlashEffect = new[] { Effect("CFX_Slash", prefabs) };
		Fill(pc, menuOnScene.transform);
		gm.Player = player;
		gm.MainCharacter = pc;
		// Runs after gm.Player and the other GameManager fields are set, so Fill skips them and
		// only creates whatever is still missing.
		Fill(gm, canvas);

		Make("IAP_Init").AddComponent<IAP_Init>();
		Make("InitSignal").AddComponent<InitSignal>();
		StartAdmob admob = Make("StartAdmob").AddComponent<StartAdmob>();
		// Fill makes the StartAdmob fields first, so GameOverButton exists before the next line
		// wires it.
		Fill(admob, gameOver.transform);
		// A press doubles the game-over coins and then hides the button, so each time the button
		// is shown it can be pressed only once.
		Wire(admob.GameOverButton, () => { gm.DoubleCoinGameOver(); admob.GameOverButton.SetActive(false); });
		Make("GameoverManager").AddComponent<GameoverManager>();
	}

	/// <summary>
	/// The position is set before the object is parented. SetParent keeps the world position, so
	/// every position passed in is a world position. parent must be a GameObject or a Transform;
	/// any other Object fails the cast.
	/// </summary>
	static GameObject Make(string name, Object parent = null, bool active = true, Vector3 position = default(Vector3))
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.SetActive(active);
		if (parent != null)
			g.transform.SetParent(parent is GameObject ? ((GameObject)parent).transform : (Transform)parent);
		return g;
	}

	/// <summary>A UI object that the code shows and hides, labelled with its name so that `show` lists it while it is on.</summary>
	static GameObject Labelled(string name, Object parent, bool active)
	{
		GameObject g = Make(name, parent, active);
		g.AddComponent<Text>().text = name;
		return g;
	}

	/// <summary>Makes the object a button whose press makes the call, as a scene file wires it.</summary>
	static GameObject Wire(GameObject g, UnityAction call)
	{
		g.AddComponent<Button>().onClick.AddListener(call);
		return g;
	}

	static GameObject MakeButton(string name, Object parent, UnityAction call)
	{
		return Wire(Make(name, parent), call);
	}

	static GameObject[] Buttons(string name, int count, Object parent)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
			list[i] = Labelled(name + i, parent, false);
		return list;
	}

	/// <summary>
	/// The text defaults to empty, so show prints just the name and a colon until the game sets the
	/// text.
	/// </summary>
	static Text Label(string name, Object parent, string text = "")
	{
		Text t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>Fills the named fields, or every field still empty, with a fresh object named after the field: a hidden labelled object for a GameObject, an object with the component for a Text, Image or AudioSource.</summary>
	static void Fill(Component owner, Transform parent, params string[] names)
	{
		// Only public instance fields are looked at. An empty names list means every such field.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A field is skipped if names were given and it is not among them, or if it already
			// holds a value. For example, Fill(ui, canvas, "PopUpCannotUpgrade") touches only that
			// field, and only while it is null.
			if ((names.Length > 0 && System.Array.IndexOf(names, f.Name) < 0) || f.GetValue(owner) != null)
				continue;
			// Fields of other types, such as arrays or numbers, are left alone. For a Text, Image
			// or AudioSource field, a new object named after the field gets that component, and
			// the component is stored in the field.
			if (f.FieldType == typeof(GameObject))
				f.SetValue(owner, Labelled(f.Name, parent, false));
			else if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(AudioSource))
				f.SetValue(owner, Make(f.Name, parent).AddComponent(f.FieldType));
		}
	}

	/// <summary>
	/// Every enemy gets the Enemy tag, a 1 by 1.5 box collider, a circle collider of radius 0.4 and
	/// the given Hp, from 100 for a soldier to 1200 for Boss4. Its Arrow child starts hidden, and
	/// its Finger child is shown only when the name contains Tutorial.
	/// </summary>
	static GameObject MakeEnemy(string name, Object parent, float hp, bool active = true, Vector3 position = default(Vector3))
	{
		GameObject g = Make(name, parent, active, position);
		g.tag = "Enemy";
		g.AddComponent<SkeletonAnimation>();
		g.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.5f);
		g.AddComponent<CircleCollider2D>().radius = 0.4f;
		g.AddComponent<Enemy>().Hp = hp;
		Make("Shadow", g);
		Make("Body", g);
		Make("Arrow", g, false);
		Make("Finger", g, name.Contains("Tutorial"));
		return g;
	}

	static GameObject Effect(string name, Transform prefabs)
	{
		// Every effect made here also gets AutoDestroyParticles.
		GameObject g = Make(name, prefabs);
		g.AddComponent<ParticleSystem>();
		g.AddComponent<AutoDestroyParticles>();
		return g;
	}

	static void ShopItem(GameObject panel, string name, Dictionary<string, int> counts)
	{
		int n;
		// For a panel not seen before, TryGetValue leaves n at 0. n is this item's place in its
		// panel, counted from 0.
		counts.TryGetValue(panel.name, out n);
		counts[panel.name] = n + 1;
		// Items fill rows of five, 1.5 units apart, starting at (-3, 2). For n = 7: n % 5 = 2
		// gives x = -3 + 3 = 0, and the integer n / 5 = 1 gives y = 2 - 1.5 = 0.5.
		GameObject item = Make(name, panel, true, new Vector3(-3 + n % 5 * 1.5f, 2 - n / 5 * 1.5f, 0));
		// The kind comes from the panel name, so WeaponPanel gives Weapon, and the icon is loaded
		// from WeaponIcon/ plus the item name.
		string kind = panel.name.Replace("Panel", "");
		item.AddComponent<Image>().sprite = Resources.Load<Sprite>(kind + "Icon/" + name);
		// The last branch handles the ShoesPanel, the only panel not tested before it.
		if (kind == "Weapon")
			Wire(item, item.AddComponent<ChooseWeapon>().OnClickWeapon);
		else if (kind == "Head")
			Wire(item, item.AddComponent<ChooseHead>().OnClickHead);
		else if (kind == "Body")
			Wire(item, item.AddComponent<ChooseBody>().OnClickBody);
		else
			Wire(item, item.AddComponent<ChooseShoes>().OnClickShoes);
		// Each item has a child label named after the item plus Price, which holds a
		// CheckItemsBoughtCoin.
		Label(name + " Price", item).gameObject.AddComponent<CheckItemsBoughtCoin>();
	}
}
