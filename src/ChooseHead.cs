/*
 * Handles a tap on a head item in the shop, following the same flow as the body. It highlights the
 * item, previews it, and loads its details through ItemManager.current.LoadHeads. If
 * "<name>Unlock" is 0 it shows the unlock button; otherwise it equips the item as CurrentHead and
 * refreshes the full-set and damage texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ChooseHead : MonoBehaviour {
	string nameHead, nameChar, idHead;
	float price;
	// Use this for initialization
	void Start () {
		
	}

	//Choose Head
	public void OnClickHead(){
		UIManager.current.SwitchItemSound.Play ();
		// If HeadButton is missing from the scene, only the sprite copy is skipped.
		GameObject HeadButton = GameObject.Find ("HeadButton");
		UIManager.current.SelectContainer.SetActive (true);
		UIManager.current.SelectContainer.transform.position = gameObject.transform.position;
		SelectContainer.current.SetPos (gameObject);
		Sprite AvatarHead = GetComponent<Image> ().sprite;
		if (HeadButton != null) {
			HeadButton.GetComponent<Image> ().sprite = AvatarHead;
		}
		// A one-time tutorial step, guarded by a flag that is set at once. It points the finger at
		// shop button 4 and hides button 3.
		if(PlayerPrefs.GetInt("TutorialButtonHead") == 0 ){
			PlayerPrefs.SetInt ("TutorialButtonHead", 1);
			UIManager.current.TutorialFingerShop.transform.position=UIManager.current.TutorialShopButton [4].transform.position;
			UIManager.current.TutorialShopButton [4].SetActive(true);
			UIManager.current.TutorialShopText.text = "Tap here to view BODY SHOP".ToUpper();
			UIManager.current.TutorialShopButton [3].SetActive (false);
		}
		// The preview happens before the lock check, so locked heads also appear on the player.
		PlayerController.current.SetUpItemPlayer (gameObject.name, "Head");
		PlayerPrefs.SetString ("ViewHead", gameObject.name);
		ItemManager.current.LoadHeads (gameObject.name);
		nameHead = ItemManager.current.nameHead;
		nameChar = ItemManager.current.nameHeadChar;
		idHead=ItemManager.current.idHead;
		price = ItemManager.current.priceHead;
		GameManager.current.InformationPanel.SetActive (true);
		if (PlayerPrefs.GetInt( gameObject.name + "Unlock") == 0) {
			GameManager.current.ItemUnlockButton.SetActive (true);
			UIManager.current.DisplayItemInformation (nameHead, nameChar, "0", "Locked", "1");
		} else {
			GameManager.current.ItemUnlockButton.SetActive (false);
			PlayerPrefs.SetString ("CurrentHead",gameObject.name);
			PlayerController.current.SetUpItemPlayer (gameObject.name, "Head");
			// The set name reaches PlayerPrefs before CheckFullSet and setDamageText are called,
			// so any stored state those calls read already includes this head.
			PlayerPrefs.SetString ("SetFullHead", nameChar);
			PlayerController.current.CheckFullSet ();
			UIManager.current.setDamageText ();
			UIManager.current.DisplayItemInformation (nameHead, nameChar, "0", "Unlocked", "1");
		}
	}

	void SetUpForPlayer(){

	}
	// Update is called once per frame
	void Update () {
	}
}
