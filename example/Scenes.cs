// The scenes Unity's editor would hold, built in code: the objects, and the fields its inspector would set.
// Art and sounds are named placeholders; prefabs are kept out of the scene.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// All eleven level names map to the same Level builder, so every level scene starts with the
    /// same objects.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["LevelSelection"] = Selection;
        for (int n = 1; n <= 11; n++) Engine.scenes["Level" + n] = Level;
    }

    /// <summary>
    /// Scene builders run while Engine holds back waking, so neither SetActive nor AddComponent
    /// calls Awake here; the fields set after creation are in place when the whole scene wakes
    /// after the build.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The x and y scale become zero and z stays one; the same object is handed back so that calls
    /// can be chained.
    /// </summary>
    static GameObject Scaled0(GameObject g)
    {
        g.transform.localScale = new Vector3(0, 0, 1);
        return g;
    }

    /// <summary>
    /// A prefab leaves the scene list together with its children: its behaviours never wake or
    /// update and no Find or tag lookup sees it, so only copies made by Instantiate run.
    /// </summary>
    static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g;
    }

    /// <summary>
    /// Without a clip name the source starts empty; the timer and machine gun get their clips here
    /// because SoundManager only calls Play and Stop on them, and the machine gun loops until
    /// stopMachineGun.
    /// </summary>
    static AudioSource Source(string name, GameObject parent, string clip = null, bool loop = false)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        source.clip = clip == null ? null : new AudioClip(clip);
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Each scene gets one ClipEvents object; the first item of each tuple is seconds after that
    /// object's Start.
    /// </summary>
    static void Events(params (float, GameObject, string)[] events)
    {
        Add<ClipEvents>("ClipEvents").events.AddRange(events);
    }

    /// <summary>
    /// All four scene builders call this: SoundManager with its four sources as child objects, the
    /// data manager and the ads helper.
    /// </summary>
    static void Common()
    {
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.BackGroundSource = Source("BackGroundSource", sound.gameObject);
        sound.effectSource = Source("effectSource", sound.gameObject);
        sound.timmerSource = Source("timmerSource", sound.gameObject, "timmer");
        sound.machineGunSource = Source("machineGunSource", sound.gameObject, "machineGun", true);
        // The order matters because startBackGoundMusic picks by index: 0 is menuMusic and 3 is
        // tankMusic.
        sound.backGroundClips = new[] { new AudioClip("menuMusic"), new AudioClip("gunLoadMusic"), new AudioClip("gunMusic"), new AudioClip("tankMusic") };
        sound.blastClip = new AudioClip("blast");
        sound.buttonClickClip = new AudioClip("buttonClick");
        sound.impactClip = new AudioClip("impact");
        sound.levelFailedClip = new AudioClip("levelFailed");
        sound.levelWinClip = new AudioClip("levelWin");
        sound.airForceClip = new AudioClip("airForce");
        Add<GameManager>("GameManager");
        Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");
    }

    static void Menu()
    {
        Common();
        // The settings file is read from the program's folder; if it is missing, ReadXML logs the
        // error and its values stay null.
        Add<ReadXML>("ReadXML").url = Path.Combine(AppContext.BaseDirectory, "remote-settings.xml");
        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.Settings = Scaled0(Obj("Settings"));
        menu.storeBtn = Obj("storeBtn", null, false);
        menu.NoConnection = Obj("NoConnection", null, false);
        menu.CrossPromo = Obj("CrossPromo");
        menu.totalCoins = Add<Text>("totalCoins");
        menu.promoText = Add<Text>("promoText");
        // There are twelve menu panels: 4 to 7 start 700 below and 10 starts 700 above, 9 is a
        // transparent Image with its fader off, and 11 is the store at zero scale.
        menu.menuUI = new GameObject[12];
        for (int i = 0; i < 12; i++) menu.menuUI[i] = Obj("menuUI" + i);
        foreach (int i in new[] { 4, 5, 6, 7 }) menu.menuUI[i].transform.localPosition = new Vector3(0, -700, 0);
        menu.menuUI[10].transform.localPosition = new Vector3(0, 700, 0);
        // Alpha starts at zero; once FadeEffectHandler is enabled, it adds deltaTime divided by
        // fadeTime each frame, so with fadeTime 1 the image is opaque after one second.
        menu.menuUI[9].AddComponent<Image>().color = new Color(1, 1, 1, 0);
        menu.menuUI[9].AddComponent<FadeEffectHandler>().enabled = false;
        // The store items are children of menuUI 11, so their active state in the hierarchy
        // follows that panel.
        InAppManager store = Scaled0(menu.menuUI[11]).AddComponent<InAppManager>();
        store.removeAds = Obj("removeAds", menu.menuUI[11]);
        store.unlockAll = Obj("unlockAll", menu.menuUI[11]);
        foreach (GameObject item in new[] { store.removeAds, store.unlockAll })
        {
            item.AddComponent<Image>();
            item.AddComponent<Button>();
        }

        // The tracks, the gun and two wheel rotators all sit under the tank object, and the gun
        // also holds the menu manager's object.
        MenuTankScript tank = Add<MenuTankScript>("MenuTankScript");
        tank.gameObject.AddComponent<Animator>();
        tank.leftTrackMesh = Add<Renderer>("leftTrackMesh", tank.gameObject).gameObject;
        tank.rightTrackMesh = Add<Renderer>("rightTrackMesh", tank.gameObject).gameObject;
        MenuTankGunScript gun = Add<MenuTankGunScript>("MenuTankGunScript", tank.gameObject);
        gun.gameObject.AddComponent<Animator>().enabled = false;
        gun.fireParticle = Obj("fireParticle", gun.gameObject, false);
        gun.menuUiObj = menu.gameObject;
        tank.maniGun = gun.gameObject;
        Add<MenutankWheelRotate>("MenutankWheelRotate", tank.gameObject);
        // Both rotators have the same name, so Find returns only the first one.
        Add<MenutankWheelRotate>("MenutankWheelRotate", tank.gameObject);
        menu.tankObj = tank.gameObject;

        GUITexture logo = Add<GUITexture>("GUISizeHandler");
        logo.texture = new Texture("logo", 256, 128);
        logo.gameObject.AddComponent<GUISizeHandler>();

        // The menu tank's clips: the gun turns, fires, and the tank stops.
        Events((1f, tank.gameObject, "moveGun"), (2f, gun.gameObject, "showMenu"), (3f, tank.gameObject, "stopTankMovement"));
    }

    /// <summary>
    /// One second after ClipEvents starts, it sends ieRequestToLoadNextScene to the page;
    /// SendMessage starts the call as a coroutine if the method returns an IEnumerator.
    /// </summary>
    static void Loading()
    {
        Common();
        LoadingPage page = Add<LoadingPage>("LoadingPage");
        Add<LoadingRotate>("LoadingRotate");
        Events((1f, page.gameObject, "ieRequestToLoadNextScene"));
    }

    static void Selection()
    {
        Common();
        LevelSelection selection = Add<LevelSelection>("LevelSelection");
        // The scene has eleven buttons, each an Image with a child Text numbered 1 to 11; _sprites
        // holds the unlocked sprite at index 0 and the locked one at 1.
        selection.LevelButton = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            selection.LevelButton[i] = Obj("LevelButton" + i);
            selection.LevelButton[i].AddComponent<Image>();
            Add<Text>("Text", selection.LevelButton[i]).text = (i + 1).ToString();
        }
        selection._sprites = new[] { new Sprite("unlocked"), new Sprite("locked") };
        selection.StorePopUp = Scaled0(Obj("StorePopUp", null, false));
        selection.totalCoins = Add<Text>("totalCoins");
        selection.unlockAllLevelsBtn = Obj("unlockAllLevelsBtn");
        selection.storeBtn = Obj("storeBtn", null, false);
    }

    /// <summary>
    /// Both cameras are tagged so that tag lookups find them, and the main camera carries
    /// SmoothFollow, which tracks the Player-tagged object.
    /// </summary>
    static void Level()
    {
        Common();
        GameObject mainCamera = Obj("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SmoothFollow>();
        mainCamera.AddComponent<jetPlane>().isMainCamera = true;
        GameObject gunCamera = Obj("GunCamera");
        gunCamera.tag = "GunCamera";
        gunCamera.AddComponent<Camera>();

        // The jet and the shell exist only as prefabs; their jetPlane components run only on
        // clones made by Instantiate.
        GameObject jet = Prefab(Obj("jetPlane"));
        jet.AddComponent<jetPlane>();
        GameObject shell = Prefab(Obj("shell"));
        shell.AddComponent<jetPlane>();

        GameManger level = Add<GameManger>("GameManger");
        level.cam1 = mainCamera;
        level.tankPos = Obj("tankPos");
        // Five tank prefabs fill tankList slots 0 to 4, each tagged Player; because prefabs are
        // outside the scene, a Player lookup finds a tank only after one has been cloned in.
        for (int i = 0; i < 5; i++)
        {
            RTCTankGunController tank = Prefab(Obj("RTCTankGunController")).AddComponent<RTCTankGunController>();
            tank.gameObject.tag = "Player";
            tank.jetPlanePrefab = jet;
            tank.shellPrefab = shell;
            level.tankList[i] = tank.gameObject;
        }
        // Both result pages start inactive, each with three coin Texts as children at indexes 0 to
        // 2.
        LC_Script win = Add<LC_Script>("levelCompletePage", null, false);
        LF_Script fail = Add<LF_Script>("levelFailedPage", null, false);
        for (int i = 0; i < 3; i++)
        {
            win.lc_Coins[i] = Add<Text>("lc_Coins" + i, win.gameObject);
            fail.lf_Coins[i] = Add<Text>("lf_Coins" + i, fail.gameObject);
        }
        level.levelCompletePage = win.gameObject;
        level.levelFailedPage = fail.gameObject;
        level.pausePage = Obj("pausePage", null, false);
        level.upgradeTankPopUp = Obj("upgradeTankPopUp", null, false);
        level.playerBulletHitEffectFadeIn = Obj("playerBulletHitEffectFadeIn", null, false);
        level.playerBulletHitEffectFadeOut = Obj("playerBulletHitEffectFadeOut", null, false);
        level.playerHealthBar = Add<Image>("playerHealthBar").gameObject;
        level.timmerText = Add<Text>("timmerText");
        level.airSupportTxt = Obj("airSupportTxt");
        level.airForceBlastEffect = Prefab(Obj("airForceBlastEffect"));
        level.airForceBlastEffect.AddComponent<jetPlane>().isBlastEffect = true;
        level.missileHitEffect = Prefab(Obj("missileHitEffect"));
        level.missileHitEffect.AddComponent<jetPlane>().isBlastEffect = true;

        // The list holds two moving enemies and one standing enemy, and the same list becomes the
        // minimap's _EnemyArray.
        List<GameObject> enemies = new List<GameObject>
        {
            Enemy<EnemyScript>("Enemy1", "Enemy", new Vector3(10, 0, 0)),
            Enemy<EnemyScript>("Enemy2", "Enemy", new Vector3(0, 0, 40)),
            Enemy<standingEnemyScript>("StandingEnemy1", "StandingEnemy", new Vector3(-5, 0, 12)),
        };

        MainGunMovementScript turret = Add<MainGunMovementScript>("MainGunMovementScript");
        turret.rotateSpeed = 30;
        turret.gunBarrelObj = Obj("gunBarrelObj", turret.gameObject);

        MiniMapHandler map = Add<MiniMapHandler>("MiniMapHandler");
        map.mg_MapBase = Obj("mg_MapBase", map.gameObject);
        map.mg_PlayerIndicator = Obj("mg_PlayerIndicator", map.mg_MapBase);
        map.mg_EnemyIndicator = Prefab(Obj("mg_EnemyIndicator"));
        map._EnemyArray = enemies;

        Obj("arrow").AddComponent<jetPlane>().isArrow = true;
        Obj("Destination").transform.position = new Vector3(100, 0, 100);
    }

    /// <summary>
    /// The constraint lets standingEnemyScript, a subclass, be built here too; with no parent,
    /// setting the position sets the local position.
    /// </summary>
    static GameObject Enemy<T>(string name, string tag, Vector3 position) where T : EnemyScript, new()
    {
        GameObject enemy = Add<T>(name).gameObject;
        enemy.tag = tag;
        enemy.transform.position = position;
        return enemy;
    }
}

/// <summary>Plays the part of Unity's animation clips: sends each clip event to its object at its time after the scene starts.</summary>
public class ClipEvents : MonoBehaviour
{
    public List<(float time, GameObject target, string method)> events = new List<(float, GameObject, string)>();
    float start;

    /// <summary>
    /// Event times count from the frame in which Start first runs, and that frame's deltaTime is
    /// already included in Time.time; they do not count from the scene load.
    /// </summary>
    void Start()
    {
        start = Time.time;
    }

    void Update()
    {
        // FindAll returns a copy, so events can be removed inside the loop; each event whose time
        // has passed fires in this frame, in list order, and fires only once.
        foreach (var e in events.FindAll(e => Time.time - start >= e.time))
        {
            events.Remove(e);
            e.target.SendMessage(e.method);
        }
    }
}
