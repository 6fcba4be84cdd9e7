/*
 * Plays the level-failed tally in the same order as the completion screen: enemies killed, then
 * level coins, then saved total coins. Each callback starts the next tween only when its value
 * equals its target, and no level is unlocked here.
 */
using UnityEngine;
using UnityEngine.UI;
public class LF_Script : MonoBehaviour {
    public Text[] lf_Coins = new Text[3];

    // Use this for initialization
    void OnEnable() {  
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameManger.instance.enemiesKilledInCurrentLevel, "delay", 2, "time", 1, "onupdate", "EnemiesKilled"));
        // Two seconds after the panel appears an ad is shown, unless NoAdsDone is saved as 1.
        Invoke("delayAdd", 2);
    }

    void delayAdd()
    {
		if (PlayerPrefs.GetInt (GameEnums.NoAdsDone) != 1) {
						GameManger.instance.ShowAds ();
				}
    }

    void EnemiesKilled(int newValue)
    {
      lf_Coins[0].text = "Enemies Killed : " + newValue.ToString();

        if (newValue == GameManger.instance.enemiesKilledInCurrentLevel)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameManger.instance.coinsInCurrentLevel, "delay", 0.2, "time", 1, "onupdate", "coinsInCurrentLevel"));
        }
    }

    void coinsInCurrentLevel(int newValue)
    {
        lf_Coins[1].text = "Coins : " + newValue.ToString() ;
        if (newValue == GameManger.instance.coinsInCurrentLevel)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", PlayerPrefs.GetInt(GameEnums.TotalCoins), "delay", 0.2, "time", 1, "onupdate", "totalCoins"));
        }
    }

    void totalCoins(int newValue)
    {
        lf_Coins[2].text = "Total Coins : " + newValue.ToString();
    }
}
