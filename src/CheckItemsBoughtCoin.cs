/*
 * Shows a shop item's price on this Text. It picks the price from ItemManager.current by keywords
 * in the parent object's name, and hides itself once the item's unlock flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CheckItemsBoughtCoin : MonoBehaviour {

	string parentUnlock;

	void OnEnable(){
		parentUnlock = transform.parent.gameObject.name + "Unlock";
		// Keywords are tested in order, so a name holding both "Level" and "Head" takes the
		// LoadWeapons branch. A name with no keyword leaves the text unchanged.
		if (parentUnlock.Contains ("Level")) {
			float price = 0;
			ItemManager.current.LoadWeapons (transform.parent.gameObject.name);
			// "Level 1" is tested first, so it also matches names such as "Level 10".
			if (parentUnlock.Contains ("Level 1")) {
				price = ItemManager.current.price1;
			} else if (parentUnlock.Contains ("Level 2")) {
				price = ItemManager.current.price2;
			} else if (parentUnlock.Contains ("Level 3")) {
				price = ItemManager.current.price3;
			} else if (parentUnlock.Contains ("Level 4")) {
				price = ItemManager.current.price4;
			} else if (parentUnlock.Contains ("Level 5")) {
				price = ItemManager.current.price5;
			}
			GetComponent<Text> ().text = price.ToString();
		} else if (parentUnlock.Contains ("Head")) {
			ItemManager.current.LoadHeads (transform.parent.gameObject.name);
			GetComponent<Text> ().text = ItemManager.current.priceHead.ToString();
		} else if (parentUnlock.Contains ("Body")) {
			ItemManager.current.LoadBodies (transform.parent.gameObject.name);
			GetComponent<Text> ().text = ItemManager.current.priceBody.ToString();
		} else if (parentUnlock.Contains ("Shoes")) {
			ItemManager.current.LoadShoes (transform.parent.gameObject.name);
			GetComponent<Text> ().text = ItemManager.current.priceShoes.ToString();
		}
	}

	void Update () {
		// Reads the key built in OnEnable, which is the same "<name>Unlock" flag that ChooseBody
		// and ChooseHead test.
		if (PlayerPrefs.GetInt (parentUnlock) == 1) {
			gameObject.SetActive (false);
		}
	}
}
