/*
 * Plays the level-complete tally: after a 2-second delay it counts enemies killed, then level
 * coins, then the saved total, each from 0 over one second. Each count's callback starts the next
 * tween once it reaches its target. It also raises the saved unlocked-level count and may show an
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;
public class LC_Script : MonoBehaviour {
    public Text[] lc_Coins = new Text[3];

    // Use this for initialization
    void OnEnable() { 
        iTween.ValueTo(gameObject, iTween.Hash("from",0, "to", GameManger.instance.enemiesKilledInCurrentLevel , "delay", 2 , "time", 1, "onupdate", "EnemiesKilled"));

				// Unlocks at most one level per completion. With 3 levels unlocked and current
				// level 4, the saved count becomes 4; replaying level 2 changes nothing.
				if(GameEnums.iCurrentLevel>PlayerPrefs.GetInt (GameEnums.sTotalUnlockedLevels))
					{
						PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels,PlayerPrefs.GetInt (GameEnums.sTotalUnlockedLevels)+1);

					}
        Invoke("delayAdd",2);
    }

    void delayAdd()
    {
				if (PlayerPrefs.GetInt (GameEnums.NoAdsDone) != 1) {
						GameManger.instance.ShowAds ();
				}
    }

    void EnemiesKilled(int newValue)
    {
        lc_Coins[0].text = "Enemies Killed : " + newValue.ToString();


        // The coin count starts only when the shown value equals the kill target exactly, 0.2
        // seconds later.
        if (newValue == GameManger.instance.enemiesKilledInCurrentLevel)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameManger.instance.coinsInCurrentLevel, "delay", 0.2, "time", 1, "onupdate", "coinsInCurrentLevel"));
        }
    }

    void coinsInCurrentLevel(int newValue)
    {
        lc_Coins[1].text = "Coins : " + newValue.ToString() ;
        if (newValue == GameManger.instance.coinsInCurrentLevel)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", PlayerPrefs.GetInt(GameEnums.TotalCoins), "delay", 0.2, "time", 1, "onupdate", "totalCoins"));
        }
    }

    void totalCoins(int newValue)
    {
        lc_Coins[2].text = "Total Coins : " + newValue.ToString();
}
}
