using UnityEngine;

/// <summary>
/// Holds the game-over screen's rewarded-ad button and the effect it replaces.
/// </summary>
public class StartAdmob : MonoBehaviour {

	public static StartAdmob current;
	public GameObject GameOverButton;
	public GameObject EffectGameOver;

	void Awake () { current = this; }
}
