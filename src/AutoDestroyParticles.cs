using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour {

	public float timeDestroy=2;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		// Runs on every enable, so the object is removed timeDestroy seconds after it is shown.
		Destroy (gameObject,timeDestroy);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
