using UnityEngine;

public class MenuTankScript : MonoBehaviour {
    public GameObject leftTrackMesh;
    public GameObject rightTrackMesh;
    public GameObject maniGun;
    float i;
    public static bool stopTank;
    public static MenuTankScript instance;
    // Use this for initialization
    void Start () {
        instance = this;
        stopTank = false;
	}
	
	// Update is called once per frame
	void Update () {
        // A static flag, set by stopTankMovement and reset in Start, so a menu reload drives in again.
        if (stopTank)
            return;

	
        // Scrolling the offset by time/6 makes the treads appear to move; it wraps every 6 seconds
        // at a tiling of 1.
        leftTrackMesh.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(Time.time / 6, 0));
        rightTrackMesh.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(Time.time / 6, 0));
        leftTrackMesh.GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(Time.time / 6, 0));
        rightTrackMesh.GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(Time.time / 6, 0));

    

    }

    public void stopTankMovement()
    {
        // The static flag also stops the wheel rotation script.
        stopTank = true;
        MenuManager.instance.StartCoroutine("initUI");
        GetComponent<Animator>().enabled = false;
        SoundManager.instance.startBackGoundMusic(3);
    }

    public void moveGun()
    {
        maniGun.GetComponent<Animator>().enabled = true;
        SoundManager.instance.startBackGoundMusic(2);
    }
}
