/// <summary>
/// PlayerPrefs keys and the values handed from one scene to the next.
/// </summary>
public static class GameEnums {

    public const string sTotalUnlockedLevels = "TotalUnlockedLevels";
    public const string NoAdsDone = "NoAdsDone";
    public const string TotalCoins = "TotalCoins";
    public const string PageCount_LevelSelection = "PageCount_LevelSelection";

    public static string sSceneToBeLoaded = string.Empty;
    public static int iCurrentLevel;
    public static int i_CurrentTrainSelected;
}
