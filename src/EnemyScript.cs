using UnityEngine;

public class EnemyScript : MonoBehaviour {

    public int coins = 50;

    public void enemyHelathBar(string hitBy)
    {
        // An air strike kills the enemy; its kill and coins count for the level, and the last kill wins it.
        if (hitBy == "airForce")
        {
            GameManger.instance.enemiesKilledInCurrentLevel++;
            GameManger.instance.coinsInCurrentLevel += coins;
            PlayerPrefs.SetInt(GameEnums.TotalCoins, PlayerPrefs.GetInt(GameEnums.TotalCoins) + coins);
            Destroy(gameObject);
            if (GameManger.instance.enemiesKilledInCurrentLevel == GameManger.instance.enemiesObj.Count)
            {
                GameManger.instance.showLevelWinPopUp();
            }
        }
    }
}
