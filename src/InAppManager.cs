/*
 * In Start, greys out and disables the remove-ads and unlock-all buttons when the PlayerPrefs
 * values show they were already bought; the purchase handlers write those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppManager : MonoBehaviour {


    public GameObject removeAds;
    public GameObject unlockAll;


    // Use this for initialization
    void Start () {

        if(PlayerPrefs.GetInt(GameEnums.NoAdsDone)==1)
        {
            removeAds.GetComponent<Image>().color = new Color(.5f, .5f, .5f, .5f);
            removeAds.GetComponent<Button>().enabled = false;
        }
        if (PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels)>=10)
        {
            unlockAll.GetComponent<Image>().color = new Color(.5f, .5f, .5f, .5f);
            unlockAll.GetComponent<Button>().enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnNoadsPurchase()
    {
        PlayerPrefs.SetInt(GameEnums.NoAdsDone, 1);        
        Debug.Log("OnNoADS purchase Successful");
    }

    /// <summary>
    /// Stores 11 unlocked levels, which meets the 10 or more that Start checks, so the unlock-all
    /// button is disabled on the next Start.
    /// </summary>
    public void OnUnlockAllPurchase()
    {
        GameManager.instance.SetCurrentValueToDB(1, GAME_STATE.TRAIN_SELECTION);
        GameManager.instance.SetCurrentValueToDB(2, GAME_STATE.TRAIN_SELECTION);
        GameManager.instance.SetCurrentValueToDB(3, GAME_STATE.TRAIN_SELECTION);
        GameManager.instance.SetCurrentValueToDB(4, GAME_STATE.TRAIN_SELECTION);
        GameManager.instance.SetCurrentValueToDB(5, GAME_STATE.TRAIN_SELECTION);
        PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 11);
        Debug.Log("Unlock all Successful");
    }


    public void OnClose()
    {
        // Hides the panel by scaling it to zero width and height, leaving the object active.
        transform.localScale = new Vector3(0, 0, 1);
    }
}
