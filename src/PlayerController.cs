/*
 * Drives the player character in a Unity scene animated with Spine. Each new touch is raycast into
 * the 2D scene. A tapped enemy takes damage, the character jumps beside it and plays an attack
 * animation, effects spawn, and mana builds up. Full mana unlocks a fury mode that speeds up time
 * and turns taps into king attacks with fixed heavy damage for FuryTime seconds. The same
 * component equips weapon and costume attachments from PlayerPrefs through ItemManager, works out
 * damage with a full-set bonus, and places the character for the menu, shop, popup and play
 * screens. Awake must run before other scripts use the static current, and GameManager.current,
 * ItemManager.current and UIManager.current must exist by Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
/// <summary>
/// Single scene instance reached through the static current. Touch handling, mana, fury state and
/// equipment all live here and share the fields below.
/// </summary>
public class PlayerController : MonoBehaviour
{
	//Khai báo đối tượng cho class Shake
    public GameObject cameraObject;
    /// <summary>
    /// Overwritten in Start with the Shake on cameraObject, so only cameraObject needs assigning.
    /// </summary>
    public Shake cameraShake;
	/// <summary>
	/// Overwritten in Start with the Shake on GameManager.current.MenuOnScene; shaken together with
	/// cameraShake on each fury hit.
	/// </summary>
	public Shake menushake;

    public GameObject furyButton;
    /// <summary>
    /// Picks the branch in TouchEnemy: false gives normal attacks, true gives king fury attacks.
    /// UseFuryButton and TouchKingToFury set it; DestroyFuryEffect and ResetGame clear it, and
    /// ReduceMana loops while it holds.
    /// </summary>
    public bool isFury;
    /// <summary>
    /// Each touch in the Began phase stores its screen position at its own touch index, so the
    /// array needs one entry per simultaneous touch handled.
    /// </summary>
    [HideInInspector]public Vector3[] posTou;
	public KingController kingControl;

    /// <summary>
    /// Index of the last touch that began; TouchEnemy and TouchKingToFury read posTou at this index
    /// to build their ray.
    /// </summary>
    private int indexPos;

	public float combatRate = 0.001f;
	public static PlayerController current;
    public float Score;
    //Khai báo cho cây xương
    private Spine.Unity.SkeletonAnimation       CharAni; 								//Declare the Component for the Skeleton animation
	/// <summary>
	/// A 180 degree turn about Y mirrors the character to face left; used when the target enemy
	/// sits at x &lt;= 0.
	/// </summary>
	private Quaternion 							flippedRotation = Quaternion.Euler(0,180,0);

	/// <summary>
	/// One-shot gate: TouchEnemy sets it before setAni, and setAni plays the attack only when it is
	/// set, then clears it.
	/// </summary>
	private bool isAttack;

    private GameObject SoundManager;

    //Particle effect
    /* Things Controller */
    public GameObject[] ParticleExamples;
    public GameObject[] effect;
    public GameObject[] SlashEffect;
    public GameObject ManaBar;
    public GameObject FuryShiny;
    public GameObject chuoikiem;
    /// <summary>
    /// Fill bar driven through ValueF, kept as currentMana / maxMana while mana builds and drained
    /// by ReduceMana during fury.
    /// </summary>
    private EnergyBar energyBar;

    /* Player Stat Controller */
    public float maxMana = 300f;

    /// <summary>
    /// Mana gained per normal hit; doubled when the hit enemy's isFinish is non-zero (see AddMana).
    /// </summary>
    public float manaPerKil = 1;
    public float currentMana;
    public bool fullMana = false;
    /// <summary>
    /// Fury length, passed to DestroyFuryEffect and used by ReduceMana. WaitForSeconds counts
    /// scaled time and fury runs at timeScale 1.2, so 30 scaled seconds last 25 real seconds.
    /// </summary>
    public float FuryTime = 30f;
    /// <summary>
    /// Base damage of the equipped weapon level, filled in by getLevelWeapon from ItemManager.
    /// </summary>
    public float Damage;
    /// <summary>
    /// Full-set bonus from CheckFullSet: 100 or 0.
    /// </summary>
    public float plusDamage;
    /// <summary>
    /// Damage + plusDamage, applied to each enemy hit outside fury mode.
    /// </summary>
    public float DamageCurrent;
    /// <summary>
    /// A single character taken from the end of the weapon name, used in attachment ids such as
    /// "_R_3".
    /// </summary>
    public string LevelWeapon;
    public float PriceWeapon;

    private string nameWeapon;
	private string typeWeapon;
    /// <summary>
    /// Last part of the attack animation name built in TouchEnemy.
    /// </summary>
    private int typeAni;

    /// <summary>
    /// The SpineEvent attribute lets these names be picked from the skeleton's events; HandleEvent
    /// compares incoming event names against them.
    /// </summary>
    [SpineEvent()]
    public string AttackEventName = "Attack";
    [SpineEvent()]
    public string EnableGhostEvent = "GhostEnable";
    [SpineEvent()]
    public string DisableGhostEvent = "GhostDisable";

    //Weapon ID
    string[] idTwinLeft = { "Dagger_L_1", "Dagger_L_2", "Dagger_L_3", "Dagger_L_4", "Dagger_L_5", "Tonfa_L_1", "Tonfa_L_2", "Tonfa_L_3", "Tonfa_L_4", "Tonfa_L_5" };
    /// <summary>
    /// enableTwin acts only when the right-hand id is in this list; the left-hand id it gets is set
    /// without a check.
    /// </summary>
    string[] idTwinRight = { "Dagger_R_1", "Dagger_R_2", "Dagger_R_3", "Dagger_R_4", "Dagger_R_5", "Tonfa_R_1", "Tonfa_R_2", "Tonfa_R_3", "Tonfa_R_4", "Tonfa_R_5" };
    string[] idSingleLeft = { "Single_L" };
    /// <summary>
    /// enableSingle acts only when its id is in this list.
    /// </summary>
    string[] idSingleRight = { "Crescent Blade_R_1", "Crescent Blade_R_2", "Crescent Blade_R_3", "Crescent Blade_R_4", "Crescent Blade_R_5", "Dragon Spear_R_1", "Dragon Spear_R_2", "Dragon Spear_R_3", "Dragon Spear_R_4", "Dragon Spear_R_5", "Twin Pike_R_1", "Twin Pike_R_2", "Twin Pike_R_3", "Twin Pike_R_4", "Twin Pike_R_5", "Axe_R_1", "Axe_R_2", "Axe_R_3", "Axe_R_4", "Axe_R_5", "Club_R_1", "Club_R_2", "Club_R_3", "Club_R_4", "Club_R_5", "Podao_R_1", "Podao_R_2", "Podao_R_3", "Podao_R_4", "Podao_R_5", "Halberd_R_1", "Halberd_R_2", "Halberd_R_3", "Halberd_R_4", "Halberd_R_5" };

    //Ghosting
    private Spine.Unity.Modules.SkeletonGhost ghost;
    public GameObject TutorialFury;
    public GameObject TutorialSaveKing;
    public GameObject TutorialTapEnemy;
    public GameObject TutorialFinishCombo;
    /// <summary>
    /// Set in countTouch when a new touch lands while one, two or three fingers are down;
    /// TouchEnemy reads all three.
    /// </summary>
    private bool isTouch1 = false;
    private bool isTouch2 = false;
    private bool isTouch3 = false;

    /// <summary>
    /// Cycles 1, 2, 3, 4, 1 and picks the TwinKnifeAtt sound; it starts at 0, so the first hit
    /// plays number 1.
    /// </summary>
    private int soundNum;
    /// <summary>
    /// Copied from the hit enemy's isFinish; picks the ParticleExamples prefab and the mana amount.
    /// </summary>
    private int exampleIndex;
    /// <summary>
    /// Index into effect used by spawnEffectParticle; TouchEnemy sets it to 0 before each spawn.
    /// </summary>
    private int indexEffect;

    //hardcoding particles offset
    private Dictionary<string, float> ParticlesYOffsetD = new Dictionary<string, float>()
    {
        { "CFX_ElectricGround", 0.15f },
        { "CFX_ElectricityBall", 1f },
        { "CFX_ElectricityBolt", 1f },
        { "CFX_Explosion", 2f },
        { "CFX_SmallExplosion", 1.5f },
        { "CFX_SmokeExplosion", 2.5f },
        { "CFX_Flame", 1f },
        { "CFX_DoubleFlame", 1f },
        { "CFX_Hit", 1f },
        { "CFX_CircularLightWall", 0.05f },
        { "CFX_LightWall", 0.05f },
        { "CFX_Flash", 2f },
        { "CFX_Poof", 1.5f },
        { "CFX_Virus", 1f },
        { "CFX_SmokePuffs", 2f },
        { "CFX_Slash", 1f },
        { "CFX_Splash", 0.05f },
        { "CFX_Fountain", 0.05f },
        { "CFX_Ripple", 0.05f },
        { "CFX_Magic", 2f },
        { "CFX_SoftStar", 1f },
        { "CFX_SpikyAura_Sphere", 1f },
        { "CFX_Firework", 2.4f },
        { "CFX_GroundA", 0.05f }
    };
    /* Game Start & Load Game feature */

    void Awake()
    {
		// Set in Awake so other scripts can use PlayerController.current from their own Start.
		current = this;
		CharAni = GetComponent<Spine.Unity.SkeletonAnimation>();
		// ManaBar must carry an EnergyBar component.
		energyBar = ManaBar.GetComponent<EnergyBar>();

    }

    /// <summary>
    /// Order matters: shake references, first-run defaults, equipment, then the Spine event hook
    /// and the menu position.
    /// </summary>
    void Start()
    {
        /* Declare the camera component */
        this.cameraShake = this.cameraObject.GetComponent<Shake>();
        this.menushake = GameManager.current.MenuOnScene.GetComponent<Shake>();
        SoundManager = GameObject.Find("SoundManager");

        //Ghosting
        ghost = GetComponent<Spine.Unity.Modules.SkeletonGhost>();
        ghost.ghostingEnabled = false; // Disable first because ghosts have a bright red tint when spawned. This is intended to be toggled during certain Spine animations using event data.

        // First run only: seeds the default outfit and weapon and marks them unlocked. The
        // "<item>Unlock" key pattern is the one SetUpForPlayer and SetUpItemPlayer later read.
        if(!PlayerPrefs.HasKey("CurrentWeapon"))
        {
            PlayerPrefs.SetString("CurrentWeapon", "Dagger Level 1");
            PlayerPrefs.SetString("CurrentHead", "Head1");
            PlayerPrefs.SetString("CurrentBody", "Body1");
            PlayerPrefs.SetString("CurrentShoes", "Shoes1");

            PlayerPrefs.SetInt("Head1Unlock", 1);
            PlayerPrefs.SetInt("Body1Unlock", 1);
            PlayerPrefs.SetInt("Shoes1Unlock", 1);
            PlayerPrefs.SetInt("Dagger Level 1Unlock", 1);
        }
        // Costume pieces are set up before the weapon. Each call runs CheckFullSet, and
        // getLevelWeapon inside SetUpForPlayer then leaves the final DamageCurrent.
        SetUpItemPlayer(PlayerPrefs.GetString("CurrentHead"), "Head");
        SetUpItemPlayer(PlayerPrefs.GetString("CurrentBody"), "Body");
        SetUpItemPlayer(PlayerPrefs.GetString("CurrentShoes"), "Shoes");
        SetUpForPlayer(PlayerPrefs.GetString("CurrentWeapon"));
        
        /* Subcribe to handle the Events */
        CharAni.state.Event += HandleEvent;

        /* Default Pos */
        CharPosMainMenu();
    }


	/* Handle the Event */
    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
	    // Turns the ghost trail on and off at the frames where the animation carries the matching
	    // Spine event.
	    if (e.Data.Name == EnableGhostEvent) 
			{
	        ghost.ghostingEnabled = true;
	    	}

	    if (e.Data.Name == DisableGhostEvent) 
			{
	        ghost.ghostingEnabled = false;
	    	}
	}

    /* Function for yo cung and yo kiem */

    public void enableTwin(string idR, string idL)
    {

        // When idR is in the list, the twin slots are filled and the single slots cleared. For
        // "Dagger_R_3" the slots get "Dagger_L_3" and "Dagger_R_3". An id that is not listed
        // changes nothing.
        for (int i = 0; i < idTwinRight.Length; i++)
        {
            if (idTwinRight[i].Equals(idR))
            {
                CharAni.skeleton.SetAttachment("Twin_L", idL);
                CharAni.skeleton.SetAttachment("Twin_R", idR);
                // A null attachment name empties the slot, so only one weapon style shows at a
                // time.
                CharAni.skeleton.SetAttachment("Single_L", null);
                CharAni.skeleton.SetAttachment("Single_R", null);
            }
        }


    }

    /// <summary>
    /// The mirror of enableTwin: it empties the twin slots and always uses the fixed "Single_L"
    /// attachment for the left hand.
    /// </summary>
    public void enableSingle(string idR)
    {
        for (int i = 0; i < idSingleRight.Length; i++)
        {

            if (idSingleRight[i].Equals(idR))
            {
                CharAni.skeleton.SetAttachment("Twin_L", null);
                CharAni.skeleton.SetAttachment("Twin_R", null);
                CharAni.skeleton.SetAttachment("Single_L", "Single_L");
                CharAni.skeleton.SetAttachment("Single_R", idR);


            }
        }
    }

    public void enableHead(string CharName)
    {
        // "NoName" empties the slot; any other name selects the attachment "Hat_" + name.
        if (CharName != "NoName")
            CharAni.skeleton.SetAttachment("Hat", "Hat_" + CharName);
        else
            CharAni.skeleton.SetAttachment("Hat", null);
    }

    public void enableBody(string CharName)
    {
        if (CharName != "NoName")
            CharAni.skeleton.SetAttachment("Body", "Body_" + CharName);
        else
            CharAni.skeleton.SetAttachment("Body", null);
    }

    public void enableShoes(string CharName)
    {
        if (CharName != "NoName")
        {
            // Both feet follow the same name, such as "Shoes_L_X" and "Shoes_R_X" for name X.
            CharAni.skeleton.SetAttachment("Shoes_L", "Shoes_L_" + CharName);
            CharAni.skeleton.SetAttachment("Shoes_R", "Shoes_R_" + CharName);
        }
        else
        {
            CharAni.skeleton.SetAttachment("Shoes_R", null);
            CharAni.skeleton.SetAttachment("Shoes_L", null);
        }
    }

    void Update()
    {
	    //Kiểm tra số lượng touch vào màn hình
        countTouch();

    }

	/// <summary>
	/// For each touch in the Began phase, this stores its position, makes it the current index, and
	/// calls TouchEnemy when one, two or three fingers are down. With four or more fingers nothing
	/// is called. Any touch not in Began clears isTouch1, and clears isTouch2 or isTouch3 when that
	/// many fingers are down.
	/// </summary>
	private void countTouch(){
		int touches = Input.touchCount;
		for(int i = 0; i < touches; i++)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				posTou[i] = Input.GetTouch(i).position;
				indexPos = i;

				// Example: a second finger lands while the first is held. touches is 2 and the new
				// touch has index 1, so isTouch2 is set and TouchEnemy aims at posTou[1].
				if(touches == 1)
				{
					isTouch1 = true;
					TouchEnemy();
				}
				if(touches == 2)
				{
					isTouch2 = true;
					TouchEnemy();
				}
				if(touches == 3)
				{
					isTouch3 = true;
					TouchEnemy();
				}
			}
			else
			{
                isTouch1 = false;
                if (touches == 2)
                {
                    isTouch2 = false;
                }
                if (touches == 3)
                {
                    isTouch3 = false;
                }
			}

		}

	}
    /// <summary>
    /// Moves every Enemy-tagged object to layer 0, Unity's Default layer, and makes the fury button
    /// usable again; called when the save-king tutorial enemy is tapped.
    /// </summary>
    private void AllEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (enemies.Length > 0)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].layer = 0;
            }
        }
        // The Selectable is looked up each time; the button object must carry one.
        if (!furyButton.GetComponent<Selectable>().interactable)
        {
            furyButton.GetComponent<Selectable>().interactable = true;
        }

    }

    /// <summary>
    /// Raycasts from the current touch and handles the first 2D collider hit. During the save-king
    /// tutorial stage only the tutorial enemy responds. Otherwise, outside fury it runs a normal
    /// attack and, in fury, a king attack.
    /// </summary>
    private void TouchEnemy()
    {

		// Stays 0 in the fury branch; only the normal branch uses it, in the animation name.
		int attackIndex = 0;

		Vector3 pos = posTou[indexPos];
		// The ray starts at the touch's world point on the camera plane; Physics2D.Raycast follows
		// its direction and returns the first 2D collider on it.
		Ray ray = Camera.main.ScreenPointToRay(pos);

		if (Input.touchCount > 0)
		{
            // The hit is handled unless all three touch flags are set at once.
            if (!isTouch1 || !isTouch2 || !isTouch3)
            {
                
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                float NextPosX = 0;

                if (hit.collider != null)
                {
                    if (hit.collider.tag == "Enemy")
                    {
                        // Taps do nothing after game over or while the fury tutorial is showing
                        // (TutorialFuryAppear 1). Every tap that gets past this check adds to the
                        // TotalTap count.
                        if (!GameManager.current.isGameOver && PlayerPrefs.GetInt("TutorialFuryAppear") != 1)
                        {
                            PlayerPrefs.SetFloat("TotalTap", PlayerPrefs.GetFloat("TotalTap") + 1);
                            //*****Xử lý popup hướng dẫn*****
                            if (PlayerPrefs.GetInt("TutorialSaveKingAppear") == 1)
                            {
                                // While TutorialSaveKingAppear is 1, only a collider whose name
                                // contains "TutorialSave" responds. Tapping it moves the pointer
                                // off screen, advances the stage to 2, restores time, hides the
                                // popup and frees the enemies through AllEnemy.
                                if (hit.collider.name.Contains("TutorialSave"))
                                {
                                    GameObject fingerSave = GameObject.Find("FingerTapSave");
                                    if (fingerSave != null)
                                    {
                                        // The pointer is parked far off screen and stays active.
                                        fingerSave.transform.position = new Vector2(3000, 3000);
                                    }
                                    PlayerPrefs.SetInt("TutorialSaveKingAppear", 2);
                                    Time.timeScale = 1;
                                    GameManager.current.TutorialTapPopUpInGame.SetActive(false);
                                    AllEnemy();
                                }
                            }
                            else
                            {
                                if (!isFury)
                                {
                                    isAttack = true;


                                    // Advances the cycle first, so the values run 1 to 4 and wrap
                                    // to 1 after 4.
                                    if (soundNum < 4)
                                    {
                                        soundNum++;
                                    }
                                    else
                                    {
                                        soundNum = 1;
                                    }

                                    // The sound is found by child name under the SoundManager
                                    // object, so children TwinKnifeAtt1 to TwinKnifeAtt4 must
                                    // exist.
                                    SoundManager.transform.Find("TwinKnifeAtt" + soundNum).GetComponent<AudioSource>().Play();




                                    // Damage lands before the move and the animation;
                                    // DamageCurrent already includes any full-set bonus.
                                    hit.collider.gameObject.GetComponent<Enemy>().ApplyDame(DamageCurrent);

                                    //Execute normal attack animation
                                    if (hit.collider.gameObject.GetComponent<Enemy>().SetAni < 6)
                                    {
                                        // SetAni below 6 is used as is and larger values are
                                        // capped at 5, so the animation name never goes above
                                        // index 5.
                                        attackIndex = hit.collider.gameObject.GetComponent<Enemy>().SetAni;
                                    }
                                    else
                                    {
                                        attackIndex = 5;
                                    }

                                    // Attack index 1 lands 3 units from the enemy and spawns
                                    // effect[0]. Every other index lands 1 unit away and spawns
                                    // SlashEffect[0] 2 units above the enemy.
                                    if (attackIndex == 1)
                                    {
                                        // An enemy with x > 0 is approached from its left with the
                                        // character facing right. Otherwise the character lands on
                                        // its right side, mirrored. Example: an enemy at x = 4
                                        // gives NextPosX = 1.
                                        if (hit.collider.transform.position.x > 0)
                                        {
                                            NextPosX = hit.collider.transform.position.x - 3f;
                                            transform.localRotation = Quaternion.identity;

                                        }
                                        else
                                        {
                                            NextPosX = hit.collider.transform.position.x + 3f;
                                            transform.localRotation = flippedRotation;
                                        }

                                        //Choose between VFX

                                        indexEffect = 0;
                                        GameObject ef = spawnEffectParticle();

                                        // Replaces the position spawnEffectParticle gave the
                                        // clone, placing it at the landing x and 1 unit above the
                                        // enemy.
                                        ef.transform.position = new Vector3(NextPosX, hit.collider.transform.position.y + 1f, hit.collider.transform.position.z);
                                    }
                    else
                    {
                                        // Example: attack index 2 on an enemy at x = 3 gives
                                        // NextPosX = 2.
                                        if (hit.collider.transform.position.x > 0)
                                        {
                                            NextPosX = hit.collider.transform.position.x - 1f;
                                            transform.localRotation = Quaternion.identity;
                                            GameObject slash = Instantiate(SlashEffect[0]);
                                            slash.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 2f, hit.collider.transform.position.z);

                                        }
                                        else
                                        {
                                            // Example: an enemy at x = -2 gives NextPosX = -1, and
                                            // the character is mirrored to face it.
                                            NextPosX = hit.collider.transform.position.x + 1f;


                                            GameObject slash = Instantiate(SlashEffect[0]);
                                            slash.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 2f, hit.collider.transform.position.z);
                                            transform.localRotation = flippedRotation;

                                        }

                                    }

                                    //Move to enemy position

                                    transform.position = new Vector2(NextPosX, hit.collider.transform.position.y);

                                    // For example, typeWeapon "Twin", attackIndex 2 and typeAni 1
                                    // give "Attack_Twin_2_1". That animation must exist in the
                                    // skeleton.
                                    string nameAni = "Attack_" + typeWeapon + "_" + attackIndex + "_" + typeAni;
                                    // isAttack was set above, so the animation plays once on track
                                    // 1 and the gate closes.
                                    setAni(nameAni);

                                    // isFinish serves both as the ParticleExamples index and as
                                    // the mana multiplier switch, so it must be a valid index.
                                    exampleIndex = hit.collider.gameObject.GetComponent<Enemy>().isFinish;

                                    AddMana(exampleIndex);

                                    GameObject par = spawnParticle();

                                    // The hit particle is placed half a unit above the enemy and
                                    // replaces the offset set in spawnParticle.
                                    par.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 0.5f, hit.collider.transform.position.z);
                                }
                                else
                                {
                                    // In fury mode both the menu and the camera shake, the king
                                    // attacks toward the enemy's side, and the enemy takes a fixed
                                    // 2000 damage whatever the weapon.
                                    menushake.StartShake(Shake.ShakeType.explosion);
                                    cameraShake.StartShake(Shake.ShakeType.explosion);
                                    //Effect in fury mode
                                    GameObject eff = Instantiate(effect[furyEffect(PlayerPrefs.GetString("KingSkin"), hit.collider.transform.position.x)]);
                                    // x > 0 counts as the right side here.
                                    if (hit.collider.transform.position.x > 0)
                                    {
                                        kingControl.KingAttackRight();
                                    }
                                    else
                                    {
                                        kingControl.KingAttackLeft();
                                    }
                                    eff.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, hit.collider.transform.position.z);
                                    // Fixed damage; DamageCurrent plays no part in fury hits.
                                    hit.collider.gameObject.GetComponent<Enemy>().ApplyDame(2000);
                                }
                            }
                        }
                    }
                }
            }
		}
    }

    //Xử lí trạng thái của king
    private int furyEffect(string Kingname, float posEne)
    {
        // Maps the saved king skin and the enemy side to an index into effect. The first case and
        // unknown skins give 2. The other three skins give one index for x < 0 and another
        // otherwise. Example: the second skin case with an enemy at x = -1 gives 3, and at x = 0
        // gives 8.
        switch (Kingname)
        {
            case "Han Dynasty":
                return 2;
            case "Cao Cao":
                if (posEne < 0)
                    return 3;
                else
                    return 8;

            case "Sun Quan":
                if (posEne < 0)
                    return 4;
                else
                    return 6;

            case "Liu Bei":
                if (posEne < 0)
                    return 5;
                else
                    return 7;
            default:
                return 2;
        }
    }
    /// <summary>
    /// Enters fury by tapping a Fury-tagged collider. It disables that collider so it cannot fire
    /// again, empties mana and the bar, hides the king's second child, and starts the timed end.
    /// Unlike UseFuryButton, it starts no ReduceMana drain.
    /// </summary>
    private void TouchKingToFury()
    {
        //Ghi nhận vị trí chạm điện thoại
        Vector3 pos = posTou[indexPos];
        Ray ray = Camera.main.ScreenPointToRay(pos);

        //Tiến hành thi hành lệnh theo số lượng touch
        if (Input.touchCount > 0)
        {
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Fury")
                {
                    hit.collider.GetComponent<BoxCollider2D>().enabled = false;
                    fullMana = false;
                    currentMana = 0;
                    energyBar.ValueF = 0;
                    // The king's second child holds the ParticleSystem that AddMana starts when
                    // mana is full; GetChild(1) requires the king to have at least two children.
                    GameObject chuoiKiemobj = kingControl.transform.GetChild(1).gameObject;
                    if (chuoiKiemobj != null)
                    {
                        chuoiKiemobj.SetActive(false);
                    }
                    // Fury speeds up the whole game by 20 percent; DestroyFuryEffect sets it back
                    // to 1.
                    Time.timeScale = 1.2f;
                    // Started by name so that ResetGame can stop it with
                    // StopCoroutine("DestroyFuryEffect").
                    StartCoroutine("DestroyFuryEffect", FuryTime);
                    isFury = true;

                    SoundManager.transform.Find("Fury").GetComponent<AudioSource>().Play();

                    Debug.Log("FURY");
                }
            }
        }
    }

    /// <summary>
    /// Starts fury from the button: the king enters fury, the button locks until mana refills, mana
    /// resets, effects hide, time speeds up, the end is timed, the bar drain starts, and the
    /// character leaves the screen.
    /// </summary>
    public void UseFuryButton()
    {
        PlayerPrefs.SetInt("TutorialFury", 1);
        kingControl.KingFury();
        // Stays locked until AddMana sees full mana again, AllEnemy re-enables it, or ResetGame
        // keeps it off.
        furyButton.GetComponent<Selectable>().interactable = false;
        fullMana = false;
        currentMana = 0;
        GameObject chuoiKiemobj = kingControl.transform.GetChild(1).gameObject;
        if (chuoiKiemobj != null)
        {
            chuoiKiemobj.SetActive(false);
        }

        FuryShiny.SetActive(false);
        Time.timeScale = 1.2f;
        StartCoroutine("DestroyFuryEffect", FuryTime);
        isFury = true;
        // Drains the bar visibly over the fury period, while currentMana is already 0.
        StartCoroutine(ReduceMana());

        SoundManager.transform.Find("Fury").GetComponent<AudioSource>().Play();

        Debug.Log("FURY");

        //Đưa nhân vật ra khỏi màn hình khi dùng Fury
        CharPosOutScreen();
        //Disable popup hướng dẫn fury
        if (PlayerPrefs.GetInt("TutorialFury") == 0)
        {
            PlayerPrefs.SetInt("TutorialFury", 1);
        }
        // Stage 1 means the fury tutorial popup is on screen; this moves it to stage 2 and hides
        // it, which also ends the tap block in TouchEnemy.
        if (PlayerPrefs.GetInt("TutorialFuryAppear") == 1)
        {
            PlayerPrefs.SetInt("TutorialFuryAppear", 2);
            TutorialFury.SetActive(false);
        }
    }

    //Xử lí trạng thái của King

    private IEnumerator DestroyFuryEffect(float timeDestroy)
    {
        // WaitForSeconds uses scaled time, so the 1.2 time scale shortens the real wait.
        yield return new WaitForSeconds(timeDestroy);

        // After game over the character stays where it is and is not returned to the play
        // position.
        if (!GameManager.current.isGameOver)
        {
            CharPosWhenPlay();
        }
        Time.timeScale = 1f;
        isFury = false;
        StopCoroutine(ReduceMana());
        // The king goes back to idle whatever the game-over state is.
        kingControl.KingIdle();
        energyBar.ValueF = 0;

        SoundManager.transform.Find("Fury").GetComponent<AudioSource>().Stop();
    }
    /// <summary>
    /// Adds manaPerKil for isFinish 0 and twice that otherwise, but only while mana is below max.
    /// Example with manaPerKil 1 and maxMana 300: at 299 a hit brings mana to 300 and the bar to 1.
    /// Only the next hit enters the full branch, which clamps mana and unlocks fury.
    /// </summary>
    private void AddMana(int suffix)
    {
        float manaObjGet = 0;
        if (suffix == 0)
        {
            manaObjGet = manaPerKil;
        }

        else
        {
            manaObjGet = manaPerKil * 2;
        }


        if (currentMana < maxMana)
        {


            currentMana += manaObjGet;

            energyBar.ValueF = currentMana / maxMana;
        }
        else
        {
            currentMana = maxMana;
            // fullMana makes the unlock run once per fill, not on every later hit.
            if (kingControl != null && !fullMana)
            {
                furyButton.GetComponent<Selectable>().interactable = true;

                // The shine is moved onto the chuoikiem object's position.
                FuryShiny.SetActive(true);
                FuryShiny.transform.position = chuoikiem.transform.position;

                indexEffect = 1;
                GameObject chuoiKiemobj = kingControl.transform.GetChild(1).gameObject;
                if (chuoiKiemobj != null)
                {
                    chuoiKiemobj.SetActive(true);
                    chuoiKiemobj.GetComponent<ParticleSystem>().Play();
                }

            }
            //Xử lý hướng dẫn fury
            if (PlayerPrefs.GetInt("TutorialFury") == 0 && PlayerPrefs.GetInt("TutorialSaveKingAppear")!=0)
            {
                TutorialFury.SetActive(true);
                GameObject TutorialHand = TutorialFury.transform.GetChild(0).gameObject;
                if(TutorialHand != null)
                {
                    Debug.Log(TutorialHand.name);
                    // Points the tutorial hand, the popup's first child, at the mana bar.
                    TutorialHand.transform.position = energyBar.transform.position;
                }
                Time.timeScale = 0;
                PlayerPrefs.SetInt("TutorialFuryAppear", 1);
            }
            // Set even when kingControl is null, which keeps the unlock block from running later.
            fullMana = true;
        }
    }
    /// <summary>
    /// Every 0.25 scaled seconds it removes 0.25 / FuryTime from the bar, so a full bar empties
    /// over FuryTime. Example: FuryTime 30 gives about 0.0083 per step and 120 steps. Once the bar
    /// reaches 0 it waits a frame at a time until isFury clears.
    /// </summary>
    IEnumerator ReduceMana()
    {
        while(isFury)
        {
            if(energyBar.ValueF > 0)
            {
                float reduceMana = 0.25f / FuryTime;
                energyBar.ValueF -= reduceMana;
                yield return new WaitForSeconds(0.25f);
            }
            else
            {
                yield return null;
            }
           
        }
    }

    /// <summary>
    /// Hides the fury shine and the king's second child without touching mana or fury state.
    /// </summary>
    public void DisableFuryEffect()
    {
        FuryShiny.SetActive(false);
        GameObject chuoiKiemobj = kingControl.transform.GetChild(1).gameObject;
        if (chuoiKiemobj != null)
        {
            chuoiKiemobj.SetActive(false);
        }
    }
    /// <summary>
    /// Track 1 plays on top of the looping idle on track 0, and the false argument plays the attack
    /// once.
    /// </summary>
    private void setAni(string nameAni)
	{

		if(isAttack)
		{
            CharAni.state.SetAnimation(1, nameAni, false);
            isAttack = false;
        }
    }

    /// <summary>
    /// Waits 0.02 scaled seconds before playing the attack on track 1. It checks isAttack but
    /// leaves it set.
    /// </summary>
    private IEnumerator delaySetAni(string nameAni)
    {
        yield return new WaitForSeconds(0.02f);

        if (isAttack)
        {

            CharAni.state.SetAnimation(1, nameAni, false);
        }
    }

    /// <summary>
    /// Clones ParticleExamples[exampleIndex] and activates it and each direct child. The y offset
    /// comes from the first table key that the clone's name starts with; Instantiate names a clone
    /// after its prefab with "(Clone)" appended, so a prefix match works. Names not in the table
    /// get 0.
    /// </summary>
    GameObject spawnParticle()
    {
        GameObject obj = Instantiate(ParticleExamples[exampleIndex]);

        obj.SetActive(true);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(true);
        }

        //hardcoding particles offset
        float yOffset = 0;
        foreach (var dict in ParticlesYOffsetD)
        {
            if (obj.name.StartsWith(dict.Key))
            {
                yOffset = dict.Value;
                break;
            }
        }
        obj.transform.position = new Vector3(0, yOffset, 0);

        return obj;
    }

    /// <summary>
    /// Does the same as spawnParticle but uses the effect array with indexEffect.
    /// </summary>
    GameObject spawnEffectParticle()
    {
        GameObject obj = Instantiate(effect[indexEffect]);

        obj.SetActive(true);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(true);
        }

        //hardcoding particles offset
        float yOffset = 0;
        foreach (var dict in ParticlesYOffsetD)
        {
            if (obj.name.StartsWith(dict.Key))
            {
                yOffset = dict.Value;
                break;
            }
        }
        obj.transform.position = new Vector3(0, yOffset, 0);

        return obj;
    }

	/* Public Function */
    public void ResetGame()
    {
        // Prepares a new round: clears touch and fury state, mana and the bar, locks the fury
        // button, reloads the weapon fields, resets the score and returns to the idle pose in the
        // play position.
        isTouch1 = false;
        isTouch2 = false;
        isTouch3 = false;
        // kingControl is refreshed from the King-tagged object and keeps its old value when none
        // is found.
        GameObject kingObj = GameObject.FindWithTag("King");
        if (kingObj != null)
        {
            kingControl = kingObj.GetComponent<KingController>();
        }
        FuryShiny.SetActive(false);
        // This only stops the coroutine because it was started by name.
        StopCoroutine("DestroyFuryEffect");
        isFury = false;
        fullMana = false;
        currentMana = 0;
        energyBar.ValueF = 0;
        furyButton.GetComponent<Selectable>().interactable = false;

        // The weapon fields are copied from ItemManager's current state; nothing is reloaded here.
        nameWeapon = ItemManager.current.nameWeapon;
        typeAni = ItemManager.current.typeAni;
        typeWeapon = ItemManager.current.typeWeapon;

        Score = 0;
        isAttack = false;

        // Any type other than "Twin" gets the single idle, with no idle number appended, unlike
        // SetUpForPlayer.
        if (ItemManager.current.typeWeapon == "Twin")
        {
            CharAni.state.SetAnimation(0, "Idle_Twin", true);

        }
        else
        {
            CharAni.state.SetAnimation(0, "Idle_Single", true);

        }
        CharPosWhenPlay();
        
    }

    /// <summary>
    /// Loads the weapon into ItemManager and caches its name and types. getLevelWeapon then sets
    /// damage and price. The attachments are named "&lt;name&gt;_R_&lt;level&gt;" and
    /// "&lt;name&gt;_L_&lt;level&gt;", so "Dagger" at level 3 gives "Dagger_R_3", which must be in
    /// the id lists. Last come the idle animation, the full-set check and the item panel, which
    /// shows Locked or Unlocked from "&lt;weapon&gt;Unlock".
    /// </summary>
    public void SetUpForPlayer(string _NameWeapon)
    {
        ItemManager.current.LoadWeapons(_NameWeapon);

        nameWeapon = ItemManager.current.nameWeapon;
        typeAni = ItemManager.current.typeAni;
        typeWeapon = ItemManager.current.typeWeapon;

        getLevelWeapon(_NameWeapon);

        if (ItemManager.current.typeWeapon == "Twin")
        {
            enableTwin(nameWeapon + "_R_" + LevelWeapon, nameWeapon + "_L_" + LevelWeapon);

        }
        else
        {
            enableSingle(nameWeapon + "_R_" + LevelWeapon);

        }
        // typeIdle counts from 0 while the animation names count from 1: typeIdle 0 with type
        // "Twin" gives "Idle_Twin1".
        int indexIdle = ItemManager.current.typeIdle + 1;
        CharAni.state.SetAnimation(0, "Idle_" + ItemManager.current.typeWeapon + indexIdle, true);
        CheckFullSet();
        //Check if the current weapon is locked
        if (PlayerPrefs.GetInt(_NameWeapon + "Unlock") == 1)
        {
            UIManager.current.DisplayItemInformation(nameWeapon, ItemManager.current.nameChar, Damage.ToString(), "Unlocked",LevelWeapon);
        }
        else
        {
            UIManager.current.DisplayItemInformation(nameWeapon, ItemManager.current.nameChar, Damage.ToString(), "Locked",LevelWeapon);
        }
    }

    /// <summary>
    /// Loads one costume piece of the given kind, sets its slot and refreshes the set bonus. The
    /// panel shows damage "0" and level "1". With an unknown kind no piece loads and the panel gets
    /// empty names.
    /// </summary>
    public void SetUpItemPlayer(string idItem, string kind)
    {
        string nameChar = string.Empty;
        string nameFashion = string.Empty;
        switch (kind)
        {
            case "Head":
                ItemManager.current.LoadHeads(idItem);
                nameChar = ItemManager.current.nameHeadChar;
                nameFashion = ItemManager.current.nameHead;
                enableHead(ItemManager.current.nameHeadChar);
                break;
            case "Body":
                ItemManager.current.LoadBodies(idItem);
                nameChar = ItemManager.current.nameBodyChar;
                nameFashion = ItemManager.current.nameBody;
                enableBody(ItemManager.current.nameBodyChar);
                break;
            case "Shoes":
                ItemManager.current.LoadShoes(idItem);
                nameChar = ItemManager.current.nameShoesChar;
                nameFashion = ItemManager.current.nameShoes;
                enableShoes(ItemManager.current.nameShoesChar);
                break;
            default:
                break;
        }
        CheckFullSet();
        if (PlayerPrefs.GetInt(idItem + "Unlock") == 1)
        {
            UIManager.current.DisplayItemInformation(nameFashion, nameChar, "0", "Unlocked","1");
        }
        else
        {
            UIManager.current.DisplayItemInformation(nameFashion, nameChar, "0", "Locked","1");
        }
    }
    /// <summary>
    /// The level is the last character of the weapon name, so "Dagger Level 3" gives "3", then
    /// damage3 and price3. Other characters leave Damage and PriceWeapon as they were.
    /// DamageCurrent is worked out again either way.
    /// </summary>
    void getLevelWeapon(string _Name_Weapon)
    {
        // Runs first so that plusDamage is current before DamageCurrent is computed below.
        CheckFullSet();

        LevelWeapon = _Name_Weapon[_Name_Weapon.Length - 1].ToString();

        switch (LevelWeapon)
        {
            case "1":
                Damage = ItemManager.current.damage1;
                PriceWeapon = ItemManager.current.price1;
                break;

            case "2":
                Damage = ItemManager.current.damage2;
                PriceWeapon = ItemManager.current.price2;
                break;

            case "3":
                Damage = ItemManager.current.damage3;
                PriceWeapon = ItemManager.current.price3;
                break;

            case "4":
                Damage = ItemManager.current.damage4;
                PriceWeapon = ItemManager.current.price4;
                break;

            case "5":
                Damage = ItemManager.current.damage5;
                PriceWeapon = ItemManager.current.price5;
                break;

            default:
                break;
        }
        DamageCurrent = Damage + plusDamage;
        UIManager.current.setDamageText();
    }

    public bool isFullSet = false;
    private int countSet = 0;
    /// <summary>
    /// A full set means the head, body and shoes set keys all equal the weapon's set key, and that
    /// key is neither "Default" nor empty; a full set gives a bonus of 100. Example: the weapon,
    /// head and body are set A and the shoes set B, so countSet ends at 2 and no bonus applies.
    /// </summary>
    public void CheckFullSet()
    {
        countSet = 0;
        isFullSet = false;
        string setWeapon = PlayerPrefs.GetString("SetFullWeapon");
        string setHead = PlayerPrefs.GetString("SetFullHead");
        string setBody = PlayerPrefs.GetString("SetFullBody");
        string setShoes = PlayerPrefs.GetString("SetFullShoes");
        if (setWeapon != "Default" && setWeapon != string.Empty)
        {
            List<string> showSetItem = new List<string>(new string[] { setHead, setBody, setShoes });
            foreach (string set in showSetItem)
            {
                if (set == setWeapon)
                {
                    countSet++;
                    if (countSet == 3)
                    {
                        isFullSet = true;
                    }
                    else
                    {
                        isFullSet = false;
                    }
                }
            }
        }
        
        if (isFullSet)
        {
            plusDamage = 100;
        }
        else
        {
            plusDamage = 0;
        }
        // The shown damage follows the bonus at once, not only at the next weapon set-up.
        DamageCurrent = Damage + plusDamage;
        UIManager.current.setDamageText();
    }
    public void CharPosWhenPlay()
    {
        // The play pose sits at the bottom centre at scale 0.6, facing right; DestroyFuryEffect
        // and ResetGame use it.
        transform.position = new Vector3(0, -1.5f, transform.position.z);
        transform.localScale = new Vector3(0.6f , 0.6f, 0.6f);
        transform.localRotation = Quaternion.identity;
    }

    public void CharPosWhenGoShop()
    {
        // The shop spot uses the same spot as the main menu but a smaller scale and leaves
        // rotation alone.
        transform.position = new Vector3(-4.65f, 0.31f, transform.position.z);
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }



    public void CharPosAtPopup()
    {
        transform.position = new Vector3(0f, -1f, transform.position.z);
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }


    public void CharPosMainMenu()
    {
        // The rotation is reset because attacks may have left the character mirrored.
        transform.localRotation = Quaternion.identity;
        transform.position = new Vector3(-4.65f, 0.31f, transform.position.z);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    //Xử lý đưa character ra khỏi màn hình
    public void CharPosOutScreen()
    {
        // Moves the character far above the view while the king fights in fury; ghosting is turned
        // off first so no trail is left along the jump.
        ghost.ghostingEnabled = false;
        transform.position = new Vector3(-4.65f, 50f, transform.position.z);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    public void CharPosCustom(float x, float y, float scale)
    {
        // The z position is kept, so callers set only the 2D placement and a uniform scale.
        transform.position = new Vector3(x, y,transform.position.z);
        transform.localRotation = Quaternion.identity;

        transform.localScale = new Vector3(scale,scale,scale);
    }
    public void LoseGame()
    {
        // Plays the lose animation for the current weapon type once, on the idle track.
        CharAni.state.SetAnimation(0, "Loser_" + ItemManager.current.typeWeapon, false);
    }
}
