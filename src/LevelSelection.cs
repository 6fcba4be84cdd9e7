/*
 * Drives the level-select screen from the saved unlocked-level count. Awake seeds that count to 1,
 * and Start restyles every level button, counts visits and on even-numbered visits opens the store
 * popup. Level clicks go through the Loading scene. Unlocking all levels spends 100000 saved
 * coins, sets the count to 11 and re-runs the lock styling.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour {
    public GameObject[] LevelButton;
    public static LevelSelection instance;
    public GameObject StorePopUp;
    public Text totalCoins;
    public GameObject unlockAllLevelsBtn;

    public GameObject storeBtn;
    public Sprite[] _sprites;
    //Awake Function
    void Awake()
    {
        instance = this;
        if (!PlayerPrefs.HasKey(GameEnums.sTotalUnlockedLevels))
        {
            PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 1);
        }
    }
    //Start function
    void Start()
    {

        // 11 is the value UnlockALLLevels writes, so after that purchase the button stays hidden
        // on later visits.
        if (PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels)== 11)
        {
            unlockAllLevelsBtn.SetActive(false);
        }
        SoundManager.instance.startBackGoundMusic(0);
        instance = this;
        CheckForLocks();
        totalCoins.text = GameManager.instance.totalCoins.ToString();

        if (!PlayerPrefs.HasKey(GameEnums.PageCount_LevelSelection))
        {
            PlayerPrefs.SetInt(GameEnums.PageCount_LevelSelection, 1);
        }
        else
        {
            // The visit counter lives in PlayerPrefs, so it survives restarts: the first visit
            // sets 1 and each later visit adds 1.
            PlayerPrefs.SetInt(GameEnums.PageCount_LevelSelection, PlayerPrefs.GetInt(GameEnums.PageCount_LevelSelection) + 1);
        }

        // On visits 2, 4, 6 and so on, the store opens after 2 seconds. It is skipped only when
        // ads are removed and at least 10 levels are unlocked.
        if (PlayerPrefs.GetInt(GameEnums.PageCount_LevelSelection) % 2 == 0)
        {
           
					if(PlayerPrefs.GetInt (GameEnums.NoAdsDone) == 1 && PlayerPrefs.GetInt (GameEnums.sTotalUnlockedLevels) >= 10)
						{
								Debug.Log("All purchase done>> no need to pop up");
						}
						else
						{
            	Invoke("ShowStore",2);
						}
        }
		// The store button shows when rateme_id is unset or equals "1"; any other value leaves it
		// as placed in the scene.
		if(ReadXML.rateme_id != null)
				{
						if(ReadXML.rateme_id == "1")
						{
								storeBtn.SetActive(true);
						}
				}
				else
				{
						storeBtn.SetActive(true);
				}
    }

    public void ShowStore()
    {
			// Uses the same rateme_id rule as the store button, then grows the popup to full scale
			// over 2 seconds.
			if(ReadXML.rateme_id != null)
					{
							if(ReadXML.rateme_id == "1")
							{
									StorePopUp.SetActive(true);
									iTween.ScaleTo(StorePopUp, iTween.Hash("x", 1, "y", 1, "time", 2, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
									Debug.Log("CHK>>>> IF 1");
							}
					}
					else
					{
							Debug.Log("CHK>>>> ELSE");
								StorePopUp.SetActive(true);
								iTween.ScaleTo(StorePopUp, iTween.Hash("x", 1, "y", 1, "time", 2, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
					}
    }

  public void CheckForLocks()
    {
        int totalLevelUnlocked = PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels);
        Debug.Log("Total Unlock levels: " + totalLevelUnlocked);
        SetUnlockedLevelCount(totalLevelUnlocked);

    }

    //Unlock All the levels
    public void UnlockALLLevels()
    {
			// Requires at least the 100000 coins it takes; less is refused with no feedback.
			if(PlayerPrefs.GetInt (GameEnums.TotalCoins) >= 100000)
				{
						unlockAllLevelsBtn.SetActive(false);
        PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 11);
				// Coins are deducted in PlayerPrefs first, then GameManager's copy and the label
				// are refreshed from it so all three agree.
				PlayerPrefs.SetInt (GameEnums.TotalCoins, (PlayerPrefs.GetInt (GameEnums.TotalCoins) - 100000));
				GameManager.instance.totalCoins = PlayerPrefs.GetInt (GameEnums.TotalCoins);
				totalCoins.text = GameManager.instance.totalCoins.ToString();
        CheckForLocks();

				}
    }
   /// <summary>
   /// Index i counts as unlocked when i &lt; totalUnlocked. With 3 unlocked, buttons 0 to 2 get
   /// sprite 0 and show their text, and the rest get sprite 1 with text hidden. Each button needs
   /// an Image and a first child with a Text.
   /// </summary>
   void SetUnlockedLevelCount(int totalUnlocked)
    {
        for (int i = 0; i < LevelButton.Length; i++)
        {
            if (i >= totalUnlocked)
            {
                Debug.Log("Unlocked: ");
                LevelButton[i].GetComponent<Image>().sprite = _sprites[1];
                LevelButton[i].transform.GetChild(0).GetComponent<Text>().enabled = false;
            }
            else
            {
                Debug.Log("Locked: ");
                LevelButton[i].GetComponent<Image>().sprite = _sprites[0];
                LevelButton[i].transform.GetChild(0).GetComponent<Text>().enabled = true;
            }
        }
    }

    public void OnBackClick()
    {
        GameEnums.sSceneToBeLoaded = "TrainSelection";
        SceneManager.LoadScene("Loading");
    
    }
    //On Level button click
   public void OnLevelClick(int iLevelNumber)
    {
			Debug.Log("Jordan>>>> Onlevelclick: " + iLevelNumber);

        SoundManager.instance.playButtonClick();
        Debug.Log("OnLevelClick" + PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels));

        // Level numbers are 1-based against the count: with 3 unlocked, level 3 loads and level 4
        // is refused.
        if (iLevelNumber > (PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels)))
        {
            Debug.Log("you have clicked on unlocked level...");
            return;
        }

        // The Loading scene then opens "Level" plus the number, for example "Level3".
        GameEnums.sSceneToBeLoaded = ("Level" + iLevelNumber.ToString());
        SceneManager.LoadScene("Loading");
        Debug.Log("OnLevelClick" + (iLevelNumber));
        GameEnums.iCurrentLevel = iLevelNumber;

    }
}
