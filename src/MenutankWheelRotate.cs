using UnityEngine;

public class MenutankWheelRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Shares the tank's static stop flag, so the wheels stop together with the treads.
        if(!MenuTankScript.stopTank)
            transform.Rotate(Vector3.right * Time.deltaTime * 150);
	}
}
