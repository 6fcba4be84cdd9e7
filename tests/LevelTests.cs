/*
 * Drives the level-selection and level scenes through Engine in simulated time and checks what
 * they visibly do: which page or popup is active, texts, sounds, PlayerPrefs and GameManger's
 * statics. Each test loads a scene, sends it messages, runs Engine for a set number of seconds and
 * asserts on objects found by name through SceneTest's helpers. Prefs written before Engine.Load
 * are what the scene finds when it starts, and prefs carry over between loads within one test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : SceneTest
{
    [Fact]
    public void FirstLaunchOpensOneLevelThroughLoadingAndIgnoresLockedOnes()
    {
        Engine.Load("LevelSelection");
        Engine.Run(0.1f);
        // On a fresh install only the first button is expected to be unlocked, and the locked
        // button's label child is disabled.
        Assert.Equal("unlocked", Get<Image>("LevelButton0").sprite.name);
        Assert.Equal("locked", Get<Image>("LevelButton1").sprite.name);
        Assert.False(Find("LevelButton1").transform.GetChild(0).GetComponent<Text>().enabled);
        // Click 2 is expected to be ignored on a fresh install, so the selection scene is still
        // there a frame later. Click 1 goes through the Loading scene and, within 1.5 s, leaves
        // GameManger loaded with iCurrentLevel 1.
        Find("LevelSelection").SendMessage("OnLevelClick", 2);
        Engine.Run(0.1f);
        Assert.NotNull(Find("LevelSelection"));
        Find("LevelSelection").SendMessage("OnLevelClick", 1);
        Engine.Run(1.5f);
        Assert.Equal(1, GameEnums.iCurrentLevel);
        Assert.NotNull(Find("GameManger"));
    }

    [Fact]
    public void StorePopUpComesEverySecondVisitUnlessAllIsBought()
    {
        bool[] shown = new bool[4];
        // Prefs carry over between these four loads, so the scene can count visits. The expected
        // false, true, false, false puts the popup on the second visit. After visit index 2
        // records ads removed and 10 unlocked levels, the popup also stays off on the fourth
        // visit.
        for (int visit = 0; visit < 4; visit++)
        {
            if (visit == 2)
            {
                PlayerPrefs.SetInt(GameEnums.NoAdsDone, 1);
                PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 10);
            }
            Engine.Load("LevelSelection");
            Engine.Run(2.5f);
            shown[visit] = Find("StorePopUp").activeSelf;
        }
        Assert.Equal(new[] { false, true, false, false }, shown);
    }

    [Fact]
    public void UnlockAllTakesExactly100000Coins()
    {
        // 99999 is one coin short, so the unlocked count stays at 1. A fresh install has no count
        // at all, so that 1 is written by the scene itself once it loads.
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 99999);
        Engine.Load("LevelSelection");
        Engine.Run(0.1f);
        Find("LevelSelection").SendMessage("UnlockALLLevels");
        Assert.Equal(1, Pref(GameEnums.sTotalUnlockedLevels));
        // With exactly 100000 the unlock goes through: 11 levels (buttons 0 to 10) are unlocked
        // and all 100000 coins are spent, so the total reads "0" and the unlock button is hidden.
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 100000);
        Find("LevelSelection").SendMessage("UnlockALLLevels");
        Assert.Equal(11, Pref(GameEnums.sTotalUnlockedLevels));
        Assert.Equal(0, Pref(GameEnums.TotalCoins));
        Assert.Equal("0", Text("totalCoins"));
        Assert.Equal("unlocked", Get<Image>("LevelButton10").sprite.name);
        Assert.False(Find("unlockAllLevelsBtn").activeSelf);
    }
}

public class LevelTests : SceneTest
{
    /// <summary>
    /// iCurrentLevel is set before Load so it is in place when the scene starts. LevelTime is set
    /// after Load, once GameManger.instance exists, but before the first frame, so the countdown
    /// starts from levelTime. Returns the GameManger object, which the tests message directly.
    /// </summary>
    static GameObject StartLevel(int level, int levelTime = 150)
    {
        GameEnums.iCurrentLevel = level;
        Engine.Load("Level" + level);
        GameManger.instance.LevelTime = levelTime;
        Engine.Run(0.1f);
        return Find("GameManger");
    }

    /// <summary>
    /// Time.time is never reset between tests, so the loop first steps 1/30 s frames until its
    /// fraction is at most 0.5. That makes the 20 s reading independent of where earlier tests left
    /// the clock. Using the level's own time, "02 : 10" means 130 s left after 20, which fits 150
    /// s; the warning sound is not yet on.
    /// </summary>
    [Fact]
    public void CountdownShowsTheTimeLeft()
    {
        while (Time.time % 1 > 0.5f) Engine.Frame(1f / 30);
        GameEnums.iCurrentLevel = 1;
        Engine.Load("Level1");
        Engine.Run(20);
        Assert.Equal("Time - 02 : 10", Text("timmerText"));
        Assert.False(Get<AudioSource>("timmerSource").isPlaying);
    }

    [Fact]
    public void OutOfTimeFailsLevelTwoAndOffersAnUpgradeFromLevelThree()
    {
        // With 12 s, 7 s are left after the 5 s run and the warning sound is expected to be on. At
        // 13 s, level 2 shows the failed page without the upgrade offer.
        StartLevel(2, 12);
        Engine.Run(5);
        Assert.True(Get<AudioSource>("timmerSource").isPlaying);
        Engine.Run(8);
        Assert.True(Find("levelFailedPage").activeSelf);
        Assert.False(Find("upgradeTankPopUp").activeSelf);

        // Level 3 offers the upgrade when time runs out, and that popup's next button then falls
        // through to the failed page.
        GameObject level = StartLevel(3, 12);
        Engine.Run(13);
        Assert.True(Find("upgradeTankPopUp").activeSelf);
        Assert.False(Find("levelFailedPage").activeSelf);
        level.SendMessage("upgradePopUpNextBtn");
        Assert.True(Find("levelFailedPage").activeSelf);
        Assert.False(Find("upgradeTankPopUp").activeSelf);
    }

    [Fact]
    public void PauseResumeAndRestart()
    {
        // Pause freezes the countdown: the text read after 2 s paused must change within 1 s of
        // resuming, and the level fails within the next 10 s. restartLevel is expected to give a
        // new GameManger.instance and a hidden failed page.
        GameObject level = StartLevel(1, 12);
        level.SendMessage("showPausePage");
        Assert.True(Find("pausePage").activeSelf);
        Engine.Run(2);
        string paused = Text("timmerText");
        level.SendMessage("resumeLevel");
        Assert.False(Find("pausePage").activeSelf);
        Engine.Run(1);
        Assert.NotEqual(paused, Text("timmerText"));
        Engine.Run(10);
        Assert.True(Find("levelFailedPage").activeSelf);
        GameManger before = GameManger.instance;
        level.SendMessage("restartLevel");
        Engine.Run(0.1f);
        Assert.NotSame(before, GameManger.instance);
        Assert.False(Find("levelFailedPage").activeSelf);
    }

    [Fact]
    public void HitDrainsTheHealthBarAndShakesTheCameraUntilFollowResumes()
    {
        GameObject level = StartLevel(1);
        // 60 takes the default train's bar from 1 to 0.4, which for a linear bar means 100 points.
        // 0.4 is above the fail limit, so no failed page appears later.
        level.SendMessage("playerHealthBarStatus", 60);
        Assert.Equal(0.4, Get<Image>("playerHealthBar").fillAmount, 3);
        // The hit spawns an effect, fades the screen in and turns SmoothFollow off while the
        // camera shakes. Within 0.3 s following is back and the camera is at (0, 5, -10), and 1.5
        // s later both fade objects are off.
        level.SendMessage("showPlayerHitEffect");
        Assert.NotNull(Find("missileHitEffect"));
        Assert.True(Find("playerBulletHitEffectFadeIn").activeSelf);
        Assert.False(Get<SmoothFollow>("MainCamera").enabled);
        Engine.Run(0.3f);
        Assert.True(Get<SmoothFollow>("MainCamera").enabled);
        Assert.Equal("(0.00, 5.00, -10.00)", Find("MainCamera").transform.position.ToString());
        Engine.Run(1.5f);
        Assert.False(Find("playerBulletHitEffectFadeIn").activeSelf);
        Assert.False(Find("playerBulletHitEffectFadeOut").activeSelf);
        Assert.False(Find("levelFailedPage").activeSelf);
    }

    [Fact]
    public void LevelFailsUnderATenthOfTheBarScaledByTheShield()
    {
        // Train 2 is chosen before the level starts. For a linear bar, 240 leaving 0.2 means 300
        // points; the further 40 makes 280 in total, leaving about 0.067, under a tenth, so the
        // failed page opens at once.
        GameEnums.i_CurrentTrainSelected = 2;
        GameObject level = StartLevel(1);
        level.SendMessage("playerHealthBarStatus", 240);
        Assert.Equal(0.2, Get<Image>("playerHealthBar").fillAmount, 3);
        Assert.False(Find("levelFailedPage").activeSelf);
        level.SendMessage("playerHealthBarStatus", 40);
        Assert.True(Find("levelFailedPage").activeSelf);
    }

    [Fact]
    public void AirStrikeBlastsEachEnemyInTurnAndCountsKillsAndCoins()
    {
        // The strike hides its button text at once and plays airForce within 0.5 s. At 1.8 s
        // exactly one blast exists, Enemy1 is gone and Enemy2 is still there, so enemies are hit
        // one after another. By 3.3 s all 3 are killed for 150 coins, 50 each, and 20 + 150 = 170
        // in total.
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 20);
        StartLevel(1).SendMessage("callAirForce");
        Assert.False(Find("airSupportTxt").activeSelf);
        Engine.Run(0.5f);
        Assert.Equal("airForce", Get<AudioSource>("effectSource").lastOneShot.name);
        Engine.Run(1.3f);
        Assert.Single(Engine.objects.FindAll(g => g.name == "airForceBlastEffect"));
        Assert.Null(Find("Enemy1"));
        Assert.NotNull(Find("Enemy2"));
        Engine.Run(1.5f);
        Assert.Equal(3, GameManger.instance.enemiesKilledInCurrentLevel);
        Assert.Equal(150, GameManger.instance.coinsInCurrentLevel);
        Assert.Equal(170, Pref(GameEnums.TotalCoins));
    }

    [Fact]
    public void JetFliesOffAndIsGoneBlastsLastTwoSecondsArrowPointsAtItsDestination()
    {
        // After 1 s the jet has moved 40 along z and the arrow's yaw reads 45. The blast found at
        // 1.8 s is still alive 1.9 s later and false 0.2 s after that, so it lasts about 2 s. The
        // jet is gone by about 10.1 s.
        StartLevel(1).SendMessage("callAirForce");
        float z = Find("jetPlane").transform.position.z;
        Engine.Run(1);
        Assert.Equal(z + 40, Find("jetPlane").transform.position.z, 1);
        Assert.Equal(45, Find("arrow").transform.eulerAngles.y, 1);
        Engine.Run(0.8f);
        GameObject blast = Find("airForceBlastEffect");
        Engine.Run(1.9f);
        Assert.True(blast);
        Engine.Run(0.2f);
        Assert.False(blast);
        Engine.Run(6.2f);
        Assert.Null(Find("jetPlane"));
    }

    [Fact]
    public void WinUnlocksTheNextLevelOnceCountsUpTheResultsAndShowsAnAd()
    {
        // Winning with 1 level unlocked raises the count to 2 by the time the complete page shows,
        // and it is still 2 six seconds later, so the unlock happens only once. The results count
        // up to 3 kills, 150 coins and 170 in total, and currentTime moves past its reset value of
        // -60.
        PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 1);
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 20);
        StartLevel(1).SendMessage("callAirForce");
        Engine.Run(3.3f);
        Assert.True(Find("levelCompletePage").activeSelf);
        Assert.Equal(2, Pref(GameEnums.sTotalUnlockedLevels));
        Engine.Run(6);
        Assert.Equal("Enemies Killed : 3", Text("lc_Coins0"));
        Assert.Equal("Coins : 150", Text("lc_Coins1"));
        Assert.Equal("Total Coins : 170", Text("lc_Coins2"));
        Assert.Equal(2, Pref(GameEnums.sTotalUnlockedLevels));
        Assert.True(GameManger.currentTime > 0);
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        // With 5 levels unlocked, winning level 1 must leave the count at 5.
        PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 5);
        StartLevel(1).SendMessage("showLevelWinPopUp");
        Engine.Run(0.1f);
        Assert.Equal(5, Pref(GameEnums.sTotalUnlockedLevels));
    }

    [Fact]
    public void AdsAreSkippedWhenRemovedAndShownAtMostOnceAMinute()
    {
        // With ads removed, the win leaves currentTime at -60. A direct ShowAds call still stamps
        // it. A call 30 s later leaves the stamp alone, and one 61 s after the first stamps again.
        PlayerPrefs.SetInt(GameEnums.NoAdsDone, 1);
        StartLevel(1).SendMessage("showLevelWinPopUp");
        Engine.Run(2.5f);
        Assert.Equal(-60f, GameManger.currentTime);
        GameManger.instance.ShowAds();
        float first = GameManger.currentTime;
        Engine.Run(30);
        GameManger.instance.ShowAds();
        Assert.Equal(first, GameManger.currentTime);
        Engine.Run(31);
        GameManger.instance.ShowAds();
        Assert.True(GameManger.currentTime > first);
    }

    [Fact]
    public void FailPageCountsUpFromZeroAndShowsAnAd()
    {
        // 95 leaves 0.05 of the default bar, under a tenth, so the failed page opens at once. The
        // texts count up to 0 kills and 0 coins, keeping the 70 already held.
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 70);
        StartLevel(1).SendMessage("playerHealthBarStatus", 95);
        Assert.True(Find("levelFailedPage").activeSelf);
        Engine.Run(6);
        Assert.Equal("Enemies Killed : 0", Text("lf_Coins0"));
        Assert.Equal("Coins : 0", Text("lf_Coins1"));
        Assert.Equal("Total Coins : 70", Text("lf_Coins2"));
        Assert.True(GameManger.currentTime > 0);
    }

    [Fact]
    public void TurretTurnsCameraZoomsAndGunsFire()
    {
        // Turning left for 1 s gives 330, i.e. -30 at 30° per second, and stopping holds it.
        // Turning right for 2 s adds 60 and wraps to 30. camZoomStatus toggles between gun and
        // main camera; gunFire spawns a shell with the blast sound; the machine-gun sound runs
        // only while the small gun is held.
        GameObject level = StartLevel(1);
        Transform turret = Find("MainGunMovementScript").transform;
        level.SendMessage("requestToTurnGunLeft");
        Engine.Run(1);
        Assert.Equal(330, turret.eulerAngles.y, 0);
        level.SendMessage("requestToTurnGunStop");
        Engine.Run(1);
        Assert.Equal(330, turret.eulerAngles.y, 0);
        level.SendMessage("requestToTurnGunRight");
        Engine.Run(2);
        Assert.Equal(30, turret.eulerAngles.y, 0);
        level.SendMessage("camZoomStatus");
        Assert.True(Find("GunCamera").activeSelf && !Find("MainCamera").activeSelf);
        level.SendMessage("camZoomStatus");
        Assert.True(!Find("GunCamera").activeSelf && Find("MainCamera").activeSelf);
        level.SendMessage("gunFire");
        Assert.NotNull(Find("shell"));
        Assert.Equal("blast", Get<AudioSource>("effectSource").lastOneShot.name);
        level.SendMessage("smallGunFireDown");
        Assert.True(Get<AudioSource>("machineGunSource").isPlaying);
        level.SendMessage("smallGunFireUp");
        Assert.False(Get<AudioSource>("machineGunSource").isPlaying);
    }

    [Fact]
    public void MinimapPlotsEnemiesInRangeRelativeToThePlayerAndParksTheRest()
    {
        StartLevel(1);
        // Indicators are read in Engine.objects order. The first two sit at offsets from the
        // player, (0.5, 0) and (-0.25, 0.6); the third, out of range, is parked at x 10000.
        var marks = Engine.objects.FindAll(g => g.name == "mg_EnemyIndicator").ConvertAll(g => g.transform.localPosition);
        Assert.Equal(3, marks.Count);
        Assert.Equal(0.5f, marks[0].x);
        Assert.Equal(0f, marks[0].y);
        Assert.Equal(-0.25, marks[1].x, 3);
        Assert.Equal(0.6, marks[1].y, 3);
        Assert.Equal(10000f, marks[2].x);
    }
}
