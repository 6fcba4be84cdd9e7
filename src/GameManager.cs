using UnityEngine;

public enum GAME_STATE
{
    TRAIN_SELECTION
}

/// <summary>
/// Menu-side data manager: the saved coin balance, and the unlocked slots of each selection screen.
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager instance;
    public int totalCoins;

    void Awake()
    {
        instance = this;
        totalCoins = PlayerPrefs.GetInt(GameEnums.TotalCoins);
    }

    public void SetCurrentValueToDB(int value, GAME_STATE state)
    {
        // For example, slot 3 of TRAIN_SELECTION is saved as "TRAIN_SELECTION3" = 1, an unlocked tank.
        PlayerPrefs.SetInt(state.ToString() + value, 1);
    }
}
