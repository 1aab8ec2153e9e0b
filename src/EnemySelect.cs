/*
 * Drives the enemy faction preview on the selection screen and stores the chosen faction in
 * PlayerPrefs under EnemySkin, which Enemy.Start reads when spawning. Start restores the saved
 * choice, seeding the default faction when none is stored. setSkinSelect previews any faction but
 * saves only an unlocked one, showing the unlock button otherwise. The Pos methods move the
 * preview between its default, popup and off-screen spots.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class EnemySelect : MonoBehaviour
{
    private SkeletonGraphic EnemyAni;
    public static EnemySelect current;

    void Awake()
    {
        current = this;
        EnemyAni = GetComponent<SkeletonGraphic>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetString("EnemySkin") == string.Empty)
        {
            PlayerPrefs.SetString("EnemySkin", "Yellow Scarves");
            EnemyAni.initialSkinName = "Enemy_Costume_" + "Yellow Scarves";

            EnemyAni.Initialize(true);
        }
        else
        {
            EnemyAni.initialSkinName = "Enemy_Costume_" + PlayerPrefs.GetString("EnemySkin");
            EnemyAni.Initialize(true);
        }

        UIManager.current.EnemyForceName.text = PlayerPrefs.GetString("EnemySkin");
    }

    public void setSkinSelect(int skin)
    {
        string Skin = string.Empty;
        switch (skin)
        {
            case 0:
                Skin = "Yellow Scarves";
                break;
            case 1:
                Skin = "Wei";
                break;
            case 2:
                Skin = "Wu";
                break;
            case 3:
                Skin = "Shu";
                break;
        }

        UIManager.current.EnemyForceName.text = Skin;
        // A faction is unlocked when PlayerPrefs holds 1 under its own name, and index 0 always
        // is. For a locked faction, the saved choice stays as it was and EnemySkinCurrent
        // remembers the faction for the unlock button.
        if (PlayerPrefs.GetInt(Skin) == 1 || skin == 0)
        {
            PlayerPrefs.SetString("EnemySkin", Skin);
            UIManager.current.ButtonUnlockEnemy.SetActive(false);
        }
        else
        {
            UIManager.current.ButtonUnlockEnemy.SetActive(true);
            UIManager.current.EnemySkinCurrent = Skin;
        }


        // The preview shows the faction even when it is locked.
        EnemyAni.initialSkinName = "Enemy_Costume_" + Skin;
        EnemyAni.Initialize(true);
        
    }

    public void PosEnemySelectPopup()
    {
        transform.position = new Vector3(0f, -1f, transform.position.z);//position when Popup up
        // A negative x scale mirrors the preview to face the other way.
        transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
    }

    public void PosEnemySelectOutScreen()
    {
        transform.position = new Vector3(-4.65f, 50f, transform.position.z);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public void PosEnemySelectDefault()
    {
        transform.position = new Vector3(6.26f, -1f, transform.position.z);
        transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
    }

    void Update()
    {

    }
}
