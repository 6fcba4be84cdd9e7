using UnityEngine;

public class LoadingRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins the loading icon clockwise at 100 degrees per second, independent of frame rate.
		GetComponent<RectTransform>().Rotate(0,0,-100 * Time.deltaTime);
	}
}
