using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a "Spawner"-tagged object. While OnActive it makes one enemy every TimeSpawn seconds at
/// its own position, picking the prefab by the weights SpawnBossByProb set.
/// </summary>
public class EnemySpawner : MonoBehaviour {

	// The soldier, then Boss1 to Boss4, in the order of SpawnBossByProb's weights.
	public GameObject[] EnemyPrefabs;
	public float TimeSpawn = 5;

	float[] weights = { 100, 0, 0, 0, 0 };
	List<GameObject> spawnList = new List<GameObject> ();
	bool onActive;
	float nextSpawn;

	/// <summary>
	/// Switching it on schedules the first enemy TimeSpawn seconds later, by the TimeSpawn set at
	/// that moment; a TimeSpawn set while it is on counts from the next enemy.
	/// </summary>
	public bool OnActive {
		get { return onActive; }
		set {
			if (value && !onActive) {
				nextSpawn = Time.time + TimeSpawn;
			}
			onActive = value;
		}
	}

	void Update () {
		if (OnActive && Time.time >= nextSpawn) {
			nextSpawn = Time.time + TimeSpawn;
			SpawnOne ();
		}
	}

	/// <summary>
	/// Relative weights, e.g. (100, 0, 0, 0, 0) gives soldiers only and (60, 10, 10, 10, 10) a boss
	/// four times in ten.
	/// </summary>
	public void SpawnBossByProb (float soldier, float boss1, float boss2, float boss3, float boss4) {
		weights = new float[] { soldier, boss1, boss2, boss3, boss4 };
	}

	/// <summary>
	/// Removes every enemy this spawner made that is still there, for a new match.
	/// </summary>
	public void ResetGame () {
		for (int i = 0; i < spawnList.Count; i++) {
			if (spawnList [i] != null) {
				Destroy (spawnList [i]);
			}
		}
		spawnList.Clear ();
	}

	void SpawnOne () {
		int index = PickIndex ();
		if (index < 0) {
			return;
		}
		GameObject enemy = Instantiate (EnemyPrefabs [index]);
		enemy.transform.position = transform.position;
		enemy.SetActive (true);
		// Enemies destroy themselves when they die, so the ones already gone are dropped here.
		spawnList.RemoveAll (e => e == null);
		spawnList.Add (enemy);
	}

	// Index of a prefab drawn by weight, or -1 when no prefab has a positive weight.
	int PickIndex () {
		float total = 0;
		int last = -1;
		for (int i = 0; i < weights.Length; i++) {
			if (weights [i] > 0) {
				total += weights [i];
				last = i;
			}
		}
		float roll = Random.Range (0f, total);
		for (int i = 0; i <= last; i++) {
			roll -= weights [i];
			if (weights [i] > 0 && roll < 0) {
				return i;
			}
		}
		// Random.Range can return total itself.
		return last;
	}
}
