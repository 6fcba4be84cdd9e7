/*
 * Runs the main menu. Start preloads ads when the ad helper exists, shows saved coins and reveals
 * the store button after one second. OnClick routes each named button to scene loads, links, panel
 * tweens or the promo-code unlock. initUI slides menu elements into place and is started here
 * after the cross-promo closes, and by the menu tank when it stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {

    public GameObject Settings;
    public GameObject storeBtn;
    public GameObject NoConnection;
    public GameObject CrossPromo;
    public GameObject[] menuUI = new GameObject[5];
    public GameObject tankObj;
	public static MenuManager instance;
	public Text totalCoins;
	public Text promoText;
	// Use this for initialization
	void Start () {
        instance = this;
		if (GoogleMobileAdsDemoScript.instance) {

			GoogleMobileAdsDemoScript.instance.RequestInterstitial();
			GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();

		}
		totalCoins.text = GameManager.instance.totalCoins.ToString();

        Invoke("showStoreBtn", 1f);
    }

		
    void showStoreBtn()
    {
		// The store button shows when rateme_id is unset or equals "1".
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

    public void OnClick(string str)
    {
        switch (str)
        {
            #region Cross Promo
            case "ClosePromo":
                Debug.Log("Close promo clicked");
                CrossPromo.SetActive(false);
                SoundManager.instance.startBackGoundMusic(0);
                SoundManager.instance.playButtonClick();
                // Started by name, so it runs as a coroutine on this MenuManager. Both promo
                // buttons close the panel, restart music 0 and play the intro.
                instance.StartCoroutine("initUI");
                break;
            
            case "ClickPromo":
                Debug.Log("Cross promo clicked");
                Application.OpenURL(ReadXML.crossPromoLink);
                CrossPromo.SetActive(false);
                SoundManager.instance.startBackGoundMusic(0);
                SoundManager.instance.playButtonClick();
                instance.StartCoroutine("initUI");
                break;
            #endregion

            case "Play":

                GameEnums.sSceneToBeLoaded = "TrainSelection";
                // Loads TrainSelection directly, without passing through the Loading scene used
                // elsewhere.
                SceneManager.LoadScene(GameEnums.sSceneToBeLoaded);
                SoundManager.instance.playButtonClick();
                break;

            case "LikeUs":
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
                
                SoundManager.instance.playButtonClick();
                break;

  
            case "Settings":
                // The settings panel opens and closes only by scaling: up to 1 over 2 seconds, and
                // down to 0 over 0.3 seconds.
                iTween.ScaleTo(Settings, iTween.Hash("x", 1, "y", 1, "time", 2, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
                SoundManager.instance.playButtonClick();
                SoundManager.instance.StartCoroutine("playImpactSound", 0.5f);
                break;
            
            case "CloseSettings":
                iTween.ScaleTo(Settings, iTween.Hash("x", 0, "y", 0, "time", 0.3, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
                SoundManager.instance.playButtonClick();
                break;

            case "Promo":
                SoundManager.instance.playButtonClick();

							// A null promocode shows the NoConnection panel, which Delay hides 2
							// seconds later. A wrong code does nothing.
							if(ReadXML.promocode != null)
							{
										if(promoText.text == ReadXML.promocode)
										{
												Debug.Log("Unlock All done>>>");
												// A matching code removes ads, stores entries 1 to 5
												// as TRAIN_SELECTION through GameManager, unlocks
												// all 11 levels and shrinks the settings panel.
												PlayerPrefs.SetInt(GameEnums.NoAdsDone,1);
																GameManager.instance.SetCurrentValueToDB(1, GAME_STATE.TRAIN_SELECTION);
																GameManager.instance.SetCurrentValueToDB(2, GAME_STATE.TRAIN_SELECTION);
																GameManager.instance.SetCurrentValueToDB(3, GAME_STATE.TRAIN_SELECTION);
																GameManager.instance.SetCurrentValueToDB(4, GAME_STATE.TRAIN_SELECTION);
																GameManager.instance.SetCurrentValueToDB(5, GAME_STATE.TRAIN_SELECTION);
														PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels,11);
												iTween.ScaleTo(Settings, iTween.Hash("x", 0, "y", 0, "time", 0.2, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
										}
							}
							else
							{
									 NoConnection.SetActive(true);
                Invoke("Delay", 2);
							}
                break;
        }
    }

    void Delay()
    {
        NoConnection.SetActive(false);
    }

   public IEnumerator initUI()
    {
        //For initial UI Play
        yield return new WaitForSeconds(0f);
        // Each element tweens in local space to its fixed y over 0.5 seconds after a 1.3 second
        // delay. The fade handler on menuUI[9] is enabled at once, not after the moves.
        iTween.MoveTo(menuUI[4].gameObject, iTween.Hash("y", -294.56, "time", 0.5f, "delay", 1.3, "islocal", true,"easetype",iTween.EaseType.easeOutExpo));
        iTween.MoveTo(menuUI[5].gameObject, iTween.Hash("y", -294.56, "time", 0.5f, "delay", 1.3, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(menuUI[6].gameObject, iTween.Hash("y", -250, "time", 0.5f, "delay", 1.3, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(menuUI[7].gameObject, iTween.Hash("y", -292.6, "time", 0.5f, "delay", 1.3, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(menuUI[10].gameObject, iTween.Hash("y", 250, "time", 0.5f, "delay", 1.3, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));

        menuUI[9].GetComponent<FadeEffectHandler>().enabled =true;
    }

     IEnumerator onTweenComplete()
    {
        yield return null;
        // Asks SoundManager to run playImpactSound four times, with 0.7, 1.3, 1.9 and 8 as
        // arguments.
        SoundManager.instance.StartCoroutine("playImpactSound", 0.7f);
        SoundManager.instance.StartCoroutine("playImpactSound", 1.3f);
        SoundManager.instance.StartCoroutine("playImpactSound", 1.9f);
        SoundManager.instance.StartCoroutine("playImpactSound", 8);
    }
    public void showStore()
    {
        // Opens the store by scaling menuUI[11] up to 1 over 2 seconds.
        iTween.ScaleTo(menuUI[11].gameObject, iTween.Hash("x", 1, "y", 1, "time", 2, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
      
    }

}
