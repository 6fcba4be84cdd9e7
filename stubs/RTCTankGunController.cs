// Stands in for the tank asset's gun controller on the player's tank prefab (own code written from the game's
// calls): the air strike call, the main gun shot and the machine gun button.
using UnityEngine;

public class RTCTankGunController : MonoBehaviour
{
    public static RTCTankGunController instance;
    public GameObject jetPlanePrefab;
    public GameObject shellPrefab;

    void Awake()
    {
        instance = this;
    }

    public void callAirForce()
    {
        Instantiate(jetPlanePrefab, transform.position + new Vector3(0, 30, -150), transform.rotation);
        GameManger.instance.StartCoroutine(GameManger.instance.showBlastEffect());
    }

    public void Shooting()
    {
        Instantiate(shellPrefab, transform.position, transform.rotation);
        SoundManager.instance.playBlastSound();
    }

    public void smallGunBtnDown()
    {
        SoundManager.instance.playMachineGun();
    }

    public void smallGunBtnUp()
    {
        // Firing ends with the button; GameManger stops the machine gun sound.
    }
}
