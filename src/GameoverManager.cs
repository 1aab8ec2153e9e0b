using UnityEngine;
using JellyMadGames;
/// <summary>
/// Holds no behaviour; its lifecycle methods are empty.
/// </summary>
public class GameoverManager : MonoBehaviour {

	void OnEnable () {
		
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
