// The engine's part that scene data plays: the three scenes the game loads, built object by object,
// with every serialized field the scripts read set to a real object. Art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Binds each scene name to the method that builds it. This must run before the first
    /// Engine.LoadScene call, which is why Main calls it before loading LoadingScene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("LoadingScene", Loading);
        Engine.RegisterScene("MenuScene", Menu);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>The messages the scenes' buttons send, as "OBJECT METHOD": the menu's ads buttons, the
    /// loading page's support button, the unlock-all offer's yes, the time-up video offer, and the engine's
    /// OnMouseDown on the FB button's collider.</summary>
    public static readonly string[] ButtonMessages =
    {
        "AdsButtons Call_Authenticate", "AdsButtons Call_Share", "AdsButtons Call_MoreGames", "AdsButtons Call_Like",
        "AdsButtons Call_FbShare", "AdsButtons Call_Feedback", "AdsButtons Call_AchShow", "AdsButtons Call_LbShow",
        "AdsButtons Call_Promo", "AdsButtons Puchase_Check", "AdsButtons Call_FBWithOutId", "AdsButtons Call_RewardVideo",
        "LoadingPage OnSupportButtonClick", "MenuPageHandler OnYesUnlockClick",
        "GamePlayManager VideoAdd15Sec", "GamePlayManager VideoCancel", "FBLoginButton OnMouseDown",
    };

    // ---- Building blocks ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        // The position is set after parenting, so it is relative to the parent; for a root object
        // it is the world position.
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Adds a component and fills its fields from name and value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // Fields are read as name and value pairs: Add<GUIText>(go, "text", "Loading") hands
        // Engine.Set the name "text" and the value "Loading". The names must match the component's
        // field names exactly, misspellings included.
        var c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Engine.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    /// <summary>
    /// Placeholder 64 by 64 textures carry a name so that they can be told apart in output.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };
    /// <summary>
    /// Texs("Indicator", 2) gives textures named Indicator0 and Indicator1, numbered from zero;
    /// Many below names its objects the same way.
    /// </summary>
    static Texture2D[] Texs(string name, int count) => Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray();
    static Material Mat(string name) => new Material { name = name };
    static T[] Many<T>(string name, int count) where T : Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();

    /// <summary>A tappable GUI element: a texture and a collider, named as the handler reads it.</summary>
    static GameObject Button(string name, GameObject parent, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        // The GUITexture and Collider are exactly what Shown checks, so a Button can be tapped as
        // soon as it is active and on the visible layer.
        Add<GUITexture>(go, "texture", Tex(name), "pixelInset", new Rect(0, 0, 96, 64));
        Add<Collider>(go);
        return go;
    }

    static GUIText Label(string name, GameObject parent, string text = "") => Add<GUIText>(Obj(name, parent), "text", text);
    static TextMesh Mesh3D(string name, GameObject parent, string text = "") => Add<TextMesh>(Obj(name, parent), "text", text);

    /// <summary>A page or pop-up whose buttons ButtonAnims brings in and out.</summary>
    static ButtonAnims Page(string name, GameObject parent, params string[] buttons)
    {
        var page = Obj(name, parent);
        // Six to a row, so that every button is on the screen for the mouse.
        var made = buttons.Select((b, i) => Button(b, page, 0.2f + 0.15f * (i % 6), 0.3f - 0.1f * (i / 6))).ToArray();
        // The page's ButtonAnims receives the buttons in the order given.
        return Add<ButtonAnims>(page, "_Buttons", made);
    }

    /// <summary>The descendant of that name, inactive ones included.</summary>
    static GameObject Child(Component parent, string name)
    {
        // The search is depth-first: a child's whole subtree is searched before its next sibling,
        // so the first match in that order wins. It walks transforms directly, so inactive pages
        // are searched too. It returns null when nothing matches.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            var child = parent.transform.GetChild(i);
            var found = child.gameObject.name == name ? child.gameObject : Child(child, name);
            if (found != null)
                return found;
        }
        return null;
    }
    static GameObject Child(GameObject parent, string name) => Child(parent.transform, name);

    static GameObject Hidden(GameObject go)
    {
        // Moves the object and the descendants that GetComponentsInChildren returns onto the
        // invisible layer. Objects created under it afterwards keep their own layer and must be
        // hidden separately.
        foreach (var t in go.GetComponentsInChildren<Transform>())
            t.gameObject.layer = GlobalVariables.iInvisibleLayer;
        return go;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Trigger(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var go = Obj(name, parent, x, y, z);
        Add<Collider>(go);
        // Tags mark the land tiles and crop triggers ("LandTrigger", "CropTrigger"); other
        // triggers are left untagged.
        if (tag != null)
            go.tag = tag;
        return go;
    }

    static GameObject Rendered(GameObject go, string material)
    {
        Add<Renderer>(go, "material", Mat(material));
        return go;
    }

    // ---- LoadingScene ----

    static void Loading()
    {
        // The camera is tagged MainCamera.
        Add<Camera>(Obj("LoadingCamera")).tag = "MainCamera";
        var page = Obj("LoadingPage");
        var bar = Obj("ProgressBar", page, 0.3f, 0.2f);
        // The bar's pixel inset starts 0 pixels wide and 24 high; the GUIProgressBar added to the
        // same object is handed to LoadingPage.
        Add<GUITexture>(bar, "texture", Tex("ProgressBar"), "pixelInset", new Rect(0, 0, 0, 24));
        Add<LoadingPage>(page,
            "_loadingText", Label("LoadingText", page, "Loading"),
            "_ProgressBar", Add<GUIProgressBar>(bar),
            "_loadingString", Label("LoadingString", page, "Loading"));
        Button("Support", page, 0.9f, 0.05f);
        var spinner = Obj("Spinner", page);
        var spinnerBg = Obj("SpinnerBackground", spinner);
        Add<GUITexture>(spinnerBg, "texture", Tex("SpinnerBackground"));
        // The spinner gets its background object and a 3D text that starts as "Loading.".
        Add<loadRotater>(spinner, "bg", spinnerBg, "loadingTxt", Mesh3D("SpinnerText", spinner, "Loading."));
    }

    // ---- MenuScene ----

    static void Menu()
    {
        // The camera starts away from its final pose: the first entry's intro flies it in.
        var camera = Obj("MainCamera", null, 0, 8, -24);
        Add<Camera>(camera);
        camera.tag = "MainCamera";
        var swipeCamera = Obj("SwipeCamera", null, 0, 0, -5);
        Add<Camera>(swipeCamera);
        var background = Obj("Background"); // at the origin: CollideFreeCamera keeps it within 2 units of it
        Add<Camera>(background);
        Add<CollideFreeCamera>(background);
        var bgTexture = Obj("BackgroundTexture");
        // The only full-size texture, 1280 by 800, is resized by GuiSizeResizer on the same
        // object.
        Add<GUITexture>(bgTexture, "texture", new Texture2D(1280, 800) { name = "BackgroundTexture" });
        Add<GuiSizeResizer>(bgTexture);

        var path = Obj("TractorPath");
        // The path's first node (-20, 0, 10) is where TitleTractor is placed, and its last node
        // (4, 0, 2) equals TractorFinalPos below.
        Add<iTweenPath>(path, "pathName", "TractorPath",
            "nodes", new List<Vector3> { new Vector3(-20, 0, 10), new Vector3(-10, 0, 6), new Vector3(0, 0, 4), new Vector3(4, 0, 2) });

        var titleTractor = Obj("TitleTractor", null, -20, 0, 10);
        // Wheel i sits at x = -1 for i < 2, otherwise +1, and at z = +1 for even i, otherwise -1:
        // wheel 0 at (-1, 0, 1), wheel 3 at (1, 0, -1). The board tractor's wheels use the same
        // layout.
        var titleWheels = Enumerable.Range(0, 4).Select(i => Obj("TitleWheel" + i, titleTractor, i < 2 ? -1 : 1, 0, i % 2 == 0 ? 1 : -1)).ToArray();
        var boardTractor = Obj("TractorWithBoard", null, -12, 0, 0);
        var boardWheels = Enumerable.Range(0, 4).Select(i => Obj("BoardWheel" + i, boardTractor, i < 2 ? -1 : 1, 0, i % 2 == 0 ? 1 : -1)).ToArray();
        var green = Obj("GreenTractor", boardTractor);
        var red = Obj("RedTractor", boardTractor);

        var ui = Obj("MenuUI");
        var menu = Page("MenuPage", ui, "Play", "Store", "Settings", "LeaderBoard", "Achievements", "SignIn",
            "Shop", "MoreGames", "RemoveAds", "DailyBonus", "Share");
        // Several pages reuse button names such as "Back", "Yes" and "Exit"; a tap by name goes
        // ahead if any one of them is shown.
        var mode = Page("ModePage", ui, "Level", "FreeMode", "Back");
        var levels = Page("LevelsPage", ui, "LevelCollider", "Back", "UnlockAll");
        var list = Obj("LevelList", levels.gameObject);
        // Ten level sprites, ZombieSelect_1 to ZombieSelect_10, are spaced 2 units apart from x =
        // 0 to x = 18 under LevelList, the transform SwipeControl receives.
        var levelSprites = Enumerable.Range(1, 10).Select(i => Add<SpriteRenderer>(Obj("ZombieSelect_" + i, list, 2f * (i - 1)), "sprite", new Sprite { name = "Level" + i })).ToArray();
        var unlockPopUp = Obj("LevelsUnlockPopUp", levels.gameObject);
        Button("Yes", unlockPopUp);
        Button("No", unlockPopUp);
        var settings = Page("SettingsPage", ui, "Sound", "CreditsButton", "PromoCode", "Back");
        var store = Page("StorePage", ui, "NoAdsPurchase", "AllVehicles", "AllVehiclesAndLevels", "Back");
        var prices = Enumerable.Range(1, 5).Select(i => Mesh3D("CoinPackPrice" + i, store.gameObject)).ToArray();
        var exit = Page("ExitPopUp", ui, "Exit", "PlayOn", "FeedBack");
        var rate = Page("RatePopUp", ui, "Yes", "No", "Later");
        // The daily bonus pop-up is a plain object with a PopUpEntryAnimation rather than a Page,
        // so it has no ButtonAnims.
        var daily = Obj("DailyBonusPopUp", ui, 1, 0);
        Button("Claim", daily);
        Button("Close", daily);
        Add<PopUpEntryAnimation>(daily);
        // Mode, levels, settings and store start inactive; menu, exit and rate stay active. Child
        // can still reach buttons inside the inactive pages because it walks transforms.
        foreach (var pageRoot in new[] { mode, levels, settings, store })
            Inactive(pageRoot.gameObject);
        var creditsMaterial = Mat("CreditsProgress");
        // Settings' Sound button is looked up here so that its GUITexture can be given to
        // MuteSound.
        var muteButton = Child(settings, "Sound");

        var swipe = Add<SwipeControl>(Obj("SwipeControl"), "t_LevelList", list.transform);
        var posObjects = new Dictionary<string, Transform>();
        // These named empty objects only mark poses. MainCameraPos and CameraFinalPos are both (0,
        // 2, -10), well inside the camera's starting point (0, 8, -24).
        foreach (var (name, pos) in new[] { ("MainCameraPos", new Vector3(0, 2, -10)), ("ZoomOutCameraPos", new Vector3(0, 6, -18)),
            ("ZoomInCameraPos", new Vector3(0, 3, -8)), ("TractorStartPos", new Vector3(-12, 0, 0)), ("TractorCenterPos", new Vector3(0, 0, 0)),
            ("TractorEndPos", new Vector3(12, 0, 0)), ("CameraFinalPos", new Vector3(0, 2, -10)), ("TractorFinalPos", new Vector3(4, 0, 2)) })
            posObjects[name] = Obj(name, null, pos.x, pos.y, pos.z).transform;

        // The streak is worked out before the menu reads it.
        Add<DailyBonusScript>(Obj("DailyBonus"));
        // One object holds both MuteSound and MenuPageHandler.
        var handler = Obj("MenuPageHandler");
        Add<MuteSound>(handler, "_soundOnTexture", Tex("SoundOn"), "_soundOffTexture", Tex("SoundOff"), "_soundButton", muteButton.GetComponent<GUITexture>());
        // The same RemoveAds button is handed over twice, and the main camera serves as both
        // _gCameraObj and _CameraMenu. Every object passed here must already exist, which is why
        // the pages, poses and swipe control are built first.
        Add<MenuPageHandler>(handler,
            "_RemoveAdsButton", Child(menu, "RemoveAds"),
            "_DailyRewardsBtn", Child(menu, "DailyBonus"),
            "_gTractorWithBoard", boardTractor, "_Wheels", boardWheels,
            "_gSwipeCamera", swipeCamera, "_sSwipeControl", swipe,
            "_gCameraObj", camera, "_gSettings", settings.gameObject, "_gStore", store.gameObject,
            "_gLevels", levels.gameObject, "_gMode", mode.gameObject,
            "_UIMenu", menu, "_UISettings", settings, "_UIStore", store, "_UILevels", levels, "_UIMode", mode, "_UIExit", exit,
            "_UIDailyBonus", daily,
            "posMainCamera", posObjects["MainCameraPos"], "posTractorZoomOutCamera", posObjects["ZoomOutCameraPos"],
            "posTractorZoomInCamera", posObjects["ZoomInCameraPos"], "posTractorStart", posObjects["TractorStartPos"],
            "posTractorCenter", posObjects["TractorCenterPos"], "posTractorEnd", posObjects["TractorEndPos"],
            "_SignInToggleButton", Child(menu, "SignIn").GetComponent<GUITexture>(),
            "_SignInButtons", new[] { Tex("SignedOut"), Tex("SignedIn") }, "_CameraFadeTexture", Tex("CameraFade"),
            "GreenTactor", green, "RedTractor", red,
            "_CameraFinalPos", posObjects["CameraFinalPos"].gameObject, "_TractorFinalPos", posObjects["TractorFinalPos"].gameObject,
            "_TRactorMenu", titleTractor, "_CameraMenu", camera, "_WheelForTitleTractor", titleWheels,
            "_progressBarShader", creditsMaterial, "_CreditsButton", Child(settings, "CreditsButton"),
            "_SpritesToChangeOpacity", levelSprites,
            "_unlockAllVehiclesButton", Child(store, "AllVehicles"),
            "_UnloackAllLevelsButton_shop", Child(store, "AllVehiclesAndLevels"),
            "_UnloackAllLevelsButton_LevleSelect", Child(levels, "UnlockAll"),
            "_RemoveAdsMenu", Child(menu, "RemoveAds"),
            "_RemoveAdsStore", Child(store, "NoAdsPurchase"),
            "_NoAdsCost", Mesh3D("NoAdsCost", store.gameObject), "_AllVehiclesCost", Mesh3D("AllVehiclesCost", store.gameObject),
            "_AllVehAndLevelCost", Mesh3D("AllVehiclesAndLevelsCost", store.gameObject), "BuyPricesMesh", prices,
            "_ratePopUP", rate, "_LevelsUnlockPopUp", unlockPopUp);

        var sounds = Obj("SoundsManager");
        Add<AudioSource>(sounds);
        Add<SoundsManager>(sounds, "_buttonClip", new AudioClip { name = "Button" });
        Add<AchievementsHandler>(Obj("AchievementsHandler"));
        // AdsButtons is the object that every "AdsButtons ..." entry of ButtonMessages targets.
        Add<BtnAct_AdsRelated>(Obj("AdsButtons"));
        var fb = Obj("FBLoginButton", ui);
        Add<Collider>(fb);
        // The FB button is given an empty RefBtn array, and its collider is what the
        // "FBLoginButton OnMouseDown" message stands for.
        Add<FBLoginButton>(fb, "LoginText", Mesh3D("FBLoginText", fb, "Connect"), "RefBtn", new GameObject[0], "ShouldBeActive", true);
        Add<DontDestroy>(Obj("MenuMusic"));

        // The more-games badge and its small animations.
        var badge = Obj("MoreGamesBadge", ui, 2, 1);
        var arrow = Obj("BadgeArrow", badge);
        Add<SpriteRenderer>(badge);
        // The badge animations receive sprite arrays of 4 (Badge0 to Badge3) and 5 (Frame0 to
        // Frame4).
        Add<type1Script>(badge, "arrowImg", arrow, "type1SpirteList", Many<Sprite>("Badge", 4));
        Add<type2script>(Obj("BadgeFlip", badge));
        Add<type3Script>(Obj("BadgeSparks", badge), "type3Spark1", Obj("Spark1", badge), "type3Spark2", Obj("Spark2", badge), "MGIcon", Obj("MGIcon", badge));
        var frames = Obj("BadgeFrames", badge);
        Add<SpriteRenderer>(frames);
        Add<type4Script>(frames, "type4SpirteList", Many<Sprite>("Frame", 5));
        // MoreGames and Play are found inside the menu page by Child and get touch effects on top
        // of their Button parts.
        Add<OnMouseDownEffect>(Child(menu, "MoreGames"), "scale", true);
        Add<GuiTextureTouchEffect>(Child(menu, "Play"));
        var logo = Obj("Logo", ui, 0, 2);
        logo.transform.localScale = new Vector3(2, 2, 1);
        Add<SpriteAnimationController>(logo);
    }

    // ---- GamePlay ----

    static GameObject Vehicle(string name, eVEHICLETYPES type, params object[] fields)
    {
        var go = Obj(name);
        Add<Collider>(go);
        Add<Rigidbody>(go);
        // The vehicle type pair is put first, and the caller's extra pairs are appended after it
        // whole, so names and values stay paired.
        var all = new object[] { "mVehicleTypeLocal", type }.Concat(fields).ToArray();
        Add<VehicleUserController>(go, all);
        return go;
    }

    /// <summary>A tool: its root holds the ToolsHandler and a Rigidbody, its JointTrigger child
    /// is what a vehicle meets to join it.</summary>
    static GameObject Tool(string name, eTOOLTYPE type, eVEHICLETYPES vehicle, float capacity, params object[] fields)
    {
        var go = Obj(name);
        Add<Collider>(go);
        Add<Rigidbody>(go);
        // The joint trigger sits 2 units ahead of the tool root on z.
        var joint = Trigger("JointTrigger", go, 0, 0, 2);
        var truck = Obj("Body", go);
        var rod = Obj("Rod", go);
        Obj("InnerRod", rod);
        // Storage follows the capacity: the plower and seeder (0) get no storage, and the trailer
        // and harvesters (10) do.
        var all = new object[] { "mToolTypeLocal", type, "mAttachableVehicle", vehicle, "g_JointTrigger", joint, "g_Truck", truck,
            "g_Rod", rod, "g_TruckDoor", Obj("Door", go), "b_IsStorageAvaliable", capacity > 0, "mf_TotalStorageCapacity", capacity }.Concat(fields).ToArray();
        Add<ToolsHandler>(go, all);
        return go;
    }

    static void GamePlay()
    {
        var world = Obj("World");
        var spawns = new Dictionary<string, Transform>();
        foreach (var (name, pos) in new[] { ("TractorPos", new Vector3(0, 0, 0)), ("TruckPos", new Vector3(10, 0, 0)),
            ("TrailorPos", new Vector3(-10, 0, -6)), ("PlowerPos", new Vector3(0, 0, -6)), ("SeederPos", new Vector3(-6, 0, -6)),
            ("WheatHarvesterPos", new Vector3(20, 0, -6)), ("CornHarvesterPos", new Vector3(24, 0, -6)), ("CombinerPos", new Vector3(30, 0, 0)),
            ("TractorPosL1", new Vector3(0, 0, 50)), ("PlowerPosL1", new Vector3(0, 0, 44)),
            ("CornHarvesterPosL1", new Vector3(40, 0, 14)), ("CombinerPosL1", new Vector3(40, 0, 20)) })
            spawns[name] = Obj(name, world, pos.x, pos.y, pos.z).transform;

        // Prefabs: the vehicles and tools GamePlayManager places at their spawn points.
        var tractor = Vehicle("TractorPrefab", eVEHICLETYPES.TRACTOR_WITH_TRAILOR);
        // Only the tractor prefab is tagged Player.
        tractor.tag = "Player";
        var truck = Vehicle("TruckPrefab", eVEHICLETYPES.MINI_TRUCK);
        // Twenty wood bunches step back 0.1 units each, from z = -1 (WoodBunch0) to z = -2.9
        // (WoodBunch19), and go to VehiclesAnimalLoader in that order.
        var bunches = Enumerable.Range(0, 20).Select(i => Obj("WoodBunch" + i, truck, 0, 1, -1 - 0.1f * i)).ToArray();
        Add<VehiclesAnimalLoader>(truck, "WoodBunchArray", bunches);
        var plower = Tool("PlowerPrefab", eTOOLTYPE.PLOWER, eVEHICLETYPES.TRACTOR_WITH_TRAILOR, 0);
        var seeder = Tool("SeederPrefab", eTOOLTYPE.SEEDER_WHEAT, eVEHICLETYPES.TRACTOR_WITH_TRAILOR, 0);
        var trailerLoad = Obj("Load");
        var trailer = Tool("TrailorPrefab", eTOOLTYPE.TROLLY, eVEHICLETYPES.TRACTOR_WITH_TRAILOR, 10,
            "g_loadForTrailor", trailerLoad, "_fTruckRotation", -40f, "_fTruckDoorRotation", 60f, "_fRodRotation", 10f);
        // The load object is made before the trailer so it can be passed as a field, then parented
        // to the trailer and scaled to zero.
        trailerLoad.transform.parent = trailer.transform;
        trailerLoad.transform.localScale = Vector3.zero;
        // The loader trigger needs the trailer as its parent, so that field is set after the tool
        // exists.
        Engine.Set(trailer.GetComponent<ToolsHandler>(), "g_CombinerLoaderTrigger", Obj("LoaderTrigger", trailer));
        var wheatHarvester = Tool("WheatHarvesterPrefab", eTOOLTYPE.WHEAT_HARVESTER, eVEHICLETYPES.HARVESTER_COMBINER, 10);
        var cornHarvester = Tool("CornHarvesterPrefab", eTOOLTYPE.CORN_HARVESTER, eVEHICLETYPES.HARVESTER_COMBINER, 10);
        Add<RotationScript>(Child(cornHarvester, "Rod"));
        // These seven become prefabs for GamePlayManager; the combiner below is not in this list
        // and stays a scene object at CombinerPos.
        foreach (var prefab in new[] { tractor, truck, plower, seeder, trailer, wheatHarvester, cornHarvester })
            Engine.MakePrefab(prefab);

        var pipe = Obj("UnloaderPipe");
        // The unloading trigger starts inactive and sits 4 units to the combiner's side once
        // parented.
        var unloadTrigger = Inactive(Trigger("TriggerForUnloading", null));
        var combiner = Vehicle("Combiner1", eVEHICLETYPES.HARVESTER_COMBINER, "g_UnloadingTrigger", unloadTrigger, "g_UnloaderPipe", pipe);
        combiner.transform.position = spawns["CombinerPos"].position;
        pipe.transform.parent = combiner.transform;
        unloadTrigger.transform.parent = combiner.transform;
        unloadTrigger.transform.localPosition = new Vector3(-4, 0, 0);
        var indicator = Rendered(Obj("IndicatorLight", combiner, 0, 2, 0), "Indicator");
        // The indicator light gets two textures, Indicator0 and Indicator1.
        Add<IndicatorBlinkOnCar>(indicator, "indicatorTexture", Texs("Indicator", 2));

        // Places the vehicles drive into.
        Trigger("PetrolPump", world, -30);
        Trigger("AnimalPoint", world, 60);
        Trigger("AnimalFarm", world, 60, 0, 60);
        Trigger("WoodPoint", world, -60);
        Trigger("SellingPoint", world, -60, 0, 60);
        Trigger("UnloadArea", world, 0, 0, -60);
        // Six destinations for the guide arrow, in this order. GameObject.Find locates the
        // UnloadArea trigger created just above.
        var destinations = new[] { spawns["PlowerPos"].gameObject, Obj("LandDestination", world, 0, 0, 80), spawns["PlowerPosL1"].gameObject,
            spawns["CornHarvesterPosL1"].gameObject, Obj("TrailerDestination", world, -10, 0, -6), GameObject.Find("UnloadArea") };

        // The land: tiles to plow and seed, and the crops that grow on it.
        var land = Obj("Land", world, 0, 0, 80);
        var plane = Rendered(Obj("LandPlane", world, 0, 0, 80), "LandNormal");
        var crops = Obj("Crops", world, 0, 0, 80);
        // There are 100 tiles in a 10 by 10 grid, 2 units apart, under Land at z = 80. Tile i sits
        // at ((i % 10) * 2, 0, (i / 10) * 2), so tile 23 is at (6, 0, 4).
        for (int i = 0; i < 100; i++)
        {
            var tile = Rendered(Trigger("LandTile" + i, land, (i % 10) * 2, 0, (i / 10) * 2, "LandTrigger"), "TileNormal");
            Add<FarmLandScript>(tile);
        }
        for (int i = 0; i < 24; i++)
        {
            // Of the 24 plants, 6 to a row and 3 units apart, the first 20 are corn and the last 4
            // wheat. Plant 20 is the first wheat, at (6, 0, 9).
            var plant = Rendered(Trigger(i < 20 ? "CornPlant" : "WheatPlant", crops, (i % 6) * 3, 0, (i / 6) * 3, "CropTrigger"), "Plant");
            Add<MeshFilter>(plant);
            Add<CropsScript>(plant);
        }
        var landManager = Add<LandPlowingManager>(land, "t_PlowBaseMat", Mat("TilePlowed"), "t_SeedBaseMat", Mat("TileSeeded"),
            "t_NormalBaseMat", Mat("TileNormal"), "t_PlowPlaneMat", Mat("LandPlowed"), "t_SeedPlaneMat", Mat("LandSeeded"),
            "t_NormalPlaneMat", Mat("LandNormal"), "g_Plane", plane);
        // Corn and wheat are both given 60 seconds to grow.
        var cropsManager = Add<CropsManager>(crops, "mf_TimeRequiredForGrowningCornPlants", 60f, "mf_TimeRequiredForGrowningWheatPlants", 60f,
            "_WheatMat", Mat("Wheat"), "_CornMat", Mat("Corn"), "_WheatMesh", new Mesh { name = "Wheat" }, "_CornMesh", new Mesh { name = "Corn" },
            "_LandManager", landManager);
        // The two managers refer to each other, so the land manager's link is filled in once the
        // crops manager exists.
        Engine.Set(landManager, "f_CropsManager", cropsManager);

        // Animals and the chasing enemy.
        for (int i = 0; i < 4; i++)
        {
            // Animals 0 and 1 are hens and 2 and 3 are cows, named Hen0, Hen1, Cow2 and Cow3 after
            // their index, at x = 62, 64, 66 and 68.
            var animal = Obj(i < 2 ? "Hen" + i : "Cow" + i, world, 62 + 2 * i, 0, 62);
            var clips = Many<AnimationClip>(i < 2 ? "HenIdle" : "CowIdle", 2);
            Add<AnimalAIHandler>(animal, "mAnimal", i < 2 ? eLOADER.Hen : eLOADER.Cow, "_animation", Add<Animation>(animal),
                "i_TotalIdleClips", 2, "_IdleClips", clips);
        }
        Add<EnemyAI>(Obj("Enemy", world, 0, 0, 30), "_lookSpeed", 2f, "_followSpeed", 4f);

        // Cameras.
        var rig = Obj("AutoCam");
        Add<AutoCam>(rig);
        // The gameplay camera is a child of the AutoCam rig at (0, 3, -7) and is tagged
        // MainCamera.
        var camera = Obj("MainCamera", rig, 0, 3, -7);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<CameraTouchMovementControl>(camera);

        // The gameplay UI.
        var ui = Obj("GameplayUI");
        var coins = Label("Coins", ui);
        var breakJoint = Button("RemoveJoint", ui, 0.05f, 0.9f);
        var startTool = Button("StartToolActivity", ui, 0.95f, 0.9f);
        var startToolLight = Button("StartToolActivityLight", startTool);
        var controlsRoot = Obj("Controls", ui);
        var inputButtons = Obj("ButtonControls", controlsRoot);
        var inputSteering = Obj("SteeringControls", controlsRoot);
        var inputTilt = Obj("TiltControls", controlsRoot);
        var steering = Obj("SteeringWheel", inputSteering);
        var gearBox = Button("GearBox", ui, 0.9f, 0.2f);
        var gearLight = Obj("GearLight", gearBox);
        var petrol = Obj("PetrolLights", ui);
        // Ten petrol lights are spaced 0.01 apart along x under PetrolLights.
        for (int i = 0; i < 10; i++)
            Add<GUITexture>(Obj("PetrolLight" + i, petrol, 0.01f * i), "texture", Tex("PetrolLight"));
        var changeVehicle = Button("ChangeVehicle", ui, 0.1f, 0.7f);
        var changeControls = Button("ChangeControls", ui, 0.1f, 0.6f);
        var percentage = Label("Percentage", ui);
        var hand = Obj("HandHint", ui);
        Add<GUITexture>(hand, "texture", Tex("Hand"));
        Button("Maps", ui, 0.2f, 0.9f);
        Button("Pause", ui, 0.5f, 0.95f);
        Button("TaskButton", ui, 0.3f, 0.9f);
        var task = Obj("TaskPopUp", ui, 0, 0.4f);
        Label("TaskText", task);
        var timerText = Label("Timer", ui);
        var coinShop = Obj("CoinShopUI");
        Button("ShopButton", coinShop, 0.7f, 0.95f);

        var popUps = Obj("PopUps");
        // Every pop-up is a Page under the single PopUps root, so one Hidden call below covers all
        // of those made before it.
        ButtonAnims PopUp(string name, params string[] buttons) => Page(name, popUps, buttons);
        var refill = PopUp("RefillPopUp", "Yes", "No");
        var woodLoad = PopUp("WoodLoadingPopUp", "AddWood", "RemoveWood", "Close", "ok");
        var animalPurchase = PopUp("AnimalPurchasePopUp", "BuyHen", "BuyCow", "Cancel", "OK");
        var tick = Obj("Tick", animalPurchase.gameObject);
        // The tick texture starts disabled; it has no collider, so it never counts as a button.
        Add<GUITexture>(tick, "texture", Tex("Tick")).enabled = false;
        var animalsDone = PopUp("AnimalsDeliveredPopUp", "Close");
        var sellingPoint = PopUp("SellingPointPopUp", "Sell", "Close");
        var seederPopUp = PopUp("SeederPopUp", "Wheat", "Corn");
        var exitPopUp = PopUp("ExitPopUp", "Exit", "PlayOn", "FeedBack");
        var shop = PopUp("ShopPopUp", "Close");
        Add<ShopPageChangeText>(shop.gameObject,
            "_CoinsText", Enumerable.Range(1, 5).Select(i => Mesh3D("ShopCoins" + i, shop.gameObject)).ToArray(),
            "_PriceText", Enumerable.Range(1, 5).Select(i => Mesh3D("ShopPrice" + i, shop.gameObject)).ToArray());
        var pause = PopUp("PausePage", "Resume", "Home", "Retry", "Sound");
        var failed = PopUp("LevelFailedPopUp", "Home", "Retry", "FeedBack");
        var completed = PopUp("LevelCompletePopUp", "NextLevel", "Retry", "Home", "Share", "Like");
        var reward = Label("LevelReward", completed.gameObject);
        var inGameExit = PopUp("InGameExitPopUp", "Exit", "PlayOn");
        var freeRoamExit = PopUp("FreeRoamExitPopUp", "Exit", "PlayOn");
        var ratePopUp = PopUp("RatePopUp", "Yes", "No", "Later");
        var maps = Obj("MapsUI", popUps);
        Button("Close", maps);
        var mapRef = Obj("MapReference", world);
        var combinerOnMap = Obj("CombinerIndicator", maps);
        Add<MiniMapHandler>(maps, "mg_RefPos", mapRef, "_VehiclesArray", new[] { combiner }, "_VehiclesUIArray", new[] { combinerOnMap });
        var texts = new Dictionary<string, GUIText>();
        foreach (var name in new[] { "AvailableWood", "LoadedWood", "MaxWood" })
            texts[name] = Label(name, woodLoad.gameObject);
        foreach (var name in new[] { "SellingCost", "SellingCount", "SellingTotal" })
            texts[name] = Label(name, sellingPoint.gameObject);
        texts["Reward"] = Label("AnimalReward", animalsDone.gameObject);
        // From here the pop-ups sit on the invisible layer, so tap refuses their buttons until
        // they are moved back to the visible layer.
        Hidden(popUps);
        // Both video canvases start inactive; their buttons exist, but Objects and tap skip them
        // until the canvas is switched on.
        var videoCanvas = Inactive(Obj("VideoCanvas"));
        Button("VideoAdd15Sec", videoCanvas);
        Button("VideoCancel", videoCanvas);
        var lcVideoCanvas = Inactive(Obj("LCVideoCanvas"));

        var instruction = Obj("Instruction");
        Add<InstructionHandler>(instruction,
            "_InstructionBase", Add<GUITexture>(instruction, "texture", Tex("InstructionBase")),
            "_text", Label("InstructionText", instruction), "_ButtonRef", Add<GUITexture>(Obj("ButtonRef", instruction), "texture", Tex("ButtonRef")),
            "_PauseBtn", Obj("PauseHint", instruction), "_ChangeVehicleButton", Obj("ChangeVehicleHint", instruction),
            "_ChangeControlButton", Obj("ChangeControlsHint", instruction), "_ShopButton", Obj("ShopHint", instruction),
            "_PetrolPercentageBtn", Obj("FuelHint", instruction));
        // Not the _ButtonRef: CloseInstruction switches that off for good, and every text closes with OkButton.
        Button("OkButton", instruction);
        // Hides the instruction panel and everything under it, OkButton included.
        Hidden(instruction);

        var guide = Rendered(Obj("GuideArrow"), "Arrow");
        Add<LookAtDestination>(guide, "_destinations", destinations);
        Add<ObjectLookAtScript>(Obj("Flag", world, 0, 5, 80), "lookAtObj", camera.transform);

        var manager = Obj("GamePlayManager");
        // The pause page's Sound button is the one this MuteSound switches.
        Add<MuteSound>(manager, "_soundOnTexture", Tex("SoundOn"), "_soundOffTexture", Tex("SoundOff"),
            "_soundButton", Child(pause, "Sound").GetComponent<GUITexture>());
        // Each vehicle and tool array holds one prefab. Seven hand positions step 0.1 along x from
        // 0 to 0.6, the level reward is 1000, and the wood stock starts at 100.
        Add<GamePlayManager>(manager,
            "VideoCanvas", videoCanvas, "LCVideoCanvas", lcVideoCanvas,
            "g_CoinsText", coins.gameObject, "g_BreakJointButton", breakJoint, "g_StartToolActivityButton", startTool,
            "g_StartToolActivityLight", startToolLight, "g_CoinShopUI", coinShop,
            "g_VehicleInputHandler_Button", inputButtons, "g_VehicleInputHandler_Steering", inputSteering, "g_VehicleInputHandler_Tilt", inputTilt,
            "g_VehicleGearBox", gearBox, "g_GearBoxLight", gearLight, "g_PetrolLightParent", petrol,
            "Tractors", new[] { tractor }, "MiniTruck", new[] { truck }, "Plower", new[] { plower }, "Seeder", new[] { seeder },
            "Trailor", new[] { trailer }, "WheatHarvester", new[] { wheatHarvester }, "CornHarvester", new[] { cornHarvester },
            "t_TractorPos", spawns["TractorPos"], "t_MiniTruck", spawns["TruckPos"], "t_Trailor", spawns["TrailorPos"],
            "t_Plower", spawns["PlowerPos"], "t_Seeder", spawns["SeederPos"], "t_WheatHar", spawns["WheatHarvesterPos"],
            "t_CornHar", spawns["CornHarvesterPos"], "t_Combiner", spawns["CombinerPos"],
            "_GearPos", new[] { new Vector3(0.9f, 0.25f, 1), new Vector3(0.9f, 0.15f, 1) },
            "g_ChangeVehicleButton", changeVehicle, "_ChangeVehicleTexture", Texs("Vehicle", 3),
            "g_ChangeControlsButton", changeControls, "_ChangeControlsTexture", Texs("Controls", 3),
            "_PercentageFinished", percentage, "_tickImg", tick,
            "_TickPos", new[] { new Vector3(-0.2f, 0, 0), new Vector3(0.2f, 0, 0) },
            "_pausePage", pause, "gGameplayUI", ui, "_LevelCompleteReward", reward,
            "iLevelCompleteReward", 1000,
            "SteeringWheel", steering, "gParkingTrigger", guide, "_HandTexture", hand,
            "_HandPos", Enumerable.Range(0, 7).Select(i => new Vector3(0.1f * i, 0.1f, 2)).ToArray(),
            "_CameraFadeTexture", Tex("CameraFade"),
            "_RefillPopUp", refill, "_WoodLoadPopUp", woodLoad, "_AnimalPurchasePopUp", animalPurchase,
            "_AnimalsPurchaseFinsihedPopUp", animalsDone, "_SellingPointPopUp", sellingPoint, "_SeederPopUp", seederPopUp,
            "_rewardAmountText", texts["Reward"], "_MapsUI", maps,
            "gAvailableWood", texts["AvailableWood"], "gLoadedWood", texts["LoadedWood"], "gMaxWoodLoaded", texts["MaxWood"],
            "mi_AvailableWood", 100,
            "_gSellingCost", texts["SellingCost"], "_gSellingCount", texts["SellingCount"], "_gSellingTotalCost", texts["SellingTotal"],
            "_UIExitPopUp", exitPopUp, "_ShopPage", shop, "_TaskPopUp", task,
            "LevelFailed", failed, "LevelCompleted", completed, "InGameExitPopUp", inGameExit, "FreeRoamExitPopUp", freeRoamExit,
            "_NextLevelBtn", Child(completed, "NextLevel").GetComponent<GUITexture>(), "_ratePopUP", ratePopUp,
            "_TractorIdle", new AudioClip { name = "TractorIdle" }, "_TractorMoving", new AudioClip { name = "TractorMoving" },
            "_carIdle", new AudioClip { name = "CarIdle" }, "_carMoving", new AudioClip { name = "CarMoving" },
            "_AudSource", Add<AudioSource>(manager));

        var sounds = Obj("SoundsManager");
        Add<AudioSource>(sounds);
        Add<SoundsManager>(sounds, "_buttonClip", new AudioClip { name = "Button" });
        Add<AchievementsHandler>(Obj("AchievementsHandler"));
        // The levels manager shares the same land manager the crops manager was given.
        Add<LevelsManager>(Obj("LevelsManager"), "_LandManager", landManager);
        Add<GameTimerHandler>(Obj("GameTimer"), "_TimerText", timerText);
        var fb = Obj("FBLoginButton", completed.gameObject);
        Add<Collider>(fb);
        Add<FBLoginButton>(fb, "LoginText", Mesh3D("FBShareText", fb), "RefBtn", new GameObject[0], "IsShare", true);
        // The share button is made after Hidden(popUps) ran, so it needs its own Hidden call to
        // match the completion pop-up it sits in.
        Hidden(fb);
    }
}
