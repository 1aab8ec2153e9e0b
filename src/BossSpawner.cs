/*
 * Keeps spawn settings and a list of spawned objects, with helpers that count the live ones and
 * drop a point onto the ground below it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSpawner : MonoBehaviour {

	public GameObject[] Objectman;
	List<GameObject> spawnList=new List<GameObject>();
	int indexSpawn;
	public float TimeSpawn= 3;
	public int MaxObject = 10;
	int ObjectsNumber = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Counts non-null entries, restarting from zero at any entry whose Enemy Hp is below zero. For
	/// example, Hp values 5, -1 and 3 give a count of 1. Each entry needs an Enemy component.
	/// </summary>
	void ObjectExistCheck(){
		ObjectsNumber = 0;
		foreach (GameObject k in spawnList) {
			if (k != null) {
				ObjectsNumber++;
				if (k.GetComponent<Enemy> ().Hp < 0) {
					ObjectsNumber = 0;
				}
			}
		}
	}

	void OnDrawGizmos()  
	{  
	}

	Vector3 DetectGround(Vector3 position)
	{
		RaycastHit hit;
		if (Physics.Raycast ( position, - Vector3.up, out hit, 1000))
		{
			return hit.point;
		}

		return position;
	}

}
