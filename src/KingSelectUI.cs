/*
 * Shows the king preview on the selection screen and saves the chosen king in PlayerPrefs under
 * KingSkin. KingController reads that key for the in-game skin, and Enemy reads it for the fury
 * death effect. Start restores or seeds the saved king. KingSetSkinSelect previews a king by index
 * and applies it to the in-game King only when it is unlocked. Each change also loads the matching
 * skill icon from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class KingSelectUI : MonoBehaviour
{
    public Image SkillKing;

    private SkeletonGraphic KingSelect;
    public static KingSelectUI current;

    void Awake()
    {
        current = this;
        KingSelect = GetComponent<SkeletonGraphic>();
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetString("KingSkin") == string.Empty)
        {
            PlayerPrefs.SetString("KingSkin", "Han Dynasty");

            KingSelect.initialSkinName = "King_" + "Han Dynasty";
            KingSelect.CrossFadeAlpha(255, 0.1f, true);
            KingSelect.Initialize(true);
        }
        else
        {
            KingSelect.initialSkinName = "King_" + PlayerPrefs.GetString("KingSkin");
            KingSelect.Initialize(true);            
        }

        setSkillIcon(PlayerPrefs.GetString("KingSkin"));
        UIManager.current.KingName.text = PlayerPrefs.GetString("KingSkin");
    }

    public void KingSetSkinSelect(int skin)
    {
        string Skin = string.Empty;
        switch (skin)
        {
            case 0:
                Skin = "Han Dynasty";
                break;
            case 1:
                Skin = "Cao Cao";
                break;
            case 2:
                Skin = "Sun Quan";
                break;
            case 3:
                Skin = "Liu Bei";
                break;
        }
        UIManager.current.KingName.text = Skin;
        // A king is unlocked when PlayerPrefs holds 1 under its name, and index 0 always is.
        // Otherwise the unlock button appears and KingSkinCurrent remembers which king it refers
        // to.
        if (PlayerPrefs.GetInt(Skin) == 1 || skin == 0)
        {
            PlayerPrefs.SetString("KingSkin", Skin);
            UIManager.current.ButtonUnlockKing.SetActive(false);
            KingController.current.SetSkinForKing(Skin);
        }
        else
        {
            UIManager.current.ButtonUnlockKing.SetActive(true);
            UIManager.current.KingSkinCurrent = Skin;
        }
        // The icon and preview follow the selection even for a locked king.
        setSkillIcon(Skin);
        KingSelect.initialSkinName = "King_" + Skin;
        KingSelect.Initialize(true);
    }

    /// <summary>
    /// Loads Resources/SkillIcon/Skill_ followed by the king name. Resources.Load returns null when
    /// no such sprite exists, which leaves the image without a sprite.
    /// </summary>
    private void setSkillIcon(string kingName)
    {
        string skillpath = "SkillIcon/";
        SkillKing.sprite = Resources.Load<Sprite>(skillpath + "Skill_" + kingName);
    }

    // Update is called once per frame

    void Update()
    {
        
    }

    /// <summary>
    /// These presets move only this preview; KingController has its own set for the in-game King.
    /// </summary>
    public void KingPosWhenPlay()
    {
        transform.position = new Vector3(0f, 0f, transform.position.z);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public void KingPosWhenSelect()
    {
        transform.position = new Vector3(0f, 1.5f, transform.position.z);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public void KingPosOutScreen() //Off screen => Prepare pop up in to instant show
    {
        transform.position = new Vector3(0f, 100f, transform.position.z);
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public void PosKingSelectPopup() //Out screen => look like comeback after pop up
    {
        transform.position = new Vector3(0f, -1f, transform.position.z);//position when Popup up
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
}
