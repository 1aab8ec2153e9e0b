using UnityEngine;

/// <summary>
/// The shop's selection frame.
/// </summary>
public class SelectContainer : MonoBehaviour {

	public static SelectContainer current;

	void Awake () { current = this; }

	/// <summary>
	/// Puts the frame on the tapped shop item.
	/// </summary>
	public void SetPos (GameObject item) {
		transform.position = item.transform.position;
	}
}
