using UnityEngine;

public class DellObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the effect 1.5 seconds after it appears.
		Destroy(this.gameObject,1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
