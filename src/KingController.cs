/*
 * Controls the in-game King: it applies the saved king skin, plays attack, fury, alert and death
 * animations, and runs the game-over sequence. An enemy entering its trigger is told to
 * PrepareAttack. That enemy later calls kingIsAttacked and KingDie, which stop the spawners, make
 * the other enemies celebrate and, after 4.5 s, call GameManager.GameOver. The position methods
 * switch between play, selection and off-screen layouts and reset the idle pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class KingController : MonoBehaviour
{
    public Button furyButton;

    private SkeletonAnimation KingAni;
    private GameObject SoundManager;

    public static KingController current;

    /// <summary>
    /// 180 degrees about Y mirrors the King. delayFlip uses it when the attacker came from the
    /// right.
    /// </summary>
    private Quaternion flippedRotation = Quaternion.Euler(0, 180, 0);

    private void Awake()
    {
        current = this;
    }

    void Start()
    {
        KingAni = GetComponent<SkeletonAnimation>();
        SoundManager = GameObject.Find("SoundManager");

        // With no stored king, the default king skin is applied.
        if (PlayerPrefs.GetString("KingSkin") == string.Empty)
        {
            SetSkinForKing("Han Dynasty");// Default cannot lock king
        }
        else
        {
            SetSkinForKing(PlayerPrefs.GetString("KingSkin"));
        }
    }

    public void SetSkinForKing(string KingName)
    {
        // Spine skin names are King_ followed by the name stored under KingSkin.
        KingAni.skeleton.SetSkin("King_" + KingName);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Enemy")
        {
            // No new attack starts once GameManager has marked the game over.
            if (!GameManager.current.isGameOver)
            {
                other.GetComponent<Enemy>().PrepareAttack();
            }
        }
    }

    /// <summary>
    /// Ends the round: disables every spawner, clears GameManager.Spawn, makes each Enemy-tagged
    /// enemy celebrate and destroys it after 4.5 s, stops the fury sound and starts delayGameOver.
    /// </summary>
    public void kingIsAttacked()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] spawners = GameObject.FindGameObjectsWithTag("Spawner"); //Stop spawner spaw enemy

        if (spawners.Length > 0)
        {
            for (int i = 0; i < spawners.Length; i++)
            {
                spawners[i].GetComponent<EnemySpawner>().OnActive = false;
            }
        }
        // Without this GameManager's wave timer switches them back on within a second.
        GameManager.current.Spawn = false;

        if (enemies.Length > 0)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                Enemy enemy = enemies[i].GetComponent<Enemy>();
                // Objects tagged Enemy that have no Enemy component are still destroyed.
                if (enemy != null)
                {
                    enemy.Celebrate();
                }                
                Destroy(enemies[i], 4.5f);
            }
        }

        SoundManager.transform.Find("Fury").GetComponent<AudioSource>().Stop();

        StartCoroutine(delayGameOver());
    }

    public void KingAttackLeft()
    {
        KingAni.Skeleton.SetAttachment("Weapon_R", "Sword_1");
        KingAni.Skeleton.SetAttachment("Weapon_L", "Sword_1");

        KingAni.state.SetAnimation(0, "Attack", false);
    }

    public void KingAttackRight()
    {
        KingAni.Skeleton.SetAttachment("Weapon_R", "Sword_1");
        KingAni.Skeleton.SetAttachment("Weapon_L", "Sword_1");

        KingAni.state.SetAnimation(0, "Attack2", false);
    }

    public void KingFury()
    {
        KingAni.skeleton.SetToSetupPose();
        KingAni.state.SetAnimation(0, "Fury", false);
        // Integer Random.Range excludes 5, so both hands get the same sword, from Sword_1 to
        // Sword_4.
        string weapon = "Sword_" + Random.Range(1,5);

        KingAni.Skeleton.SetAttachment("Weapon_R", weapon);
        KingAni.Skeleton.SetAttachment("Weapon_L", weapon);
    }

    public void KingAlert()
    {
        // Track 1 layers the alert over whatever plays on track 0, so the animation underneath
        // keeps running.
        KingAni.state.SetAnimation(1, "Alert", false);
    }

    public void KingDie(bool right)
    {
        StartCoroutine(delayFlip(right));
    }
    IEnumerator delayFlip(bool right_)
    {
        // Waits one second after being called before the death sound and animation.
        yield return new WaitForSeconds(1);
        SoundManager.transform.Find("KingDieSound").GetComponent<AudioSource>().Play();


        if (right_)
        {
            // true (attacker right of centre) mirrors the King; false restores the unrotated
            // facing.
            transform.localRotation = flippedRotation;
            KingAni.state.SetAnimation(0, "Die", false);
        }
        else
        { 
            transform.localRotation = Quaternion.identity;
            KingAni.state.SetAnimation(0, "Die", false);
        }

    }

    //Reset king ingame
    public void KingIdle()
    {
        KingAni.state.SetAnimation(0, "Idle", true);
        // Null attachments clear the swords that the attack and fury methods equip.
        KingAni.Skeleton.SetAttachment("Weapon_R", null);
        KingAni.Skeleton.SetAttachment("Weapon_L", null);
    }

    IEnumerator delayGameOver()
    {
        // 4.5 s matches the Destroy delay given to the enemies, so GameOver runs as they
        // disappear.
        yield return new WaitForSeconds(4.5f);
        transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>().enabled = false; //King disappear
        transform.GetChild(1).gameObject.SetActive(false); //Shield disappear
        GameManager.current.GameOver();
    }

    /// <summary>
    /// Each layout method also resets the King to idle with empty hands.
    /// </summary>
    public void KingPosWhenPlay()
    {
        transform.position = new Vector3(0f, 0f, transform.position.z);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        KingIdle();
    }

    public void KingPosWhenSelect()
    {
        transform.position = new Vector3(0f, -1.5f, transform.position.z);
        transform.localScale = new Vector3(1f, 1f, 1f);
        KingIdle();
    }

    public void KingPosOutScreen()
    {
        transform.position = new Vector3(0f, 100f, transform.position.z);
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        KingIdle();
    }

}
