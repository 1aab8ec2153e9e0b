using UnityEngine;
using UnityEngine.UI;

public class ChooseWeapon : MonoBehaviour {
	string nameWeapon, nameChar, levelWeapon;

	//Choose Weapon
	public void OnClickWeapon(){
		UIManager.current.SwitchItemSound.Play ();
		// Find returns null when no active object has this name, so the sprite is only copied if
		// it does.
		GameObject WeaponButton = GameObject.Find ("WeaponButton");
		UIManager.current.SelectContainer.SetActive (true);
		UIManager.current.SelectContainer.transform.position = gameObject.transform.position;
		SelectContainer.current.SetPos (gameObject);
		Sprite AvatarWeapon = GetComponent<Image> ().sprite;
		if (WeaponButton != null) {
			WeaponButton.GetComponent<Image> ().sprite = AvatarWeapon;
		}
		// Runs only on the first weapon tap. The flag is saved first, then the tutorial moves from
		// step 1 to step 2, which points at the head shop.
		if(PlayerPrefs.GetInt("TutorialButtonWeapon") == 0 ){
			PlayerPrefs.SetInt ("TutorialButtonWeapon", 1);
			UIManager.current.TutorialFingerShop.transform.position=UIManager.current.TutorialShopButton [2].transform.position;
			UIManager.current.TutorialShopButton [2].SetActive(true);
			UIManager.current.TutorialShopText.text = "Tap here to view HEAD SHOP".ToUpper();
			UIManager.current.TutorialShopButton [1].SetActive (false);
		}
		// Every tap previews the weapon, even a locked one, and sets its Damage and PriceWeapon.
		// ViewWeapon records the last one viewed.
		PlayerController.current.SetUpForPlayer (gameObject.name);
		PlayerPrefs.SetString ("ViewWeapon", gameObject.name);
		ItemManager.current.LoadWeapons (gameObject.name);
		nameWeapon = ItemManager.current.nameWeapon;
		nameChar = ItemManager.current.nameChar;
		// The level is the last character of the name, as PlayerController.getLevelWeapon reads
		// it. Level 1 can always be bought; a higher one only once the level below is owned, which
		// is what PopUpCannotUpgrade tells.
		levelWeapon = gameObject.name [gameObject.name.Length - 1].ToString ();
		if (levelWeapon == "1") {
			UIManager.current.CanUpgrade = true;
		} else {
			string levelBelow = gameObject.name.Substring (0, gameObject.name.Length - 1) + (int.Parse (levelWeapon) - 1);
			UIManager.current.CanUpgrade = PlayerPrefs.GetInt (levelBelow + "Unlock") == 1;
		}
		GameManager.current.InformationPanel.SetActive (true);
		// Only an owned weapon, where the key is nonzero, becomes CurrentWeapon and has its
		// SetFullWeapon saved before CheckFullSet runs. A locked weapon only shows the unlock
		// button.
		if (PlayerPrefs.GetInt (gameObject.name + "Unlock") == 0) {
			GameManager.current.UnlockButton.SetActive (true);
			UIManager.current.DisplayItemInformation (nameWeapon, nameChar, PlayerController.current.Damage.ToString (), "Locked", levelWeapon);
		} else {
			GameManager.current.UnlockButton.SetActive (false);
			PlayerPrefs.SetString ("CurrentWeapon", gameObject.name);
			PlayerPrefs.SetString ("SetFullWeapon", nameChar);
			// Set up again now that SetFullWeapon is saved, so DamageCurrent includes the set bonus.
			PlayerController.current.SetUpForPlayer (gameObject.name);
			PlayerController.current.CheckFullSet ();
			UIManager.current.setDamageText ();
			UIManager.current.DisplayItemInformation (nameWeapon, nameChar, PlayerController.current.Damage.ToString (), "Unlocked", levelWeapon);
		}
	}
}
