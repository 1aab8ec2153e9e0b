/*
 * Drives the menu and shop screens: it keeps the coin balance and shows buy popups for weapons,
 * head, body and shoe items, enemy and king skins, and battle maps, and it steps the enemy, king
 * and map selectors. Ownership and progress live in PlayerPrefs keys. A purchase is a pair of
 * calls: an OnClick or EnablePopup method opens the popup, then the matching Confirm or onClickYes
 * method spends coins through UseCoins and writes the unlock keys. While a popup is open the back
 * and shop buttons are non-interactable, and the close and success paths turn them back on.
 */
using UnityEngine;
using UnityEngine.UI;
using Mad2D;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    public GameObject OpenShopButton;
    public GameObject[] PanelItems;
    public GameObject SelectedContainer;
    public GameObject ShopCoinsCanvas;
    /// <summary>
    /// Set in Awake to the most recently awakened instance; IAP_Init reaches the balance, sale
    /// settings and pending product id through it.
    /// </summary>
    public static UIManager current;
    public Text CoinText;
    public GameObject PopUpUnlock;
    public GameObject PopUpCannotUpgrade;
    public GameObject PopUpUnlockItems;
    public GameObject PopUpNotEnoughItems;
    public GameObject SelectContainer;

    public Text UnlockText;
    public Text ItemUnlockText;
    public Text DamageText;
    public Text BonusDamageText;
    [HideInInspector] public bool CanUpgrade;

    /// <summary>
    /// Read by IAP_Init.coinsWithSale, where only the value 1 applies PercentSale. PercentSale is a
    /// percentage added on top of the pack, so 50 makes a 600 pack worth 900.
    /// </summary>
    [HideInInspector] public int SaleOff;
    public float PercentSale;
    public GameObject[] SaleOffButton;

    public GameObject PopUpUnlockEnemyAndKing;
    public GameObject UnlockEnemyAndKingText;
    public GameObject ButtonUnlockEnemy;
    public GameObject ButtonUnlockKing;
    public GameObject ButtonUnlockMap;
    public GameObject PopUpNotEnoughEnemyKing;
    /// <summary>
    /// Gold prices for an enemy skin, a king skin and a map, compared with the saved Coins float
    /// when the player confirms.
    /// </summary>
    [HideInInspector] public float PriceUnlockEnemy = 500;
    [HideInInspector] public float PriceUnlockKing = 1000;
    [HideInInspector] public float PriceUnlockMap = 500;

    //bien
    private string KindSelect = string.Empty;
    /// <summary>
    /// tempKindItem, tempItemNameChar and tempPriceItem carry the item chosen in OnClickUnlockItem
    /// over to ConfirmUnlockItem. Only the character name is written on every open; the kind and
    /// price are written only when the balance was enough.
    /// </summary>
    private string tempKindItem = string.Empty;
    private string tempItemNameChar = string.Empty;
    public GameObject KingPopup;
    public GameObject EnemyPopup;
    public GameObject MapOnPopUp;
    public GameObject MapSelect;
    public GameObject PopUpUnlockMap;

    //TUTORIAL
    public GameObject TutorialFingerPlay;
    public GameObject TutorialFingerShop;
    public GameObject TutorialShop;
    public GameObject TutorialEnemyKing;
    public GameObject TutorialFingerEnemyking;

    public GameObject ShadowTutoShop;

    public GameObject ShadowTutorialMap;//ko ro chuc nang

    public Text TutorialShopText;
    public Text TutorialEnemyKingText;

    public GameObject[] ButtonSelect;
    public GameObject[] TutorialShopButton;
    public GameObject[] TutorialEnemyKingSelectButton;

    //end ========================

    public Text KingName;
    public Text EnemyForceName;
    public Text MapName;

    public Text UnlockMapText;

    /// <summary>
    /// Selector positions: enemy and king cycle 0 to 3 and map cycles 1 to 5, each mirrored in the
    /// PlayerPrefs key of the same name.
    /// </summary>
    [HideInInspector] public int countIndexEnemy;
    [HideInInspector] public int countIndexKing;
    [HideInInspector] public int countIndexMap = 1;
    public GameObject SoundManager;
    public AudioSource ClickSound;
    public AudioSource ErrorSound;
    public AudioSource SwitchItemSound;
    public AudioSource RewardSound;

    /// <summary>
    /// Set when a popup opens and read when its confirm button is pressed, so the balance check for
    /// weapons and items happens at open time, not at confirm.
    /// </summary>
    private bool EnoughPrice;
    private bool EnoughPriceItem;
    private float tempPriceItem;
    public Text NameItem;
    public Text CharacterName;
    public Text Damageindex;
    public Text status;

    /// <summary>
    /// Each name serves both as the text in the unlock popup and as the PlayerPrefs key that marks
    /// that skin as owned.
    /// </summary>
    [HideInInspector] public string EnemySkinCurrent;
    [HideInInspector] public string KingSkinCurrent;
    /// <summary>
    /// Tells the shared confirm handler which popup opened it: EnablePopupUnlockKing sets it true
    /// and EnablePopupUnlockEnemy sets it false.
    /// </summary>
    private bool selectKing;

    public GameObject SoundOff;
    public GameObject SoundOn;
    public GameObject AchievementPanel;

    /// <summary>
    /// Product id of the purchase in progress; OnClickYesIAP writes it and IAP_Init reads it when
    /// the result arrives to choose the coin pack.
    /// </summary>
    public string id_Item_IAP;

    public GameObject LikeFBbutton;

    void Awake()
    {
        // Assigned first so that other scripts can use UIManager.current from their Start. The
        // SoundManager object is then looked up by name, and its SwordSound child replaces any
        // ClickSound set in the Inspector.
        current = this;
        setSoundOnStart();
        SoundManager = GameObject.Find("SoundManager");
        ClickSound = SoundManager.transform.Find("SwordSound").GetComponent<AudioSource>();
    }

    // Use this for initialization
    void OnEnable()
    {
        // Runs each time the menu is enabled, so the coin label and king index are reloaded from
        // PlayerPrefs. The play tutorial finger is hidden once TutorialPlay is non-zero.
        CoinText.text = PlayerPrefs.GetFloat("Coins").ToString();

        countIndexKing = PlayerPrefs.GetInt("CountIndexKing");
		if (PlayerPrefs.GetInt ("TutorialPlay") != 0) {
			TutorialFingerPlay.SetActive (false);
		}

    }

    void Start()
    {
        countIndexEnemy = PlayerPrefs.GetInt("CountIndexEnemy");

        // A stored 0, which is also what GetInt returns for a missing key, is raised to 1, so the
        // selector starts on map 1, which SetMap treats as owned.
        if (PlayerPrefs.GetInt("CountIndexMap") == 0)
        {
            PlayerPrefs.SetInt("CountIndexMap",1);
        }

        countIndexMap = PlayerPrefs.GetInt("CountIndexMap");
        MapName.text = SetNameMap(countIndexMap);
    }

    /// <summary>
    /// The SelectButton methods follow one pattern. Each stores the kind in KindSelect and shows
    /// its panel through EnablePanel. While that kind's tutorial key is 0, it moves the shop finger
    /// to the second TutorialShopButton of the kind's pair (1, 3, 5, 7) and hides the first (0, 2,
    /// 4, 6).
    /// </summary>
    public void SelectButtonWeapons()
    {
        SwitchItemSound.Play();
        KindSelect = "Weapon";
        EnablePanel(0);
        if (PlayerPrefs.GetInt("TutorialButtonWeapon") == 0)
        {
            TutorialFingerShop.transform.position = TutorialShopButton[1].transform.position;
            TutorialShop.SetActive(true);
            TutorialShopButton[1].SetActive(true);
            TutorialShopButton[0].SetActive(false);
            TutorialShopText.text = "You can buy WEAPON here when enough gold".ToUpper();
        }
    }

    public void SelectButtonHead()
    {
        SwitchItemSound.Play();
        KindSelect = "Head";
        EnablePanel(1);
        if (PlayerPrefs.GetInt("TutorialButtonHead") == 0)
        {
            TutorialFingerShop.transform.position = TutorialShopButton[3].transform.position;
            TutorialShop.SetActive(true);
            TutorialShopText.text = "You can buy head here when enough gold".ToUpper();
            TutorialShopButton[3].SetActive(true);
            TutorialShopButton[2].SetActive(false);
        }
    }

    public void SelectButtonBody()
    {
        SwitchItemSound.Play();
        KindSelect = "Body";
        EnablePanel(2);
        if (PlayerPrefs.GetInt("TutorialButtonBody") == 0)
        {
            TutorialFingerShop.transform.position = TutorialShopButton[5].transform.position;
            TutorialShop.SetActive(true);
            TutorialShopText.text = "You can buy body here when enough gold".ToUpper();
            TutorialShopButton[5].SetActive(true);
            TutorialShopButton[4].SetActive(false);
        }
    }

    public void SelectButtonShoes()
    {
        SwitchItemSound.Play();
        KindSelect = "Shoes";
        EnablePanel(3);
        if (PlayerPrefs.GetInt("TutorialButtonShoes") == 0)
        {
            TutorialFingerShop.transform.position = TutorialShopButton[7].transform.position;
            TutorialShopText.text = "You can buy shoes here when enough gold".ToUpper();
            TutorialShopButton[7].SetActive(true);
            TutorialShopButton[6].SetActive(false);
        }
    }

    /// <summary>
    /// Activates only PanelItems[indexPanel] and hides the rest; an index outside the array hides
    /// every panel.
    /// </summary>
    void EnablePanel(int indexPanel)
    {
        for (int i = 0; i < PanelItems.Length; i++)
        {

            if (i == indexPanel)
            {
                PanelItems[i].SetActive(true);
            }
            else
            {
                PanelItems[i].SetActive(false);
            }
        }

        // Depends on KindSelect being set before the call. It finds a scene object named after the
        // kind plus Button, for example WeaponButton, and moves the selection marker onto it; if
        // none is found, the marker stays where it was.
        GameObject kindButton = GameObject.Find(KindSelect+"Button");
        if (kindButton != null)
        {
            SelectedContainer.SetActive(true);
            SelectedContainer.transform.position = kindButton.transform.position;
        }
        // Switching tabs hides the info panel and the unlock buttons left over from the previous
        // kind.
        GameManager.current.InformationPanel.SetActive(false);
        GameManager.current.UnlockButton.SetActive(false);
        GameManager.current.ItemUnlockButton.SetActive(false);
    }

    public void OpenShopCoins()
    {
        ClickSound.Play();
        ShopCoinsCanvas.SetActive(true);
        PopUpNotEnoughEnemyKing.SetActive(false);
    }

    public void EnablePopUpUnlockItem()
    {
        PopUpUnlock.SetActive(true);
    }

    public void ExitPopUpUnlock()
    {
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
        OpenShopButton.GetComponent<Selectable>().interactable = true;
        PopUpUnlock.SetActive(false);
    }

    /// <summary>
    /// When CanUpgrade is false it opens the cannot-upgrade popup instead of the buy popup.
    /// Otherwise the price comes from PlayerController.PriceWeapon and the name from the ViewWeapon
    /// key, and EnoughPrice records whether Coins covers the price; for example, 300 coins against
    /// 500 gives false. The buttons are locked in both branches.
    /// </summary>
    public void OnClickUnlockWeapon()
    {
        PlayerController.current.CharPosAtPopup();
        if (CanUpgrade)
        {
            ClickSound.Play();
            float currentPrice = PlayerController.current.PriceWeapon;
            string nameItem = PlayerPrefs.GetString("ViewWeapon");
            UnlockText.text = "Do you want to unlock " + nameItem + " for " + currentPrice + " Gold?";
            PopUpUnlock.SetActive(true);

            if (PlayerPrefs.GetFloat("Coins") < currentPrice)
            {
                EnoughPrice = false;
            }
            else
            {
                EnoughPrice = true;
            }
        }
        else
        {
            ErrorSound.Play();
            PopUpCannotUpgrade.SetActive(true);
        }
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = false;
        OpenShopButton.GetComponent<Selectable>().interactable = false;
    }

    void RequireUpgradeLevel(string nameItem, string Level)
    {
    }

    /// <summary>
    /// The price is read again here, while EnoughPrice still holds the check made when the popup
    /// opened. On success the weapon named in ViewWeapon gets its name plus Unlock set to 1, it
    /// becomes CurrentWeapon, and its character is stored as SetFullWeapon before CheckFullSet is
    /// called.
    /// </summary>
    public void ConfirmUnlockWeapon()
    {
        float currentPrice = PlayerController.current.PriceWeapon;
        if (EnoughPrice)
        {
            RewardSound.Play();
            string nameWeaponToSet = PlayerPrefs.GetString("ViewWeapon");
            UseCoins(currentPrice);
            PlayerPrefs.SetInt(nameWeaponToSet + "Unlock", 1);

            PlayerPrefs.SetString("CurrentWeapon", nameWeaponToSet);

            GameManager.current.UnlockButton.SetActive(false);
            PlayerPrefs.SetString("SetFullWeapon", ItemManager.current.nameChar);
            PlayerController.current.CheckFullSet();
            Debug.Log(PlayerPrefs.GetString("ViewWeapon"));
            PopUpUnlock.SetActive(false);
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelect.transform.position.x, GameManager.current.CharPosOnSelect.transform.position.y, 0.9f);
            GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
            OpenShopButton.GetComponent<Selectable>().interactable = true;
        }
        else
        {
            // On a short balance the back and shop buttons stay locked; CancelNotEnoughPopup is
            // one path that restores them.
            ErrorSound.Play();
            PopUpNotEnoughItems.SetActive(true);
            PopUpUnlock.SetActive(false);
        }
    }

    public void ExitPopUp()
    {
        PopUpUnlock.SetActive(false);
        PopUpCannotUpgrade.SetActive(false);
        PopUpUnlockItems.SetActive(false);
        PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelect.transform.position.x, GameManager.current.CharPosOnSelect.transform.position.y, 0.9f);
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
        OpenShopButton.GetComponent<Selectable>().interactable = true;
        ClickSound.Play();
    }

    /// <summary>
    /// Reads price, owning character and display name for the current KindSelect from ItemManager.
    /// A kind other than Head, Body or Shoes, such as Weapon, leaves the price at 0 and the names
    /// empty, so 0 passes the balance check.
    /// </summary>
    public void OnClickUnlockItem()
    {
        float currentPrice = 0;
        string nameChar = string.Empty;
        string nameItem = string.Empty;
        string idItem = string.Empty;
        switch (KindSelect)
        {
            case "Head":
                currentPrice = ItemManager.current.priceHead;
                nameChar = ItemManager.current.nameHeadChar ;
                nameItem = ItemManager.current.nameHead;
                 idItem = ItemManager.current.idHead;
                break;
            case "Body":
                currentPrice = ItemManager.current.priceBody;
                nameChar = ItemManager.current.nameBodyChar ;
                nameItem = ItemManager.current.nameBody;
                idItem = ItemManager.current.idBody;
                break;
            case "Shoes":
                currentPrice = ItemManager.current.priceShoes;
                nameChar = ItemManager.current.nameShoesChar ;
                nameItem = ItemManager.current.nameShoes;
                idItem = ItemManager.current.idShoes;
                break;
        }
        // Written on every open whatever the balance, unlike tempPriceItem and tempKindItem below.
        tempItemNameChar = nameChar;
        PlayerController.current.CharPosAtPopup();
        PopUpUnlockItems.SetActive(true);

        ItemUnlockText.text = "Do you want to unlock " + nameItem + " for " + currentPrice + " Gold?";

        if (PlayerPrefs.GetFloat("Coins") < currentPrice)
        {
            EnoughPriceItem = false;
        }
        else
        {
            EnoughPriceItem = true;
            tempPriceItem = currentPrice;
            tempKindItem = KindSelect;
        }

        GameManager.current.BackButton.GetComponent<Selectable>().interactable = false;
        OpenShopButton.GetComponent<Selectable>().interactable = false;

        ClickSound.Play();
    }

    /// <summary>
    /// Every key is built from tempKindItem. For Body it reads ViewBody, sets that name plus Unlock
    /// to 1, and writes CurrentBody and SetFullBody, then calls CheckFullSet.
    /// </summary>
    public void ConfirmUnlockItem()
    {
        float currentPrice = tempPriceItem;
        if (EnoughPriceItem)
        {
            RewardSound.Play();
            string nameItemToSet = PlayerPrefs.GetString("View" + tempKindItem);
            UseCoins(currentPrice);
            PlayerPrefs.SetInt(nameItemToSet + "Unlock", 1);

            PlayerPrefs.SetString("Current" + tempKindItem, nameItemToSet);
            PlayerPrefs.SetString("SetFull" + tempKindItem, tempItemNameChar);
            PlayerController.current.CheckFullSet();
            Debug.Log(PlayerPrefs.GetString("Current" + tempKindItem));

            PopUpUnlockItems.SetActive(false);
            GameManager.current.ItemUnlockButton.SetActive(false);
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelect.transform.position.x, GameManager.current.CharPosOnSelect.transform.position.y, 0.9f);
            GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
            OpenShopButton.GetComponent<Selectable>().interactable = true;
        }
        else
        {
            ErrorSound.Play();
            PopUpNotEnoughItems.SetActive(true);
            PopUpUnlockItems.SetActive(false);
        }
    }
    public void setDamageText()
    {
        DamageText.text = PlayerController.current.DamageCurrent.ToString();
        BonusDamageText.text = PlayerController.current.plusDamage.ToString();
    }
    /// <summary>
    /// levelweapon is a string from 1 to 5 that picks white, blue, green, magenta or yellow for the
    /// damage text; any other value keeps the previous colour.
    /// </summary>
    public void DisplayItemInformation(string _nameItem, string _charName, string _damage, string _status, string levelweapon)
    {
        NameItem.text = _nameItem;
        CharacterName.text = _charName;
        Damageindex.text = _damage;
        switch (levelweapon)
        {
            case "1":
                Damageindex.color = Color.white;
                break;
            case "2":
                Damageindex.color = Color.blue;
                break;
            case "3":
                Damageindex.color = Color.green;
                break;
            case "4":
                Damageindex.color = Color.magenta;
                break;
            case "5":
                Damageindex.color = Color.yellow;
                break;

        }
        status.text = _status;
    }

    /// <summary>
    /// Advances the enemy index, and reaching 4 wraps it to 0. During the enemy and king tutorial
    /// the wrap moves the tutorial from the enemy step to the battle step.
    /// </summary>
    public void SelectEnemy()
    {
        SwitchItemSound.Play();
        countIndexEnemy++;
        if (countIndexEnemy == 4)
        {
            PlayerPrefs.SetInt("CountIndexEnemy", 0);
            countIndexEnemy = 0;
            // Wrapping again while the battle step shows leaves the panel where it is.
            if (PlayerPrefs.GetInt("TutorialEnemyKing") == 0 && !TutorialEnemyKingSelectButton[2].activeSelf)
            {
                TutorialEnemyKingSelectButton[1].SetActive(false);
                TutorialEnemyKingSelectButton[2].SetActive(true);
                // Moves the tutorial panel up 4 units along its own y axis; SetMap moves it down
                // by 4 at the join-battle step.
                TutorialEnemyKing.transform.Translate(new Vector3(0, 4, 0));
                TutorialEnemyKingText.text = "For now, you can select battle here".ToUpper();
                TutorialFingerEnemyking.transform.position = TutorialEnemyKingSelectButton[2].transform.position;
            }
        }
        PlayerPrefs.SetInt("CountIndexEnemy", countIndexEnemy);
        // Index and displayed skin are saved and refreshed on every click, wrapped or not.
        EnemySelect.current.setSkinSelect(countIndexEnemy);
    }

    /// <summary>
    /// Clears selectKing so the shared confirm button charges PriceUnlockEnemy. KingPopup and
    /// EnemyPopup switch which artwork the popup shows.
    /// </summary>
    public void EnablePopupUnlockEnemy()
    {
        ClickSound.Play();
        selectKing = false;
        PopUpUnlockEnemyAndKing.SetActive(true);
        UnlockEnemyAndKingText.GetComponent<Text>().text = "Do you want to unlock " + EnemySkinCurrent + " Force Enemy for " + PriceUnlockEnemy + " Gold ?";
        Debug.Log("chua unlock");
        KingPopup.SetActive(false);
        EnemyPopup.SetActive(true);
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = false;
        OpenShopButton.GetComponent<Selectable>().interactable = false;

    }

    /// <summary>
    /// Unlike the weapon and item popups, the balance is checked here at confirm time. On success
    /// the skin's own name is set to 1 and saved as KingSkin or EnemySkin, and only the king branch
    /// applies the skin at once through KingController.
    /// </summary>
    public void onClickYesUnlockEnemyOrKing()
    {
        ClickSound.Play();
        if (selectKing)
        {
            if (PlayerPrefs.GetFloat("Coins") >= PriceUnlockKing)
            {
                RewardSound.Play();
                UseCoins(PriceUnlockKing);
                PlayerPrefs.SetInt(KingSkinCurrent,1);
                PlayerPrefs.SetString("KingSkin", KingSkinCurrent);
                KingController.current.SetSkinForKing(KingSkinCurrent);
                ButtonUnlockKing.SetActive(false);
                PopUpUnlockEnemyAndKing.SetActive(false);
                GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
                OpenShopButton.GetComponent<Selectable>().interactable = true;
            }
            else
            {
                PopUpNotEnoughEnemyKing.SetActive(true);
                PopUpUnlockEnemyAndKing.SetActive(false);
                ErrorSound.Play();
            }
        }
        else
        {

            if (PlayerPrefs.GetFloat("Coins") >= PriceUnlockEnemy)
            {
                RewardSound.Play();
                UseCoins(PriceUnlockEnemy);
                PlayerPrefs.SetInt(EnemySkinCurrent, 1);
                PlayerPrefs.SetString("EnemySkin", EnemySkinCurrent);
                ButtonUnlockEnemy.SetActive(false);
                PopUpUnlockEnemyAndKing.SetActive(false);
                GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
                OpenShopButton.GetComponent<Selectable>().interactable = true;
            }
            else
            {
                ErrorSound.Play();
                PopUpNotEnoughEnemyKing.SetActive(true);
                PopUpUnlockEnemyAndKing.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Closes both shortage popups and puts the character back at the enemy-select spot if
    /// MapEnemyPanel is showing, otherwise at the item-select spot.
    /// </summary>
    public void OpenShopCoinsFromEnemySelectPanel()
    {
        ClickSound.Play();
        OpenShopCoins();
        PopUpNotEnoughItems.SetActive(false);
        PopUpNotEnoughEnemyKing.SetActive(false);
        if (GameManager.current.MapEnemyPanel.activeSelf)
        {
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelectEnemy.transform.position.x, GameManager.current.CharPosOnSelectEnemy.transform.position.y, 0.9f);
        }
        else
        {
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelect.transform.position.x, GameManager.current.CharPosOnSelect.transform.position.y, 0.9f);
        }
    }

    /// <summary>
    /// Uses the same position choice as OpenShopCoinsFromEnemySelectPanel, and also unlocks the
    /// back and shop buttons.
    /// </summary>
    public void CancelNotEnoughPopup()
    {
        PopUpNotEnoughEnemyKing.SetActive(false);
        PopUpNotEnoughItems.SetActive(false);
        if (GameManager.current.MapEnemyPanel.activeSelf)
        {
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelectEnemy.transform.position.x, GameManager.current.CharPosOnSelectEnemy.transform.position.y, 0.9f);
        }
        else
        {
            PlayerController.current.CharPosCustom(GameManager.current.CharPosOnSelect.transform.position.x, GameManager.current.CharPosOnSelect.transform.position.y, 0.9f);
        }
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
        OpenShopButton.GetComponent<Selectable>().interactable = true;
    }

    /// <summary>
    /// Closes both the enemy/king popup and the map popup, since either may be the one that is
    /// open.
    /// </summary>
    public void CancelPopupUnlock()
    {
        PopUpUnlockEnemyAndKing.SetActive(false);
        PopUpUnlockMap.SetActive(false);
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
        OpenShopButton.GetComponent<Selectable>().interactable = true;
    }

    /// <summary>
    /// The field and the saved key are each incremented, and on reaching 4 both reset to 0. The
    /// skin shown comes from the saved key; for example, a saved 2 becomes 3, and skin 3 is shown.
    /// </summary>
    public void SelectKing()
    {
        SwitchItemSound.Play();
        countIndexKing++;
        PlayerPrefs.SetInt("CountIndexKing", PlayerPrefs.GetInt("CountIndexKing") + 1);
        if (countIndexKing == 4)
        {
            PlayerPrefs.SetInt("CountIndexKing", 0);
            countIndexKing = 0;
            // During the tutorial this wrap moves it from the king step to the enemy step.
            if (PlayerPrefs.GetInt("TutorialEnemyKing") == 0)
            {
                TutorialEnemyKingSelectButton[0].SetActive(false);
                TutorialEnemyKingSelectButton[1].SetActive(true);
                TutorialEnemyKingText.text = "For now, you can select enemy here".ToUpper();
                TutorialFingerEnemyking.transform.position = TutorialEnemyKingSelectButton[1].transform.position;
            }
        }
        KingSelectUI.current.KingSetSkinSelect(PlayerPrefs.GetInt("CountIndexKing"));
    }

    public void EnablePopupUnlockKing()
    {
        ClickSound.Play();
        selectKing = true;
        PopUpUnlockEnemyAndKing.SetActive(true);
        UnlockEnemyAndKingText.GetComponent<Text>().text = "Do you want to unlock " + KingSkinCurrent + " for " + PriceUnlockKing + " Gold ?";
        Debug.Log("chua unlock");
        KingPopup.SetActive(true);
        EnemyPopup.SetActive(false);
		GameManager.current.BackButton.GetComponent<Selectable>().interactable = false;
		OpenShopButton.GetComponent<Selectable>().interactable = false;

    }

	/// <summary>
	/// Advances the map index and lets SetMap handle wrapping and display.
	/// </summary>
	public void selectMap(){
		countIndexMap++;
		SetMap ();
	}

	public void SetMap()
	{
		SwitchItemSound.Play();

		// Index 6 is past the last of the five named maps, so the selector returns to map 1 and,
		// during the tutorial, moves to the join-battle step.
		if (countIndexMap == 6)
		{
		    PlayerPrefs.SetInt("CountIndexMap", 0);
		    countIndexMap = 1;
            
            if (PlayerPrefs.GetInt("TutorialEnemyKing") == 0)
            {
                TutorialEnemyKingSelectButton[2].SetActive(false);
                TutorialEnemyKingSelectButton[3].SetActive(true);
                TutorialEnemyKingText.text = "Now Join battle to defend the king".ToUpper();
                TutorialEnemyKing.transform.Translate(new Vector3(0, -4, 0));
                TutorialEnemyKingSelectButton[3].transform.position = TutorialEnemyKingSelectButton[4].transform.position;
                TutorialFingerEnemyking.transform.position = TutorialEnemyKingSelectButton[3].transform.position;

            }
            
		}

	    // The sprite is loaded from Resources by MAP plus the index, for example MAP3; the same
	    // name is the PlayerPrefs key that marks the map as bought.
	    MapSelect.GetComponent<Image>().sprite = Resources.Load<Sprite>("MAP" + countIndexMap);

	    // Map 1 counts as owned without a key. Only an owned map is saved as CountIndexMap, so the
	    // remembered map stays the last owned one shown; a locked map only shows its unlock
	    // button.
	    if ((PlayerPrefs.GetInt("MAP" + countIndexMap) == 1)|| countIndexMap == 1)
	    {
	        ButtonUnlockMap.SetActive(false);
            PlayerPrefs.SetInt("CountIndexMap", countIndexMap);
        }
	    else
	    {
            ButtonUnlockMap.SetActive(true);
        }
	    MapName.text = SetNameMap(countIndexMap);

    }

    /// <summary>
    /// Indices 1 to 5 name the five battles; any other value, including 0 or 6, gives the fallback
    /// label.
    /// </summary>
    private string SetNameMap(int indexMap)
    {
        switch (indexMap)
        {
            case 2:
                return "Yellow Turban Rebellion";
            case 1:
                return "Fan Castle";
            case 4:
                return "Changban";
            case 3:
                return "Hu Lao Gate";
            case 5:
                return "Guandu";
            default:
                return "Select Battle";

        }
    }

    /// <summary>
    /// Name and sprite come from countIndexMap at the time of the click, and onClickYesUnlockMap
    /// unlocks the map at that same index.
    /// </summary>
    public void EnablePopupUnlockMap()
    {
        ClickSound.Play();

        PopUpUnlockMap.SetActive(true);
        UnlockMapText.text = "Do you want to unlock " + SetNameMap(countIndexMap) + " for " + PriceUnlockMap + " Gold ?";
        MapOnPopUp.GetComponent<Image>().sprite = Resources.Load<Sprite>("MAP" + countIndexMap);
        GameManager.current.BackButton.GetComponent<Selectable>().interactable = false;
        OpenShopButton.GetComponent<Selectable>().interactable = false;
    }

    /// <summary>
    /// The balance is checked at confirm time. On success MAPn is marked owned and n is saved as
    /// the selected map; on a shortage the enemy/king shortage popup is shown.
    /// </summary>
    public void onClickYesUnlockMap()
    {
        if (PlayerPrefs.GetFloat("Coins") >= PriceUnlockMap)
        {
            UseCoins(PriceUnlockMap);
            PlayerPrefs.SetInt("MAP" + countIndexMap, 1);
            PlayerPrefs.SetInt("CountIndexMap", countIndexMap);
            ButtonUnlockMap.SetActive(false);
            PopUpUnlockMap.SetActive(false);
            GameManager.current.BackButton.GetComponent<Selectable>().interactable = true;
            OpenShopButton.GetComponent<Selectable>().interactable = true;
            RewardSound.Play();
        }
        else
        {
            PopUpNotEnoughEnemyKing.SetActive(true);
            PopUpUnlockMap.SetActive(false);
            ErrorSound.Play();
        }
    }

    /// <summary>
    /// A Sound key of 1 means muted and 0 means on, and the active SoundOn icon decides the
    /// direction. ClickSound plays after the volume change, so it is not heard when muting.
    /// </summary>
    public void OnOffSound()
    {
        if (SoundOn.activeSelf)
        {
            AudioListener.volume = 0;
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
            PlayerPrefs.SetInt("Sound",1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound",0);
            AudioListener.volume = 1;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }

        ClickSound.Play();
    }

    /// <summary>
    /// Called from Awake; a missing Sound key reads as 0, so sound starts on.
    /// </summary>
    private void setSoundOnStart()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0;
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
        }
        else
        {
            AudioListener.volume = 1;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
    }

    public void ShowAchievement()
    {
        AchievementPanel.SetActive(true);
        ClickSound.Play();
    }

    public void ExitAchiePanel()
    {
        AchievementPanel.SetActive(false);
    }

    public void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    /// <summary>
    /// The balance exists only as the Coins float in PlayerPrefs. AddCoins and UseCoins read it,
    /// adjust it and write it back, refresh CoinText, and play DropCoins. UseCoins does not check
    /// the balance itself, so each caller here compares it first.
    /// </summary>
    public void AddCoins(float coinNumber)
    {
        PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins") + coinNumber);
        CoinText.text = PlayerPrefs.GetFloat("Coins").ToString();
        SoundManager.transform.Find("DropCoins").GetComponent<AudioSource>().Play();
    }
    
    public void UseCoins(float coinNumber)
    {
        PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins") - coinNumber);
        CoinText.text = PlayerPrefs.GetFloat("Coins").ToString();
        SoundManager.transform.Find("DropCoins").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The id is stored before Purchase because IAP_Init uses id_Item_IAP, not the purchase result,
    /// to pick the coin pack. Each tap also logs a selectIAP analytics event with the id.
    /// </summary>
    public void OnClickYesIAP(string id_IAP)
    {
            ClickSound.Play();
                        id_Item_IAP = id_IAP;
            FirebaseAnalytics.LogEvent("selectIAP", new System.Collections.Generic.Dictionary<string, System.Object> { { "idIAP", id_Item_IAP } });
            UM_InAppPurchaseManager.Client.Purchase (id_IAP);
            Debug.Log ("1 :" + id_IAP);
            Debug.Log ("2 :" + id_Item_IAP);
    }
    public void LikeFb()
    {
        // The reward is given once: LikeFB is set to 1 and the button is hidden, so later calls do
        // nothing.
        if (PlayerPrefs.GetInt("LikeFB") == 0)
        {
            ClickSound.Play();
            Application.OpenURL("https://www.facebook.com/example.studio/");
            AddCoins(200);
            LikeFBbutton.SetActive(false);
            PlayerPrefs.SetInt("LikeFB", 1);
        }
    }

    public void OpenShop()
    {
        ClickSound.Play();
        GameManager.current.OpenShop();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
