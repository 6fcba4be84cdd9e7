/*
 * Sets up the shared base for the scene tests and checks the menu and loading scenes. SceneTest
 * registers the scenes once per run and, before every test, wipes PlayerPrefs and resets the
 * game's static fields, so no test sees another's state. The assembly attribute keeps xUnit from
 * running tests side by side on that static state. MenuTests loads Menu or Loading, advances
 * Engine by set times and checks the intro, panels, remote settings, purchases and scene requests.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Engine state is static: each test starts from a fresh install, with scenes built as the example builds them.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// A static constructor runs once, before SceneTest is first used, so the scenes are registered
    /// once for the whole run.
    /// </summary>
    static SceneTest()
    {
        Scenes.Register();
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. It clears prefs,
    /// requests no scene, sets level and train to 0, clears the remote settings, un-stops the menu
    /// tank and sets currentTime to -60, the value the ad tests expect when no ad has run.
    /// </summary>
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        GameEnums.sSceneToBeLoaded = string.Empty;
        GameEnums.iCurrentLevel = 0;
        GameEnums.i_CurrentTrainSelected = 0;
        ReadXML.rateme_id = ReadXML.crossPromoLink = ReadXML.promocode = null;
        MenuTankScript.stopTank = false;
        GameManger.currentTime = -60f;
    }

    /// <summary>
    /// Find returns the first object in Engine.objects with that name, or null. Get and Text then
    /// throw on a missing object, and Pref gives 0 for an unset key.
    /// </summary>
    protected static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name); }
    protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<Text>(name).text; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void IntroScrollsTheTreadsThenFiresAndBringsInTheMenu()
    {
        Engine.Load("Menu");
        Engine.Run(0.5f);
        // After 0.5 s the tread texture offset has moved and the wheel has turned. By 2.6 s the
        // tank has fired and menu music plays. By 6.1 s the treads have stopped, which the next
        // 0.5 s confirms, the menu is in place and tankMusic plays.
        Material tread = Get<Renderer>("leftTrackMesh").material;
        Assert.True(tread.offsets["_MainTex"].x > 0);
        Assert.NotEqual(0f, Find("MenutankWheelRotate").transform.localEulerAngles.x);
        Engine.Run(2.1f);
        Assert.True(Find("fireParticle").activeSelf);
        Assert.Equal("blast", Get<AudioSource>("effectSource").lastOneShot.name);
        Assert.Equal("menuMusic", Get<AudioSource>("BackGroundSource").clip.name);
        Engine.Run(3.5f);
        float stopped = tread.offsets["_MainTex"].x;
        Engine.Run(0.5f);
        Assert.Equal(stopped, tread.offsets["_MainTex"].x);
        Assert.Equal(-294.56, Find("menuUI4").transform.localPosition.y, 2);
        Assert.Equal(1f, Get<Image>("menuUI9").color.a);
        Assert.Equal("tankMusic", Get<AudioSource>("BackGroundSource").clip.name);
    }

    [Fact]
    public void MenuButtonsOpenAndClosePanels()
    {
        Engine.Load("Menu");
        Engine.Run(0.1f);
        GameObject menu = Find("MenuManager");
        // Settings grows to scale 1 within 3 s and shrinks to 0 within 1 s, and ClosePromo hides
        // the promo at once. Play only requests TrainSelection: 0.1 s later the menu is still
        // loaded.
        menu.SendMessage("OnClick", "Settings");
        Engine.Run(3);
        Assert.Equal(1f, Find("Settings").transform.localScale.x);
        menu.SendMessage("OnClick", "CloseSettings");
        Engine.Run(1);
        Assert.Equal(0f, Find("Settings").transform.localScale.x);
        menu.SendMessage("OnClick", "ClosePromo");
        Assert.False(Find("CrossPromo").activeSelf);
        Engine.Run(2.2f);
        Assert.Equal(-294.56, Find("menuUI4").transform.localPosition.y, 2);
        menu.SendMessage("showStore");
        Engine.Run(3);
        Assert.Equal(1f, Find("menuUI11").transform.localScale.x);
        menu.SendMessage("OnClick", "Play");
        Engine.Run(0.1f);
        Assert.Equal("TrainSelection", GameEnums.sSceneToBeLoaded);
        Assert.NotNull(Find("MenuManager"));
    }

    [Fact]
    public void StoreButtonFollowsTheRemoteSettingsAfterASecond()
    {
        PlayerPrefs.SetInt(GameEnums.TotalCoins, 250);
        Engine.Load("Menu");
        // The 250 coins show by 0.9 s, but the store button only appears between 0.9 and 1.2 s,
        // once the default settings give rateme_id "1".
        Engine.Run(0.9f);
        Assert.Equal("250", Text("totalCoins"));
        Assert.False(Find("storeBtn").activeSelf);
        Engine.Run(0.3f);
        Assert.True(Find("storeBtn").activeSelf);
        Assert.Equal("1", ReadXML.rateme_id);

        // The file with rateme_id 0 is set as the url before any frame runs, so the read about a
        // second in uses it and the store button stays hidden; the temp file is deleted at the
        // end.
        string settings = Path.GetTempFileName();
        File.WriteAllText(settings, "<settings><rateme_id>0</rateme_id></settings>");
        Engine.Load("Menu");
        Get<ReadXML>("ReadXML").url = settings;
        Engine.Run(1.2f);
        Assert.False(Find("storeBtn").activeSelf);
        File.Delete(settings);
    }

    [Fact]
    public void PromoWithNoSettingsReadShowsNoConnectionForTwoSeconds()
    {
        Engine.Load("Menu");
        // With an unreadable settings path, opening Promo shows NoConnection, which is hidden
        // again within 2.1 s.
        Get<ReadXML>("ReadXML").url = "missing.xml";
        Engine.Run(0.1f);
        Find("MenuManager").SendMessage("OnClick", "Promo");
        Assert.True(Find("NoConnection").activeSelf);
        Engine.Run(2.1f);
        Assert.False(Find("NoConnection").activeSelf);
    }

    [Fact]
    public void WrongPromoCodeChangesNothing()
    {
        Engine.Load("Menu");
        Engine.Run(0.1f);
        // With a promo code present, no NoConnection shows; a typed text that differs from it
        // writes neither purchase pref.
        ReadXML.promocode = "code from the server";
        Get<Text>("promoText").text = "guess";
        Find("MenuManager").SendMessage("OnClick", "Promo");
        Engine.Run(0.5f);
        Assert.False(Find("NoConnection").activeSelf);
        Assert.False(PlayerPrefs.HasKey(GameEnums.NoAdsDone));
        Assert.False(PlayerPrefs.HasKey(GameEnums.sTotalUnlockedLevels));
    }

    [Fact]
    public void StorePanelRecordsPurchasesAndCloses()
    {
        Engine.Load("Menu");
        Engine.Run(0.1f);
        // removeAds starts enabled. The two purchase messages record ads removed, 11 unlocked
        // levels and TRAIN_SELECTION5. OnClose then shrinks the opened store to scale 0 at once.
        Assert.True(Get<Button>("removeAds").enabled);
        GameObject store = Find("menuUI11");
        store.SendMessage("OnNoadsPurchase");
        store.SendMessage("OnUnlockAllPurchase");
        Assert.Equal(1, Pref(GameEnums.NoAdsDone));
        Assert.Equal(11, Pref(GameEnums.sTotalUnlockedLevels));
        Assert.Equal(1, Pref("TRAIN_SELECTION5"));
        Find("MenuManager").SendMessage("showStore");
        Engine.Run(3);
        store.SendMessage("OnClose");
        Assert.Equal(0f, store.transform.localScale.x);
    }

    [Fact]
    public void BoughtItemsAreGreyedAndDisabled()
    {
        // With ads removed and 10 levels unlocked, both store items are expected half transparent
        // with their buttons disabled, so 10 already counts as all unlocked.
        PlayerPrefs.SetInt(GameEnums.NoAdsDone, 1);
        PlayerPrefs.SetInt(GameEnums.sTotalUnlockedLevels, 10);
        Engine.Load("Menu");
        Engine.Run(0.1f);
        foreach (string item in new[] { "removeAds", "unlockAll" })
        {
            Assert.Equal(0.5f, Get<Image>(item).color.a);
            Assert.False(Get<Button>(item).enabled);
        }
    }

    [Fact]
    public void LogoIsSizedToTheScreen()
    {
        // Screen.width is a writable static, so it is set here. 384 is a fifth of 1920, and since
        // no frame runs, the sizing must happen during Load.
        Screen.width = 1920;
        Engine.Load("Menu");
        Assert.Equal(384f, Get<GUITexture>("GUISizeHandler").pixelInset.width);
    }

    [Fact]
    public void LoadingGoesOnToTheRequestedSceneWhileTheIconSpins()
    {
        // With LevelSelection requested, the loading icon turns within 0.5 s and the requested
        // scene is loaded by 1.5 s.
        GameEnums.sSceneToBeLoaded = "LevelSelection";
        Engine.Load("Loading");
        Engine.Run(0.5f);
        Assert.NotEqual(0f, Find("LoadingRotate").transform.localEulerAngles.z);
        Engine.Run(1);
        Assert.NotNull(Find("LevelSelection"));
    }

    [Fact]
    public void LoadingStaysWhenNoSceneIsRequested()
    {
        // No scene is requested after the reset, and after 1.5 s the loading page is still there.
        Engine.Load("Loading");
        Engine.Run(1.5f);
        Assert.NotNull(Find("LoadingPage"));
    }
}
