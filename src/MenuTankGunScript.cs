/*
 * Ends the menu gun animation: showMenu stops the Animator, enables the fire particle and plays
 * the blast sound, then starts background track 0 after 0.4 seconds.
 */
using UnityEngine;

public class MenuTankGunScript : MonoBehaviour {
    public GameObject menuUiObj;
    public GameObject fireParticle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showMenu()
    {
        GetComponent<Animator>().enabled = false;
        fireParticle.SetActive(true);
        SoundManager.instance.playBlastSound();
        Invoke("delayBgSound",0.4f);
    }

    void delayBgSound()
    {
        SoundManager.instance.startBackGoundMusic(0);
    }
}
