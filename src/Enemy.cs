/*
 * Drives one enemy soldier or boss. It walks toward a point beside the King, takes taps as damage,
 * and then either dies or reaches the King and ends the match. Start picks the approach point and
 * the Spine skin, and FixedUpdate moves the enemy. KingController's trigger calls PrepareAttack,
 * which one second later runs WaitAttackKing; that loses the game unless Hp has dropped to zero.
 * ApplyDame handles each tap: it goes through two tutorial stages kept in PlayerPrefs flags, and
 * otherwise into Die or NotDie. Shared state lives in PlayerPrefs counters and in the GameManager
 * and PlayerController singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Points per hit are this value times the hit count so far, so with 50 the third hit adds 150.
    /// </summary>
    public float ScoreBasic = 50f;
    /// <summary>
    /// World units per second used by FixedUpdate. Setting it to 0 freezes the enemy, and NotDie
    /// resets it to 1 rather than to this starting value.
    /// </summary>
    public float Speed = 1.8f;
    public float SpeedNormal = 1f;
    public float SpeedFury = 0.5f;
    /// <summary>
    /// ApplyDame reduces this outside the tutorials, and at 0 or below the enemy dies.
    /// WaitAttackKing only carries out the attack while it is above 0.
    /// </summary>
    public float Hp = 100;
    /// <summary>
    /// Delay passed to Destroy. Die overwrites it: 1.1 in fury, 1.5 for a combo finish, 2 for fewer
    /// than ten taps.
    /// </summary>
    public float timeDestroy = 2f; //Time to Destroy when dead;

    private GameObject King;
    /// <summary>
    /// Start sets this one unit beside the King on each axis, on the side the enemy came from.
    /// </summary>
    public Vector3 targetPosition;
    public Transform targetTutorial;
    /// <summary>
    /// Taps received since the object was last enabled. It drives score, hit sounds, animation
    /// choice and the ten-tap combo.
    /// </summary>
    private float countHit=0;


    /// <summary>
    /// The cast applies to countHit + 1 before the integer division, so the third hit gives 4 / 2 =
    /// 2 and the fourth gives 5 / 2 = 2.
    /// </summary>
    public int SetAni;
    /// <summary>
    /// Guards the kill counters in ApplyDame, so further taps on an enemy that is already dying are
    /// not counted again.
    /// </summary>
    private bool isDie=false;
    /// <summary>
    /// Once true, FixedUpdate stops moving the enemy.
    /// </summary>
    private bool isGameOver = false;

    private SkeletonAnimation EnemyAni;

    private string attackPose = "Attack_Single_1_1";
    private string MovePose = "Walk";
    private string MovePoseBoss = "Walk_Boss1";
    private string hitPose = "Hit_1";
    private string CelePose = "Victory_1";
    private string ExitPose = "Victory_2";
    private string DeadPose1 = "Dead_1";
    private string DeadPose2 = "Dead_2";
    [SpineEvent]
    public string SitEvent = "Sit";
    public string DieEvent = "Die";
    private string BeforeDeathPose = "Before Death";
    private string BeforeAttackKing = "Before_Attack";
    private string HitFirstPose = "Hit_First";
    /// <summary>
    /// The last entry is the boss weapon. Regular soldiers pick only from the first two.
    /// </summary>
    private string[] weapon = { "Stick_R", "Sword_R","Sword_R_Boss1" };

    /// <summary>
    /// Holds the costume skin name set in SetSkinForEnemy. ApplyDame compares it to choose which
    /// kill counter to raise.
    /// </summary>
    private string kindEnemy = string.Empty;

    [HideInInspector]
    public int isFinish = 0;

    private GameObject SoundManager;    
    private bool isReachTutorialTarget;


    void Awake()
    {
        // These are looked up once. Later calls assume a SoundManager object and a King-tagged
        // object exist in the scene.
        EnemyAni = GetComponent<SkeletonAnimation>();
        SoundManager = GameObject.Find("SoundManager");
        King = GameObject.FindGameObjectWithTag("King");
    }

    void OnEnable()
    {
        // While the finish tutorial is pending, the enemy switches to Idle shortly after being
        // enabled instead of walking.
        if (PlayerPrefs.GetInt("TutorialTapToFinish") == 0)
        {
            StartCoroutine(delayWalk());
            isReachTutorialTarget = false;
        }       
        // Per-use state is reset here because the object can be disabled and enabled again, as
        // delayDieTuto2 does.
        countHit = 0;
        isFinish = 0;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    IEnumerator delayWalk()
    {
        yield return new WaitForSeconds(0.1f);
        EnemyAni.state.SetAnimation(0, "Idle", true);
    }

    /// <summary>
    /// Reacts to events keyed in the Spine animations. Sit chains the before-death pose, Attack
    /// plays the attack sound, and Die plays the first dead pose once the finish tutorial is done.
    /// </summary>
    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.Name == SitEvent)
        {
            EnemyAni.state.SetAnimation(0, BeforeDeathPose, false);
        }

        if (e.Data.Name == "Attack")
        {
            SoundManager.transform.Find("EnemyAttack").GetComponent<AudioSource>().Play();
        }

        if (e.Data.Name == DieEvent && PlayerPrefs.GetInt("TutorialTapToFinish") != 0)
        {
            EnemyAni.state.SetAnimation(0, DeadPose1, false);
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // With no King-tagged object, the enemy keeps its inspector target and has no skin set
        // here, but the event handler is still attached.
        if (King != null)
        {
            //Flip the enemy rotation to opposite direction -> Attack from behind
            if(transform.position.x < 0)
            {
                // An enemy left of centre is mirrored to face right. For example, spawning at x =
                // -3 with the King at x = 0 gives target x = -1, stopping one unit short on that
                // side.
                transform.localScale = new Vector2(-1 * transform.localScale.x, transform.localScale.y);
                targetPosition.x = King.transform.position.x - 1;
            }
            else
            {
                targetPosition.x = King.transform.position.x + 1;
            }
            
            
            // The same rule applies vertically: above centre targets one unit above the King,
            // otherwise one unit below.
            if (transform.position.y > 0)
            {
                targetPosition.y = King.transform.position.y + 1;
            }
            else
            {
                targetPosition.y = King.transform.position.y - 1;
            }

            // Keeps the enemy's own depth, so MoveTowards only changes x and y.
            targetPosition.z = transform.position.z;

            string ForceSkin = PlayerPrefs.GetString("EnemySkin");

            // Falls back to the default faction when no enemy skin has been stored from the
            // selection screen.
            if(ForceSkin == string.Empty)
            {
                ForceSkin = "Yellow Scarves";
            }

            SetSkinForEnemy(ForceSkin);  
        }

        //Event trigger
        EnemyAni.state.Event += HandleEvent;
    }

    /// <summary>
    /// Bosses are recognised by Boss1 to Boss4 in the object name and get the boss weapon and boss
    /// walk. Every other enemy gets the faction costume, a random non-boss weapon and the normal
    /// walk. Skin names are Enemy_Costume_ followed by the faction or boss.
    /// </summary>
    void SetSkinForEnemy(string ForceArmyName)
    {
        string ForceArmy = string.Empty;

     
        if (gameObject.name.Contains("Boss1"))
        {
            ForceArmy = "Enemy_Costume_" + "Boss1";
            EnemyAni.skeleton.SetAttachment("Single_R", weapon[weapon.Length - 1]);

            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }else if (gameObject.name.Contains("Boss2"))
        {
            ForceArmy = "Enemy_Costume_" + "Boss2";
            EnemyAni.skeleton.SetAttachment("Single_R", weapon[weapon.Length - 1]);

            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }
        else if (gameObject.name.Contains("Boss3"))
        {
            ForceArmy = "Enemy_Costume_" + "Boss3";
            EnemyAni.skeleton.SetAttachment("Single_R", weapon[weapon.Length - 1]);

            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }
        else if (gameObject.name.Contains("Boss4"))
        {
            ForceArmy = "Enemy_Costume_" + "Boss4";
            EnemyAni.skeleton.SetAttachment("Single_R", weapon[weapon.Length - 1]);

            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }
        else
        {
            ForceArmy = "Enemy_Costume_" + ForceArmyName;
            //Random weapon
            EnemyAni.skeleton.SetAttachment("Single_R", weapon[Random.Range(0, weapon.Length-1)]);

            EnemyAni.state.SetAnimation(0, MovePose, true);
        }

        kindEnemy = ForceArmy;
        EnemyAni.skeleton.SetSkin(ForceArmy);
    }

    /// <summary>
    /// Moves every Enemy-tagged object to layer 2, Unity's built-in Ignore Raycast layer.
    /// PrepareAttack then returns this enemy to layer 0, so it is the one left to tap. The fury
    /// button is disabled for this pause.
    /// </summary>
    void AllEnemy()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Enemy");

        if (gameObjects.Length > 0)
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].layer = 2;
            }
        }

        if (PlayerController.current.furyButton.GetComponent<Selectable>().interactable == true)
        {
            PlayerController.current.furyButton.GetComponent<Selectable>().interactable = false;
        }
    }
    
    /// <summary>
    /// Prepare before attack the king, after that call WaitAttackKing();
    /// </summary>
    public void PrepareAttack()
    {
        //Pause game and highlight enemy // Save King time -------------------------------------------------------

        if (PlayerPrefs.GetInt("TutorialSaveKingAppear") == 0){
            // Appending TutorialSave makes the name contain Tutorial, which stops FixedUpdate from
            // moving this enemy any further.
            gameObject.name = gameObject.name + "TutorialSave";
            AllEnemy();

            GameObject finger = GameObject.Find("FingerTapSave");
            if(finger != null)
            {
                finger.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f);
            }
            GameManager.current.SetStartGame("SAVE KING WHEN HE NEED HELP!\n TAP ENEMY WHOM HAVE ARROW",1, false);
            PlayerPrefs.SetInt("TutorialSaveKingAppear", 1);
            gameObject.layer = 0; //Default -> Can hit enemy
            // Pauses the game. WaitAttackKing's WaitForSeconds runs on scaled time, so the attack
            // countdown also waits until the time scale is restored.
            Time.timeScale = 0;
        }
        //Pause game and highlight enemy // Save King -------------------------------------------------------

        SoundManager.transform.Find("AlertEnemyAttack").GetComponent<AudioSource>().Play();
        // Stops walking while the wind-up animation plays.
        Speed = 0;
        EnemyAni.state.SetAnimation(0, BeforeAttackKing, false);
        King.GetComponent<KingController>().KingAlert();
        // Child index 2 is used as the direction arrow, so the prefab's child order has to keep it
        // in that slot.
        GameObject ArrowDirect = transform.GetChild(2).gameObject;
        if (ArrowDirect != null)
        {
            ArrowDirect.SetActive(true);
        }
        // The attack is decided one second later, which leaves that second for the player to kill
        // this enemy.
        StartCoroutine(WaitAttackKing());       
    }

    //Wait 1 sec to attack the king
    IEnumerator WaitAttackKing()
    {
        yield return new WaitForSeconds(1);
        //Attack Animation-------------
        if (Hp > 0 && !GameManager.current.isGameOver)
        {          
            //Tag winner
            gameObject.tag = "Winner";

            GameObject ArrowDirect = transform.GetChild(2).gameObject;
            if (ArrowDirect != null)
            {
                ArrowDirect.SetActive(false);
            }
            // Setting this flag stops KingController's trigger from starting further attacks.
            GameManager.current.isGameOver = true;
            GameManager.current.updateTimer = false;
            
            PlayerPrefs.SetFloat("TotalTimePlay", GameManager.current.TotalTime - 1);
            // Restores normal time in case the save-the-King tutorial paused it.
            Time.timeScale = 1;
            PlayerController.current.LoseGame();
            // This runs after the retag to Winner above, so kingIsAttacked's celebrate-and-destroy
            // pass over Enemy-tagged objects skips this enemy; it destroys itself below instead.
            King.GetComponent<KingController>().kingIsAttacked();

            //Play die animation base on the RIGHT or LEFT
            if(gameObject.transform.position.x > 0)
            {
                // The King's fall direction follows the attacker's side: true for an enemy right
                // of centre.
                King.GetComponent<KingController>().KingDie(true);
            }else
            {
                King.GetComponent<KingController>().KingDie(false);
            }

            TrackEntry attack = EnemyAni.state.SetAnimation(0, attackPose, false);

            // Slides onto the King over one second while the attack animation plays.
            StartCoroutine(MoveToPosition(transform, King.transform.position, 1));
            
            isGameOver = true; //No Hit

            // The 4.5 s matches the delay kingIsAttacked gives the other enemies and
            // KingController's game-over wait.
            Destroy(gameObject, 4.5f);
            
            yield return new WaitForSpineAnimationComplete(attack);
            // Once the attack animation completes, the enemy is placed exactly on the King before
            // the exit pose.
            transform.position = King.transform.position;
            EnemyAni.state.SetAnimation(0, ExitPose, false);
        }
    }

    /// <summary>
    ///No need to wait 1 sec to attack the king
    /// </summary>
    public void Attack()
    {
        //Attack Animation-------------
        isGameOver = true;
        // Unlike WaitAttackKing, this does not end the match or move the enemy. It only animates,
        // alerts the King and removes the enemy after 5 s.
        EnemyAni.state.SetAnimation(0, attackPose, false);
        King.GetComponent<KingController>().KingAlert();


        //Stand still and exit animation
        EnemyAni.state.AddAnimation(0, ExitPose, false, 2);

        //Disappear
        Destroy(this.gameObject,5);
    }

    //Move towards king smoothly
    public IEnumerator MoveToPosition(Transform transform, Vector2 Targetposition, float timeToMove)
    {
        // Lerps over timeToMove seconds of scaled time. Vector2.Lerp clamps t past 1, so the last
        // frame lands on the target; with timeToMove 1 at 60 fps, t grows by about 0.0167 per
        // frame. Assigning a Vector2 to position sets z to 0.
        var currentPos = transform.position;
        var t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime / timeToMove;
            transform.position = Vector2.Lerp(currentPos, Targetposition, t);
            yield return null;
        }
    } 

    /// <summary>
    /// Enemies stand still while either tutorial flag is 0 and they are alive. They also stay put
    /// when their name contains Tutorial or the match outcome is decided. Otherwise they walk
    /// toward targetPosition, and inside FixedUpdate Time.deltaTime returns the fixed step.
    /// </summary>
    void FixedUpdate()
    {
        //Tutorial enemies stay in place
        if ((PlayerPrefs.GetInt("TutorialTapToAttack") == 0 || PlayerPrefs.GetInt("TutorialTapToFinish") == 0) && Hp > 0)
        {
        }else if( !gameObject.name.Contains("Tutorial") && !isGameOver)
        {
            if (PlayerController.current.isFury)
            {
                // Fury slows enemies: with Speed 1.8 they move 1.5 units per second instead of
                // 1.8.
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * (Speed / 1.2f));
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);

            }
        }
        
    }

    //Play first hit
    public void ApplyDame(float dame)
    {
        // Counted first, so every branch below sees this tap included.
        countHit++;
        //Play hit Animation
        EnemyAni.state.SetAnimation(0, hitPose, false);

        SetAni = (int)(countHit + 1) / 2;        

        //Apply first hit in first game
        if (PlayerPrefs.GetInt("TutorialTapToAttack") == 0)
        {
            transform.GetChild(3).gameObject.SetActive(false); //First hit finger -> Dissappear finger
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;
            timeDestroy = 2f;
            // The flag becomes 1 here, so the stage-two check below also passes in this same call
            // and reports one hit to GameManager.
            PlayerPrefs.SetInt("TutorialTapToAttack", 1);
            // After one second, EnableTutorial2 swaps in the second tutorial enemy.
            StartCoroutine(EnableTutorial2());
        }

        // In the second tutorial stage, taps only count toward ten, with no Hp loss or score,
        // until the tenth tap finishes the enemy.
        if (PlayerPrefs.GetInt("TutorialTapToAttack") == 1 && PlayerPrefs.GetInt("TutorialTapToFinish") == 0)
        {
            GameManager.current.counHitTuto((int)countHit);

            if (countHit == 10)
            {
                transform.GetChild(3).gameObject.SetActive(false); //First hit finger -> Dissappear finger
                isFinish = 1;
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                SoundManager.transform.Find("Finish1").GetComponent<AudioSource>().Play();

                EnemyAni.state.SetAnimation(0, DeadPose2, false);

                GameManager.current.SetStartGame("VERY GOOD! NOW YOU CAN JOIN THE BATTLE!",1, true);
                // delayDieTuto2 then ends the tutorial and deactivates this enemy.
                StartCoroutine(delayDieTuto2());
            }
        }
        else
        {
            // In normal play each tap subtracts dame and adds ScoreBasic times the running hit
            // count.
            Hp -= dame;
            PlayerController.current.Score += ScoreBasic * countHit;

            if (Hp <= 0)
            {
                // isDie makes sure the kill is counted once even if taps keep arriving before the
                // destroy.
                if (!isDie)
                {
                    //Every enemy die, update the total killed number angain and again
                    isDie = true;
                    PlayerPrefs.SetFloat("KilledThisMatch", PlayerPrefs.GetFloat("KilledThisMatch") + 1);

                    // The counter follows the costume chosen in SetSkinForEnemy, so each boss is
                    // counted apart from regular soldiers.
                    if (kindEnemy == "Enemy_Costume_Boss1")
                    {
                        PlayerPrefs.SetFloat("boss1Killed", PlayerPrefs.GetFloat("boss1Killed") + 1);
                    }else if (kindEnemy == "Enemy_Costume_Boss2")
                    {
                        PlayerPrefs.SetFloat("boss2Killed", PlayerPrefs.GetFloat("boss2Killed") + 1);
                    }
                    else if (kindEnemy == "Enemy_Costume_Boss3")
                    {
                        PlayerPrefs.SetFloat("boss3Killed", PlayerPrefs.GetFloat("boss3Killed") + 1);
                    }
                    else if (kindEnemy == "Enemy_Costume_Boss4")
                    {
                        PlayerPrefs.SetFloat("boss4Killed", PlayerPrefs.GetFloat("boss4Killed") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetFloat("SoldierKilled", PlayerPrefs.GetFloat("SoldierKilled") + 1);
                    }
                }               

                Speed = 0;
                // Outside fury, Die also adds ScoreBasic * countHit. A kill on hit 3 therefore
                // adds 150 above and another 150 in Die.
                Die();
                
            }
            else
            {
                // An enemy that survives plays a hit reaction and then walks on.
                StartCoroutine(NotDie());
                
            }
        }
    }

    /// <summary>
    /// Waits 1.1 s for the finishing animation, then 2 s more with the war drum. It then marks the
    /// finish tutorial done, resets the skeleton pose for reuse and asks GameManager for the first
    /// real spawn.
    /// </summary>
    IEnumerator delayDieTuto2()
    {
        yield return new WaitForSeconds(1.1f); 
        GameManager.current.SetStartGame("ARE YOU READY ?",1f,true);
        SoundManager.transform.Find("WarDrum").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("TutorialTapToFinish", 1);
        EnemyAni.skeleton.SetToSetupPose();
        gameObject.SetActive(false);//Back to pool
        GameManager.current.RandomFirstSpawn();
    }

    void setTextStartGame()
    {
    }

    /// <summary>
    /// In fury the kill is instant, with a king-specific death and 1000 points. Otherwise the tenth
    /// tap plays the finishing pose and counts a finish combo, and fewer taps play a hit reaction
    /// and a sound. Both paths schedule Destroy with the chosen timeDestroy.
    /// </summary>
    void Die()
    {
        ///////////////////////If Fury -> Kill instant //////////////////////////////
        if (PlayerController.current.isFury)
        {
            PlayerController.current.Score += 1000; //FURY

            GetComponent<BoxCollider2D>().enabled = false; //Dont hit more than once
            GetComponent<CircleCollider2D>().enabled = false;
            timeDestroy = 1.1f;//Respawn faster 
            Speed = 0; //Stop running

            //Base on current king name, choose the right effect
            string effectName = furyEffect(PlayerPrefs.GetString("KingSkin"));
            //Play animation
            string DeadPoseFury = "Dead_" + effectName;
            // With the default case of furyEffect, this plays Dead_2.
            EnemyAni.state.SetAnimation(0, DeadPoseFury, false);

            Destroy(this.gameObject, timeDestroy); //Destroy
        }
        /////////////////////////////////////////////////////////////////////////////
        // NOT FURY
        else
        {
            // When countHit is above 10, neither branch runs and timeDestroy keeps its earlier
            // value.
            if (countHit == 10)
            {
                isFinish = 1;
                timeDestroy = 1.5f;//Respawn faster 
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                SoundManager.transform.Find("Finish1").GetComponent<AudioSource>().Play();
                //Add number finish combo
                PlayerPrefs.SetFloat("FinishCombo", PlayerPrefs.GetFloat("FinishCombo") + 1);

                EnemyAni.state.SetAnimation(0, DeadPose2, false);
            }
            else if(countHit < 10)
            {
                timeDestroy = 2f;//Delay Respawn

                isFinish = 0;
                //Hit animation
                if (countHit == 1)
                {
                    EnemyAni.state.SetAnimation(0, HitFirstPose, false);

                }
                else
                {
                    // Random.Range with int bounds excludes the upper one, so this plays Hit_1 or
                    // Hit_2.
                    EnemyAni.state.SetAnimation(0, "Hit_" + UnityEngine.Random.Range(1, 3), false);
                }
               


                // Hit sounds follow the tap number: taps 1 to 4 play Hit1 to Hit4, and tap 7 plays
                // Hit3 (7 - 4).
                if (countHit < 5)
                {
                    SoundManager.transform.Find("Hit" + countHit).GetComponent<AudioSource>().Play();
                }
                else
                {
                    SoundManager.transform.Find("Hit" + (countHit - 4)).GetComponent<AudioSource>().Play();
                }

            }            
            PlayerController.current.Score += ScoreBasic * countHit;
            Destroy(this.gameObject, timeDestroy); //Destroy
        }
    }

    /// <summary>
    /// Shows the ten-tap prompt a second after the first tutorial tap and swaps the active tutorial
    /// enemy.
    /// </summary>
    IEnumerator EnableTutorial2()
    {
        yield return new WaitForSeconds(1f);
        GameManager.current.SetStartGame("TAP 10 TIMES TO FINISH COMBO",0, false);

        GameManager.current.EnemyTutorial2.SetActive(true);
        GameManager.current.EnemyTutorial1.SetActive(false);
    }

    /// <summary>
    /// Maps the stored king skin to the suffix of the fury death animation. Any other name,
    /// including the default king, gives 2.
    /// </summary>
    string furyEffect(string Kingname)
    {
        switch (Kingname)
        {
            case "Cao Cao":
                return "Stone"; 
            case "Sun Quan":
                return "arrow"; 
            case "Liu Bei":
                return "Fire storm";
            default:
                return "2";
        }
    }

    void CountFinish()
    {
    }

    IEnumerator NotDie()
    {
        // Plays a hit reaction, then after it completes resumes walking at Speed 1. The walk is
        // the boss or soldier cycle chosen from the object name.
        TrackEntry track = EnemyAni.state.SetAnimation(0, "Hit_" + UnityEngine.Random.Range(1, 3), false);
        yield return new WaitForSpineAnimationComplete(track);
        Speed = 1; //Start running again

        if (gameObject.name.Contains("Boss1"))
        {
            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }
        else if (gameObject.name.Contains("Boss2") || gameObject.name.Contains("Boss3") || gameObject.name.Contains("Boss4"))
        {
            EnemyAni.state.SetAnimation(0, MovePoseBoss, true);
        }        
        else
        {
            EnemyAni.state.SetAnimation(0, MovePose, true);
        }
    }

    public void Celebrate()
    {
        //Celebrate Animation
        Speed = 0; //Stop running
        // KingController.kingIsAttacked calls this on every remaining enemy. The victory loop is
        // queued 0.5 s behind the current animation.
        EnemyAni.state.AddAnimation(0, CelePose, true, 0.5f);      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
