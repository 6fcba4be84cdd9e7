/*
 * Runs one level of the tank game as a scene-wide singleton: Awake spawns the selected tank, Start
 * builds the enemy list and shield table, and Update drives the countdown and a staggered air
 * strike. UI buttons call the public methods, which switch cameras, forward gun input to other
 * singletons, change the state field, show win, fail or pause pages and load scenes. Any state
 * other than ingameState stops Update's timer and air strike.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GameManger : MonoBehaviour {

    public enum GameState
    {
        ingameState,
        levelFailedState,
        levelWinState,
        gameWinState,
        pauseState
    }

    /// <summary>
    /// Static, so it survives scene loads; starting 60 seconds in the past makes the first ShowAds
    /// call eligible at once.
    /// </summary>
    public static float currentTime = -60f;
    float Adtimer = 60f;
    /// <summary>
    /// Current game state; Update only runs the timer and air strike while it is ingameState.
    /// </summary>
    public GameManger.GameState buttonClick;

    public GameObject cam1;
    public GameObject cam2;

    public GameObject levelCompletePage;
    public GameObject levelFailedPage;
    public GameObject pausePage;

    public GameObject playerBulletHitEffectFadeIn;
    public GameObject playerBulletHitEffectFadeOut;

    public GameObject upgradeTankPopUp;

    public static GameManger instance;

    public GameObject[] tankList = new GameObject[5];
    public int tankNo;
    public GameObject playerHealthBar;
    public Text timmerText;
    /// <summary>
    /// Toggle counter for camZoomStatus, which keeps it at -1 or 0 between calls.
    /// </summary>
    int count = -1;


    /// <summary>
    /// Time.time, in whole seconds, that the countdown is measured from; set in Start only when
    /// isTutorialFinish is true.
    /// </summary>
    public int start_time;
    int min;
    int sec;
    int remaining_time;
    public int LevelTime = 150;
    bool showAirForceBlastEffect;
    int enemyIndex;
    public List<GameObject> enemiesObj = new List<GameObject>();

    /// <summary>
    /// Maximum shield per tank index 0 to 5, filled in Start; damage is divided by the entry for
    /// tankNo.
    /// </summary>
    public Dictionary<int, int> playerSheild = new Dictionary<int, int>();

    public int enemiesKilledInCurrentLevel;
    public int coinsInCurrentLevel;

    public GameObject airForceBlastEffect;
    public GameObject missileHitEffect;


    [HideInInspector]
    public GameObject playerObj;
    public GameObject tankPos;
    float lastBlastTime;
    public GameObject airSupportTxt;

    public bool isTutorialFinish = true;

    void Awake()
    {
        // Set before spawning, so scripts on the spawned tank can already reach instance when they
        // wake inside Instantiate.
        instance = this;
        tankNo = GameEnums.i_CurrentTrainSelected;
        Instantiate(tankList[tankNo],tankPos.transform.position,tankPos.transform.rotation);
        playerObj = GameObject.FindGameObjectWithTag("Player");
    }

    // Use this for initialization
    void Start () {
        if(GoogleMobileAdsDemoScript.instance.bannerView!=null)
        {
            GoogleMobileAdsDemoScript.instance.bannerView.Destroy();
        }
        playerSheild[0] = 100;
        playerSheild[1] = 200;
        playerSheild[2] = 300;
        playerSheild[3] = 400;
        playerSheild[4] = 500;
        playerSheild[5] = 600;

        // Moving and standing enemies share one list; the air strike later tells them apart by
        // tag.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i=0 ;i <enemies.Length ;i++)
        {
            enemiesObj.Add(enemies[i]);
        }

        GameObject[] standingEnemies = GameObject.FindGameObjectsWithTag("StandingEnemy");
        for (int i = 0; i < standingEnemies.Length; i++)
        {
            enemiesObj.Add(standingEnemies[i]);
        }
       
        cam2 = GameObject.FindGameObjectWithTag("GunCamera");
        cam2.SetActive(false);
        remaining_time = LevelTime;
        if (isTutorialFinish)
        {
            start_time = (int)Time.time;
        }
        
	}

    // Update is called once per frame
    void Update() {

    

        if (buttonClick == GameManger.GameState.ingameState)
        {
            timmerFunctionality();
            if (showAirForceBlastEffect)
            {
                // A strike fires once at least 0.7 seconds have passed since lastBlastTime.
                if (0.7f - (Time.time-lastBlastTime) <= 0)
                {
                    if (enemyIndex != enemiesObj.Count)
                    {
                        if (enemiesObj.Count == 0)
                            return;
                        // Destroyed enemies stay in the list as null entries; they are skipped but
                        // still advance enemyIndex and reset the 0.7 second wait.
                        if (enemiesObj[enemyIndex] != null)
                        {
                            Instantiate(airForceBlastEffect, enemiesObj[enemyIndex].transform.position, transform.rotation);
                            SoundManager.instance.playBlastSound();
                           
                            if (enemiesObj[enemyIndex].tag != "Enemy")
                            {
                                enemiesObj[enemyIndex].GetComponent<standingEnemyScript>().enemyHelathBar("airForce");
                            }
                            else
                            {
                                enemiesObj[enemyIndex].GetComponent<EnemyScript>().enemyHelathBar("airForce");
                            }
                        }
                        lastBlastTime = Time.time;
                        enemyIndex++;

                    }
                    else
                    {
                        // After the last enemy the index resets and the strike stays off until
                        // showBlastEffect arms it again.
                        enemyIndex = 0;
                        showAirForceBlastEffect = false;
                    }
                    
                }

            }
        }
    }

    public void camZoomStatus()
    {
        // count starts at -1: the first call makes it 0 and enables the gun camera; the next makes
        // it 1, swaps back and drops it to -1, so calls alternate.
        count++;
        if (count == 0)
        {
            cam2.SetActive(true);
            cam1.SetActive(false);
        }
        else
        {
            cam2.SetActive(false);
            cam1.SetActive(true);
            count -= 2;
        }
    }

    public void timmerFunctionality()
    {
        if (remaining_time > 0)
        {
            if (buttonClick != GameManger.GameState.levelFailedState && isTutorialFinish)
            {
                
                // Example: LevelTime 150 and 95 seconds since start_time give 55 remaining, shown
                // as 0 minutes 55 seconds.
                remaining_time = LevelTime - ((int)Time.time - start_time);

                min = remaining_time / 60;
                sec = remaining_time % 60;


                // The warning sound is requested on every frame of the last ten seconds.
                if (min == 0 && sec < 10)
                {
                    SoundManager.instance.playTimmer();
                }
            }
            timmerText.text = "Time - " + min.ToString("00 ")  + ":" + sec.ToString(" 00");
            
        }
        else
        {
          
            // When time runs out, a level already won is left alone; otherwise the level fails,
            // which also stops Update from calling this again.
            if (buttonClick != GameManger.GameState.levelWinState)
            {
                buttonClick = GameManger.GameState.levelFailedState;
                Debug.Log("Timer OFF");
                showLevelFailPopUp();
            }
        }
    }

    /// <summary>
    /// Coroutine: spawns the hit effect and shakes the camera, then shows the fade-in overlay for
    /// 0.8 seconds and the fade-out overlay for another 0.8.
    /// </summary>
    public IEnumerator showPlayerHitEffect()
    {
        Instantiate(missileHitEffect, playerObj.transform.position, playerObj.transform.rotation);
        Camera.main.GetComponent<jetPlane>().ShakeCamera();
        playerBulletHitEffectFadeIn.SetActive(true);
        yield return new WaitForSeconds(.8f);
        playerBulletHitEffectFadeIn.SetActive(false);
        playerBulletHitEffectFadeOut.SetActive(true);
        yield return new WaitForSeconds(.8f);
        playerBulletHitEffectFadeOut.SetActive(false);
    }

    public void upgradePopUpNextBtn()
    {
        // Reached from the upgrade pop-up that showLevelFailPopUp shows on later levels; it moves
        // on to the ordinary failed page.
        showLevelFailPopUpAfterUpgradePopUp();
        upgradeTankPopUp.SetActive(false);
    }

    public void upgradePopUpgradeBtn()
    {
        Application.LoadLevel("TrainSelection");
    }

    public void playerHealthBarStatus(float healthValue)
    {
        SoundManager.instance.playBlastSound();
        
        // Damage is a fraction of the tank's shield: with a shield of 300, a hit of 30 removes 0.1
        // of the bar.
        playerHealthBar.GetComponent<Image>().fillAmount -= (healthValue/ playerSheild[tankNo]);
        // The level fails once less than a tenth of the bar is left.
        if (playerHealthBar.GetComponent<Image>().fillAmount < .1)
        {
            showLevelFailPopUp();
        }
    }

    public void ShowAds()
    {
        // Ads are spaced at least 60 seconds apart; Unity Ads is tried first, with
        // GoogleMobileAdsDemoScript as the fallback.
        if (Time.time > currentTime + Adtimer)
        {

            if (Advertisement.IsReady())
            {

                Advertisement.Show();
            }
            else
            {
                GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            }
            currentTime = Time.time;
        }

    }

    public void startNextLevel()
    {
        Application.LoadLevel("TrainSelection");
    }

    public void restartLevel()
    {
        Application.LoadLevel("Level" + GameEnums.iCurrentLevel);
    }

    public void homePage()
    {
        Application.LoadLevel("TrainSelection");
    }

    public void resumeLevel()
    {
        pausePage.SetActive(false);
        buttonClick = GameManger.GameState.ingameState;
    }

    public void showLevelFailPopUp()
    {
        buttonClick = GameManger.GameState.levelFailedState;

        // From level 3 on, the upgrade pop-up comes first and its buttons lead to the failed page
        // or to tank selection.
        if (GameEnums.iCurrentLevel > 2)
        {
            SoundManager.instance.playLevelFailedMusic();
            SoundManager.instance.BackGroundSource.mute = false;
            upgradeTankPopUp.SetActive(true);
        }
        else
        {
            SoundManager.instance.playLevelFailedMusic();
            SoundManager.instance.BackGroundSource.mute = false;
            levelFailedPage.SetActive(true);
        }
        
    }

    public void showLevelFailPopUpAfterUpgradePopUp()
    {
        SoundManager.instance.playLevelFailedMusic();
        SoundManager.instance.BackGroundSource.mute = false;
        levelFailedPage.SetActive(true);
    }

    public void showLevelWinPopUp()
    {
        // The stored unlocked count grows by one only when the next level passes it: with 3
        // unlocked, winning level 3 stores 4; replaying level 1 changes nothing.
        GameEnums.iCurrentLevel++;
        if (GameEnums.iCurrentLevel > PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels))
        {
            PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels) + 1);
            Debug.Log("Increase Level: " + PlayerPrefs.GetInt(GameEnums.sTotalUnlockedLevels));
        }
        buttonClick = GameManger.GameState.levelWinState;
        SoundManager.instance.playLevelWinMusic();
        SoundManager.instance.BackGroundSource.mute = false;
        levelCompletePage.SetActive(true);
    }

    public void showGameWinPopUp()
    {
        buttonClick = GameManger.GameState.gameWinState;
    }

    public void showPausePage()
    {
        buttonClick = GameManger.GameState.pauseState;
        pausePage.SetActive(true);
    }






    /// <summary>
    /// Hides the air support prompt, if one is assigned, after forwarding the call.
    /// </summary>
    public void callAirForce()
    {
        RTCTankGunController.instance.callAirForce();
        if (airSupportTxt)
        {
            airSupportTxt.SetActive(false);
        }
        
    }


    /// <summary>
    /// Coroutine: plays the air force sound after 0.4 seconds, then 0.6 seconds later arms the
    /// sequence in Update, whose first strike follows 0.7 seconds after that.
    /// </summary>
    public IEnumerator showBlastEffect()
    {
        
        yield return new WaitForSeconds(.4f);
        SoundManager.instance.playAirForceMusic();
        yield return new WaitForSeconds(.6f);
        showAirForceBlastEffect = true;
        lastBlastTime = Time.time;

    }

    /// <summary>
    /// The gun turn methods only forward button events to MainGunMovementScript.
    /// </summary>
    public void requestToTurnGunLeft()
    {
        MainGunMovementScript.instance.turnLeft();
    }

    public void requestToTurnGunRight()
    {
        MainGunMovementScript.instance.turnRight();
    }

    public void requestToTurnGunStop()
    {
        MainGunMovementScript.instance.defaultState();
    }

    public void gunFire()
    {
        RTCTankGunController.instance.Shooting();
    }

    public void smallGunFireDown()
    {
        RTCTankGunController.instance.smallGunBtnDown();
    }

    public void smallGunFireUp()
    {
        RTCTankGunController.instance.smallGunBtnUp();
        SoundManager.instance.stopMachineGun();
    }
}
