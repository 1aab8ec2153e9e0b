/*
 * Handles a tap on a body item in the shop. It highlights the item and previews it on the player.
 * It then shows the unlock button if the item's "<name>Unlock" flag is 0, or otherwise equips the
 * item and stores the choice in PlayerPrefs. Item details come from ItemManager.current once
 * LoadBodies has filled its body fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ChooseBody : MonoBehaviour {

	string nameBody,nameChar,idBody;
	float price;
	// Use this for initialization
	void Start () {
		
	}

	//On Click the Body
	public void OnClickBody(){
		UIManager.current.SwitchItemSound.Play ();
		// The button is found by name on every click; if BodyButton is missing, only the sprite
		// copy is skipped.
		GameObject BodyButton = GameObject.Find ("BodyButton");
		UIManager.current.SelectContainer.SetActive (true);
		UIManager.current.SelectContainer.transform.position = gameObject.transform.position;
		SelectContainer.current.SetPos (gameObject);
		Sprite AvatarBody = GetComponent<Image> ().sprite;
		if (BodyButton != null) {
			BodyButton.GetComponent<Image> ().sprite = AvatarBody;
		}
		// Runs once per install, because the flag is set to 1 at once. It moves the tutorial
		// pointer from shop button 5 to button 6.
		if(PlayerPrefs.GetInt("TutorialButtonBody") == 0 ){
			PlayerPrefs.SetInt ("TutorialButtonBody", 1);
			UIManager.current.TutorialFingerShop.transform.position=UIManager.current.TutorialShopButton [6].transform.position;
			UIManager.current.TutorialShopButton [6].SetActive (true);
			UIManager.current.TutorialShopButton [5].SetActive (false);
			UIManager.current.TutorialShopText.text = "Tap here to view SHOES SHOP".ToUpper();
		}
		// The preview happens before the lock check, so locked bodies are shown on the player too.
		PlayerController.current.SetUpItemPlayer (gameObject.name, "Body");
		PlayerPrefs.SetString ("ViewBody", gameObject.name);
		ItemManager.current.LoadBodies (gameObject.name);
		nameBody = ItemManager.current.nameBody;
		nameChar = ItemManager.current.nameBodyChar;
		idBody=ItemManager.current.idBody;
		price = ItemManager.current.priceBody;
		GameManager.current.InformationPanel.SetActive (true);
		if (PlayerPrefs.GetInt(gameObject.name + "Unlock") == 0) {
			GameManager.current.ItemUnlockButton.SetActive (true);
			UIManager.current.DisplayItemInformation (nameBody, nameChar, "0", "Locked", "1");
		} else {
			GameManager.current.ItemUnlockButton.SetActive (false);
			PlayerPrefs.SetString ("CurrentBody", gameObject.name);
			PlayerPrefs.SetString ("SetFullBody", nameChar);
			PlayerController.current.SetUpItemPlayer (gameObject.name, "Body");
			PlayerController.current.CheckFullSet ();
			UIManager.current.setDamageText ();
			UIManager.current.DisplayItemInformation (nameBody, nameChar, "0", "Unlocked", "1");
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
