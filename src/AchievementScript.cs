/*
 * Tracks fourteen achievements whose progress lives in PlayerPrefs and shows it on the entries of
 * Achi. Each time the component is enabled, OnEnable reads the stored kill, combo and battle
 * counters. For each entry it does one of three things: writes "count/goal" into the label, shows
 * the entry's first child once the goal is met, or marks the entry COMPLETED if its "AchiN" flag
 * is set. GetAchi1 claims one achievement: it stores the flag, switches the entry to COMPLETED and
 * passes the reward from coinAchi to UIManager.current.AddCoins. GetAchi1 writes the same flag
 * keys that OnEnable reads, so a claim persists across later enables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementScript : MonoBehaviour {

	/// <summary>
	/// OnEnable touches indices 0 to 13, so the array needs at least 14 entries. Entry i stands for
	/// achievement number i+1. Each entry needs a first child that is toggled and a third child
	/// whose own first child carries the Text label.
	/// </summary>
	public GameObject[] Achi;
	static Dictionary<string,int> dj;
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Takes the achievement number as a string. For example, "3" gives the flag key "Achi3", the
	/// entry Achi[2] and 500 coins from coinAchi. The sound and the flag are written first. So a
	/// string that int.Parse rejects, or a number past the end of Achi, still plays the sound and
	/// stores the flag before the exception stops the label change and the coin award.
	/// </summary>
	public void GetAchi1(string achi_){
		string achiName = "Achi" + achi_;
		GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt (achiName,1);
		// Hides the child that OnEnable showed when the goal was reached, giving the entry the
		// same look OnEnable gives a flagged one.
		Achi [int.Parse(achi_)-1].transform.GetChild (0).gameObject.SetActive (false);
		Achi [int.Parse(achi_)-1].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		// The reward is looked up by the original string, not the parsed index, so its spelling
		// must match a case in coinAchi.
		UIManager.current.AddCoins (coinAchi(achi_));

	}

	/// <summary>
	/// Maps an achievement number string to its coin reward. Matching is on the exact text, so "03"
	/// or " 3" fall through to 0 even though int.Parse in GetAchi1 accepts them.
	/// </summary>
	float coinAchi(string _achi){
		switch (_achi) {
		case "1":
			return 50;
			
		case "2":
			return 150;

		case "3":
			return 500;
			
		case "4":
			return 200;

		case "5":
			return 500;
			
		case "6":
			return 400;

		case "7":
			return 800;
			
		case "8":
			return 700;

		case "9":
			return 1500;
			
		case "10":
			return 1000;

		case "11":
			return 2000;
			
		case "12":
			return 1000;

		case "13":
			return 100;
			
		case "14":
			return 500;
			
		}
		// Any unlisted string, null included, gives zero coins.
		return 0;
	}

	/// <summary>
	/// Rebuilds every label from stored state on each enable, so counters that changed while the
	/// panel was hidden show the next time it opens. Unset keys read as 0, so a fresh install shows
	/// each entry as "0/goal" and leaves child 0 as it is in the scene.
	/// </summary>
	void OnEnable(){
		
		// The claimed flag is tested before the counter, so a claimed achievement shows COMPLETED
		// whatever the counter now holds.
		if (PlayerPrefs.GetInt ("Achi1") == 0) {
			// The progress text uses the float's own formatting: a stored 250 gives "250/1000". At
			// 1000 or above, the else branch clamps the text to "1000/1000" and shows child 0.
			if (PlayerPrefs.GetFloat ("AllSoldierKilled") < 1000) {
				Achi [0].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllSoldierKilled") + "/1000";
			} else {
				Achi [0].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [0].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [0].transform.GetChild (0).gameObject.SetActive (false);
			Achi [0].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		// Achievements 1, 2 and 3 all read AllSoldierKilled, so one counter can meet several goals
		// at once. For example, 12000 marks 1 and 2 as ready while 3 reads "12000/100000".
		if (PlayerPrefs.GetInt ("Achi2") == 0) {
			if (PlayerPrefs.GetFloat ("AllSoldierKilled") < 10000) {
				Achi [1].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllSoldierKilled") + "/10000";
			} else {
				Achi [1].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "10000/10000";
				Achi [1].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [1].transform.GetChild (0).gameObject.SetActive (false);
			Achi [1].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi3") == 0) {
			if (PlayerPrefs.GetFloat ("AllSoldierKilled") < 100000) {
				Achi [2].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllSoldierKilled") + "/100000";
			} else {
				Achi [2].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "100000/100000";
				Achi [2].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [2].transform.GetChild (0).gameObject.SetActive (false);
			Achi [2].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		// Achievements 4 to 9 repeat the pattern in pairs on three boss counters, with goals of
		// 1000 and 10000.
		if (PlayerPrefs.GetInt ("Achi4") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss1Killed") < 1000) {
				Achi [3].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss1Killed") + "/1000";
			} else {
				Achi [3].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [3].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [3].transform.GetChild (0).gameObject.SetActive (false);
			Achi [3].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi5") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss1Killed") < 10000) {
				Achi [4].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss1Killed") + "/10000";
			} else {
				Achi [4].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "10000/10000";
				Achi [4].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [4].transform.GetChild (0).gameObject.SetActive (false);
			Achi [4].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi6") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss2Killed") < 1000) {
				Achi [5].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss2Killed") + "/1000";
			} else {
				Achi [5].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [5].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [5].transform.GetChild (0).gameObject.SetActive (false);
			Achi [5].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi7") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss2Killed") < 10000) {
				Achi [6].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss2Killed") + "/10000";
			} else {
				Achi [6].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "10000/10000";
				Achi [6].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [6].transform.GetChild (0).gameObject.SetActive (false);
			Achi [6].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi8") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss3Killed") < 1000) {
				Achi [7].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss3Killed") + "/1000";
			} else {
				Achi [7].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [7].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [7].transform.GetChild (0).gameObject.SetActive (false);
			Achi [7].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi9") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss3Killed") < 10000) {
				Achi [8].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss3Killed") + "/10000";
			} else {
				Achi [8].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "10000/10000";
				Achi [8].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [8].transform.GetChild (0).gameObject.SetActive (false);
			Achi [8].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		// The Allboss4Killed pair uses smaller goals: 100 and 1000.
		if (PlayerPrefs.GetInt ("Achi10") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss4Killed") < 100) {
				Achi [9].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss4Killed") + "/100";
			} else {
				Achi [9].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "100/100";
				Achi [9].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [9].transform.GetChild (0).gameObject.SetActive (false);
			Achi [9].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi11") == 0) {
			if (PlayerPrefs.GetFloat ("Allboss4Killed") < 1000) {
				Achi [10].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Allboss4Killed") + "/1000";
			} else {
				Achi [10].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [10].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [10].transform.GetChild (0).gameObject.SetActive (false);
			Achi [10].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}


		// Achievement 12 is the only one on AllFinishCombo, with a goal of 1000.
		if (PlayerPrefs.GetInt ("Achi12") == 0) {
			if (PlayerPrefs.GetFloat ("AllFinishCombo") < 1000) {
				Achi [11].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllFinishCombo") + "/1000";
			} else {
				Achi [11].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "1000/1000";
				Achi [11].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [11].transform.GetChild (0).gameObject.SetActive (false);
			Achi [11].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		// Achievements 13 and 14 share AllBattle, with goals of 100 and 500.
		if (PlayerPrefs.GetInt ("Achi13") == 0) {
			if (PlayerPrefs.GetFloat ("AllBattle") < 100) {
				Achi [12].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllBattle") + "/100";
			} else {
				Achi [12].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "100/100";
				Achi [12].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [12].transform.GetChild (0).gameObject.SetActive (false);
			Achi [12].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}

		if (PlayerPrefs.GetInt ("Achi14") == 0) {
			if (PlayerPrefs.GetFloat ("AllBattle") < 500) {
				Achi [13].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AllBattle") + "/500";
			} else {
				Achi [13].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "500/500";
				Achi [13].transform.GetChild (0).gameObject.SetActive (true);
			}
		} else {
			Achi [13].transform.GetChild (0).gameObject.SetActive (false);
			Achi [13].transform.GetChild (2).GetChild (0).gameObject.GetComponent<Text> ().text = "COMPLETED";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
