using UnityEngine;
using UnityEngine.UI;

public class ChooseShoes : MonoBehaviour {

	string nameShoes,nameChar,idShoes;
	float price;

	//On Click the Shoes
	public void OnClickShoes(){
		UIManager.current.SwitchItemSound.Play ();
		// Find returns null when no active object has this name, so the sprite is only copied if
		// it does.
		GameObject ShoesButton = GameObject.Find ("ShoesButton");
		UIManager.current.SelectContainer.SetActive (true);
		UIManager.current.SelectContainer.transform.position = gameObject.transform.position;
		SelectContainer.current.SetPos (gameObject);
		Sprite AvatarShoes = GetComponent<Image> ().sprite;
		if (ShoesButton != null) {
			ShoesButton.GetComponent<Image> ().sprite = AvatarShoes;
		}
		// Runs only on the first shoes tap. The flag is saved first, then step 7, the shop
		// tutorial's last, is turned off.
		if(PlayerPrefs.GetInt("TutorialButtonShoes") == 0 ){
			PlayerPrefs.SetInt ("TutorialButtonShoes", 1);
			UIManager.current.TutorialShopButton [7].SetActive (false);
		}
		// Every tap previews the shoes, even a locked pair. ViewShoes records the last one viewed.
		PlayerController.current.SetUpItemPlayer (gameObject.name, "Shoes");
		PlayerPrefs.SetString ("ViewShoes", gameObject.name);
		ItemManager.current.LoadShoes (gameObject.name);
		nameShoes = ItemManager.current.nameShoes;
		nameChar = ItemManager.current.nameShoesChar;
		idShoes=ItemManager.current.idShoes;
		price = ItemManager.current.priceShoes;
		GameManager.current.InformationPanel.SetActive (true);
		// Only an owned pair, where the key is nonzero, becomes CurrentShoes and has its
		// SetFullShoes saved before CheckFullSet runs. A locked pair only shows the unlock button.
		if (PlayerPrefs.GetInt(gameObject.name + "Unlock") == 0) {
			GameManager.current.ItemUnlockButton.SetActive (true);
			UIManager.current.DisplayItemInformation (nameShoes, nameChar, "0", "Locked", "1");
		} else {
			GameManager.current.ItemUnlockButton.SetActive (false);
			PlayerPrefs.SetString ("CurrentShoes", gameObject.name);
			PlayerPrefs.SetString ("SetFullShoes", nameChar);
			PlayerController.current.SetUpItemPlayer (gameObject.name, "Shoes");
			PlayerController.current.CheckFullSet ();
			UIManager.current.setDamageText ();
			UIManager.current.DisplayItemInformation (nameShoes, nameChar, "0", "Unlocked", "1");
		}
	}
}
