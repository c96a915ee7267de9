/*
 * Creates every object of the game's scene in code. This covers the world scenery and a canvas of
 * panels and buttons placed in screen pixels. It also covers the sky-event objects and the prefabs
 * registered through Engine.Prefab. Build then fills each game script's public fields with those
 * objects and adds the button listeners. Load fixes the order: Engine.Reset and Buttons.Clear come
 * first so a reload starts empty, the prefs file is chosen before any object exists, and
 * Engine.Load runs last. Buttons, filled by Btn, and MainHouse are the state Program reads; many
 * buttons carry the name of the method they call, so "click NAME" can reach them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene as the Unity editor would hold it: the objects, their components,
/// the inspector values, the prefabs and the buttons wired to public methods. Art is blank.
/// </summary>
public static class Scene
{
    /// <summary>Buttons by name: their field name in a script, or the public method they call.</summary>
    public static readonly Dictionary<string, List<Button>> Buttons = new Dictionary<string, List<Button>>();
    /// <summary>
    /// Program.CanDrop aims at this base while the house pool is empty.
    /// </summary>
    public static Transform MainHouse;

    /// <summary>Loads a fresh scene; prefs names the PlayerPrefs file (else PLAYERPREFS or playerprefs.txt).</summary>
    public static void Load(string prefs = null)
    {
        // Clearing first keeps a second Load from holding the previous scene's objects or button
        // entries.
        Engine.Reset();
        Buttons.Clear();
        // An explicit name wins, then the PLAYERPREFS environment variable, then playerprefs.txt.
        PlayerPrefs.Use(prefs ?? Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
        Build();
        // Called only once Build has made every object and filled every script field.
        Engine.Load();
    }

    static void Build()
    {
        new GameObject("EventSystem", typeof(EventSystem));
        // Camera.main finds the camera by the MainCamera tag, and Program reads it that way; z -10
        // sets it back from the z 0 plane the world objects use.
        GameObject cam = new GameObject("MainCamera", typeof(Camera), typeof(CameraManager)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);

        // The world: the base the first house lands on, four themes' scenery with their grounds.
        Transform houses = World("Houses", null, 0, 0).transform;
        // The base sits at y -3.2 with a 1.5 by 4.4 box.
        GameObject main = World("MainHouse", null, 0, -3.2f, typeof(BoxCollider2D));
        main.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 4.4f);
        MainHouse = main.transform;
        List<SpriteRenderer>[] themes = new List<SpriteRenderer>[4];
        // Each theme root gets Sky, Hills, Trees and Ground children carrying the theme number,
        // such as Ground3, and its list keeps them in that order.
        for (int t = 0; t < 4; t++)
        {
            Transform root = World("Theme" + (t + 1), null, 0, 0).transform;
            themes[t] = new List<SpriteRenderer>();
            string[] parts = { "Sky", "Hills", "Trees", "Ground" };
            for (int i = 0; i < parts.Length; i++)
            {
                GameObject part = World(parts[i] + (t + 1), root, 0, i == 3 ? -5.9f : 0);
                SpriteRenderer sr = part.AddComponent<SpriteRenderer>();
                sr.sprite = Sp(parts[i] + (t + 1));
                // Only theme 1 starts opaque; the other themes' renderers start at alpha 0.
                sr.color = new Color(1, 1, 1, t == 0 ? 1 : 0);
                themes[t].Add(sr);
                if (i == 3)
                {
                    BoxCollider2D ground = part.AddComponent<BoxCollider2D>();
                    ground.size = new Vector2(30, 1);
                    // Only theme 1's 30 by 1 ground box starts enabled.
                    ground.enabled = t == 0;
                }
            }
        }
        // Handed to Score as preBestPos.
        Transform preBest = World("PreBestPos", null, 0, 3).transform;
        Transform fixeds = World("Fixeds", null, 0, 0).transform;

        // The canvas sits at the screen's centre; TopLeft stands for the panels anchored to that corner.
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        // On a 720 by 1280 screen the canvas sits at (360, 640), and TopLeft's offset of (-360,
        // 640) brings it to (0, 1280).
        canvas.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Transform topLeft = Ui("TopLeft", canvas, -Screen.width / 2f, Screen.height / 2f);

        // Level, ComboBar and Pause start at 10000, 10000, far outside the screen rectangle that
        // Program.Visible tests, so they count as not shown until moved.
        RectTransform level = Ui("Level", canvas, 10000, 10000);
        Text levelTxt = Txt("LevelTxt", level, 0, 0, "");
        Text curentPoint = Txt("curentPoint", level, 0, -60, "0");
        RectTransform comboBar = Ui("ComboBar", topLeft, 10000, 10000);
        Image comboIma = Img("comboIma", comboBar, 0, 0);
        RectTransform pause = (RectTransform)Btn("Pause", topLeft, 10000, 10000, 80, 80).transform;

        RectTransform itemsPanel = Ui("Items", canvas, 10000, 10000);
        Button[] itemButtons = new Button[4];
        GameObject[] blocks = new GameObject[4];
        string[] itemNames = { "aimBtn", "lineBtn", "fixedBtn", "slowBtn" };
        for (int i = 0; i < 4; i++)
        {
            // The item buttons stack 100 pixels apart, at y 150, 50, -50 and -150, in the order
            // aimBtn, lineBtn, fixedBtn, slowBtn, which is the order of the Items fields below.
            itemButtons[i] = Btn(itemNames[i], itemsPanel, 0, 150 - 100 * i, 100, 90);
            // Each image child's name swaps Btn for Block, as in aimBlock.
            blocks[i] = Img(itemNames[i].Replace("Btn", "Block"), itemButtons[i].transform, 0, 0).gameObject;
        }

        RectTransform coins = Ui("Coins", canvas, 210, 590);
        Text moneyTxt = Txt("MoneyTxt", coins, 0, 0, "0");
        // Named after the method it is wired to at the end of Build.
        Button moneyPlus = Btn("MoneyPlusClicked", coins, 100, 0, 70, 70);
        RectTransform moneyTarget = Ui("MoneyTarget", canvas, 150, 380);
        // The coins carry only a trigger box, so this body is the one a coin and the target need
        // for trigger contacts; freezing it keeps the target still.
        moneyTarget.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(160, 160);
        moneyTarget.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        RectTransform moneyPools = Ui("MoneyPools", canvas, 0, 0);

        RectTransform craneUi = Ui("CraneTop", canvas, 0, 560);
        CraneUI gears = craneUi.gameObject.AddComponent<CraneUI>();
        gears.BigGear = Ui("BigGear", craneUi, -40, 0);
        gears.SmallGear = Ui("SmallGear", craneUi, 0, 0);
        gears.SmallGear2 = Ui("SmallGear2", craneUi, 40, 0);
        // Program.State prints this crane's anchored x, and CanDrop checks it; HousePos sits 300
        // above it and holds the house image.
        RectTransform crane = Ui("Crane", canvas, 0, -50);
        RectTransform leftHook = Ui("LeftHook", crane, -30, 250);
        RectTransform rightHook = Ui("RightHook", crane, 30, 250);
        RectTransform housePos = Ui("HousePos", crane, 0, 300);
        RectTransform houseScale = Ui("HouseImage", housePos, 0, 0);
        Image houseImage = houseScale.gameObject.AddComponent<Image>();
        // With raycastTarget off, the house image never blocks the centre raycast in
        // Program.CanDrop.
        houseImage.raycastTarget = false;

        // Pop-ups and effects over the play.
        RectTransform phaseTitle = Ui("PhaseTitle", canvas, 0, 300);
        // AddComponent leaves raycastTarget at its default here, unlike the Img helper, which
        // turns it off.
        Image phaseImage = phaseTitle.gameObject.AddComponent<Image>();
        RectTransform recordTitle = Ui("RecordTitle", canvas, 0, 200);
        Image recordImage = recordTitle.gameObject.AddComponent<Image>();
        recordTitle.gameObject.SetActive(false);
        RectTransform comboNum = Ui("ComboNum", canvas, 150, 480);
        comboNum.gameObject.AddComponent<Text>();
        comboNum.gameObject.SetActive(false);
        RectTransform comboPop = Ui("ComboPopup", canvas, 150, 420);
        Image comboPopImage = comboPop.gameObject.AddComponent<Image>();
        comboPop.gameObject.SetActive(false);
        RectTransform comboEffect = Ui("ComboEffect", canvas, 0, 0);
        ComboEffect effect = comboEffect.gameObject.AddComponent<ComboEffect>();
        effect.ComboImage = comboEffect.gameObject.AddComponent<Image>();
        // Frame sprites are named with an index from 0, so this list runs from comboEffect0 to
        // comboEffect7.
        effect.ComboSprites = Sprites("comboEffect", 8);
        comboEffect.gameObject.SetActive(false);
        RectTransform slow = Ui("SlowBanner", canvas, 0, 150);
        slow.gameObject.AddComponent<Image>();
        slow.gameObject.AddComponent<SlowAnimation>();
        slow.gameObject.SetActive(false);
        RectTransform aim = Ui("AimGuide", canvas, 0, 250);
        AimAnimation aimAnimation = aim.gameObject.AddComponent<AimAnimation>();
        aimAnimation.aimImage = aim.gameObject.AddComponent<Image>();
        aimAnimation.aimSprites = Sprites("aim", 6);
        aim.gameObject.SetActive(false);
        RectTransform ribbonFrom = Ui("RibbonFrom", canvas, 0, 400);
        Image flash = Img("Flash", canvas, 0, 0);
        // Flash starts fully transparent.
        flash.color = new Color(1, 1, 1, 0);
        Image halo = Img("LightHalo", canvas, 0, 500);

        // The start screen: a full-screen raycast target with the theme carousel on it.
        RectTransform hint2 = Ui("StartScreen", canvas, 0, 0, Screen.width, Screen.height);
        // This full-screen image keeps its raycast target, so while the start screen shows,
        // Program.CanDrop refuses every drop.
        hint2.gameObject.AddComponent<Image>();
        Text bestScore = Txt("BestScore", hint2, 0, 400, "0");
        // The start and unlock buttons share one spot, and unlock starts hidden, so only start
        // shows at first.
        Button start = Btn("CanCreateHouse", hint2, 0, -300, 240, 120);
        Button unlock = Btn("UnLockSkin", hint2, 0, -300, 240, 120);
        unlock.gameObject.SetActive(false);
        Button help = Btn("HelpSkin", hint2, 200, -300, 90, 90);
        help.gameObject.SetActive(false);
        Button leftArrow = Btn("LeftArrowBtn", hint2, -300, -100, 90, 120);
        Button rightArrow = Btn("RightArrowBtn", hint2, 300, -100, 90, 120);
        List<Image> dots = new List<Image>();
        // The four theme dots sit 60 pixels apart, at x -90, -30, 30 and 90.
        for (int i = 0; i < 4; i++) dots.Add(Img("Dot" + (i + 1), hint2, -90 + 60 * i, -420));
        RectTransform money = Ui("ThemePrice", hint2, 0, -190);
        money.gameObject.SetActive(false);
        Transform money1 = Ui("NotEnoughCoins", money, 0, -30);
        // Index 0 is null, so index i holds the price object for theme i+1; only themes 2 to 4
        // have one.
        Transform[] prices = { null, Ui("Price2000", money, 0, 0), Ui("Price3000", money, 0, 0), Ui("Price4000", money, 0, 0) };
        Button sound = Btn("SoundBtn", hint2, 250, 550, 90, 90);
        Button music = Btn("MusicBtn", hint2, 150, 550, 90, 90);
        Button noAds = Btn("NoAdsBtn", hint2, 50, 550, 90, 90);
        GameObject soundOn = Ui("SoundOn", sound.transform, 0, 0).gameObject, soundOff = Ui("SoundOff", sound.transform, 0, 0).gameObject;
        GameObject musicOn = Ui("MusicOn", music.transform, 0, 0).gameObject, musicOff = Ui("MusicOff", music.transform, 0, 0).gameObject;
        // Both toggle buttons start with their On child shown and their Off child hidden.
        soundOff.SetActive(false);
        musicOff.SetActive(false);
        RectTransform back = Ui("BackToMainMenu", topLeft, 60, -60);

        RectTransform share = Ui("ShareFackBook", canvas, -58, 133);
        Button facebook = Btn("FaceBookShareBtn", share, -150, 0, 120, 80);
        Button twitter = Btn("TwitterShareBtn", share, 0, 0, 120, 80);
        Button instagram = Btn("InstagramShareBtn", share, 150, 0, 120, 80);

        RectTransform helpTheme = Ui("HelpTheme", canvas, 10000, 10000);
        Transform info2 = Ui("Info2", helpTheme, 0, 0), info3 = Ui("Info3", helpTheme, 0, 0), info4 = Ui("Info4", helpTheme, 0, 0);
        foreach (Transform info in new[] { info2, info3, info4 })
        {
            // C# gives the foreach variable a fresh copy on each pass, so each lambda hides its
            // own panel. All three buttons share the name CloseHelp in Buttons.
            Btn("CloseHelp", info, 280, 560, 90, 90).onClick.AddListener(() => info.gameObject.SetActive(false));
            info.gameObject.SetActive(false);
        }

        // The results menu, the game-over menu and the money screen.
        RectTransform counting = Ui("countingMenu", canvas, 10000, 10000, Screen.width, Screen.height);
        counting.gameObject.AddComponent<Image>();
        Text countingBest = Txt("countingMenuBestScore", counting, 0, 200, "0");
        counting.gameObject.AddComponent<CountingUI>().round = Ui("Round", counting, 0, 200);
        // The results and game-over menus each have a button named restrart, so Buttons lists two
        // under that name.
        Button restartResults = Btn("restrart", counting, 0, -300, 240, 120);
        Button upload = Btn("UploadScoreBtn", counting, -250, -520, 120, 100);
        Button board = Btn("LeaderBoardBtn", counting, 0, -520, 120, 100);
        Button gift = Btn("GiftBtn", counting, 250, -520, 120, 100);

        RectTransform wastedMenu = Ui("WastedMenu", canvas, 0, 0, Screen.width, Screen.height);
        wastedMenu.gameObject.AddComponent<Image>();
        Text wastedBest = Txt("WastedMenuBestScore", wastedMenu, 0, 400, "0");
        Text countdown = Txt("Counting", wastedMenu, 0, 100, "8");
        Image fuse = Img("Fuse", wastedMenu, 0, 0);
        GameObject fire = Ui("Fire", wastedMenu, -200, 0).gameObject;
        FireEffect burning = fire.AddComponent<FireEffect>();
        burning.fire = Ui("Flame", fire.transform, 8, 50);
        // The flame child and an invokeTime of 1 go to the fire script, and the fire stays hidden
        // until shown.
        burning.invokeTime = 1;
        fire.SetActive(false);
        Button respawn = Btn("MRespawnBtn", wastedMenu, 0, -150, 240, 100);
        // Both price labels share one spot on the respawn button; Wasted and ThemeManage both
        // receive these same two objects below.
        Transform respawnPrice = Ui("RespawnPrice1000", respawn.transform, 0, -40), respawnPrice50 = Ui("RespawnPrice50", respawn.transform, 0, -40);
        Button restartWasted = Btn("restrart", wastedMenu, 0, -300, 240, 120);
        wastedMenu.gameObject.SetActive(false);

        RectTransform moneyMenu = Ui("MoneyMenu", canvas, 0, 0, Screen.width, Screen.height);
        moneyMenu.gameObject.AddComponent<Image>();
        Button closeMoney = Btn("CloseMoneyMenu", moneyMenu, 280, 560, 90, 90);
        moneyMenu.gameObject.SetActive(false);

        // Sky events.
        GameObject bomb = World("Bomb", null, 0, 0, typeof(SpriteRenderer));
        bomb.SetActive(false);
        GameObject plane = World("AirPlane", null, 10000, 10000, typeof(SpriteRenderer), typeof(AirPlane));
        AirPlane airPlane = plane.GetComponent<AirPlane>();
        // Each sky script gets its own object's transform and renderer plus a frame list: four
        // frames for the vehicles, 26 for the lightning.
        airPlane.transform = plane.transform;
        airPlane.airSprite = plane.GetComponent<SpriteRenderer>();
        airPlane.airSprites = Sprites("airplane", 4);
        GameObject rocketObject = World("Rocket", null, 10000, 10000, typeof(SpriteRenderer), typeof(Rocket));
        Rocket rocket = rocketObject.GetComponent<Rocket>();
        rocket.transform = rocketObject.transform;
        rocket.rockSprite = rocketObject.GetComponent<SpriteRenderer>();
        rocket.rockSprites = Sprites("rocket", 4);
        GameObject ufoObject = World("UFO", null, 10000, 10000, typeof(SpriteRenderer), typeof(UFO));
        UFO ufo = ufoObject.GetComponent<UFO>();
        ufo.transform = ufoObject.transform;
        ufo.ufoSprite = ufoObject.GetComponent<SpriteRenderer>();
        ufo.ufoSprites = Sprites("ufo", 4);
        GameObject bolt = World("Lighting", null, 10000, 10000, typeof(SpriteRenderer), typeof(Lighting));
        Lighting lighting = bolt.GetComponent<Lighting>();
        lighting.lightingSprite = bolt.GetComponent<SpriteRenderer>();
        lighting.lightingSprites = Sprites("lighting", 26);

        // Prefabs: outside the scene, copied by Instantiate.
        List<Transform>[] housePrefabs = new List<Transform>[4];
        for (int t = 0; t < 4; t++)
        {
            housePrefabs[t] = new List<Transform>();
            // Sixteen house prefabs, four tiers per theme, named like House2_3, narrowing 0.1 a
            // tier: widths 1.1, 1.0, 0.9 and 0.8.
            for (int tier = 0; tier < 4; tier++) housePrefabs[t].Add(House("House" + (t + 1) + "_" + (tier + 1), 1.1f - 0.1f * tier));
        }
        // The coin is a parentless UI object with an animated image and a 60 by 60 trigger box,
        // registered as a prefab for MoneyManager.
        Transform coin = Ui("Coin", null, 0, 0);
        Image coinImage = coin.gameObject.AddComponent<Image>();
        coinImage.raycastTarget = false;
        MoneyAnimation coinAnimation = coin.gameObject.AddComponent<MoneyAnimation>();
        coinAnimation.moneySprite = coinImage;
        coinAnimation.moneySprites = Sprites("coin", 6);
        BoxCollider2D coinBox = coin.gameObject.AddComponent<BoxCollider2D>();
        coinBox.size = new Vector2(60, 60);
        coinBox.isTrigger = true;
        Engine.Prefab(coin.gameObject);
        // The two glue prefabs differ only in name and in the left flag.
        Transform glueLeft = Glue("FixedL", true), glueRight = Glue("FixedR", false);
        GameObject rainDrop = World("RainDrop", null, 0, 0, typeof(SpriteRenderer), typeof(RainDrop));
        rainDrop.GetComponent<RainDrop>().moveSpeed = 4;
        Engine.Prefab(rainDrop);
        GameObject ribbon = World("Ribbon", null, 0, 0, typeof(SpriteRenderer), typeof(Ribbon));
        Ribbon ribbonScript = ribbon.GetComponent<Ribbon>();
        ribbonScript.ribbonSr = ribbon.GetComponent<SpriteRenderer>();
        ribbonScript.Ribbons = Sprites("ribbon", 3).ToArray();
        ribbonScript.rotSpeed = 180;
        ribbonScript.downSpeed = 2;
        Engine.Prefab(ribbon);
        // Two Leaf prefabs and one Snowflake, handed to EffectsManager as effect2, effect3 and
        // effect4.
        Transform leaf2 = Effect("Leaf", typeof(LeafMove)), leaf3 = Effect("Leaf", typeof(LeafMove)), snow = Effect("Snowflake", typeof(SnowflakeMove));

        // The scripts, each on its own object, with their inspector values.
        GameObject managers = new GameObject("GameManager");
        UI ui = managers.AddComponent<UI>();
        ui.Hint2 = hint2;
        ui.Items = itemsPanel;
        ui.Pause = pause;
        ui.ShareFackBook = share;
        ui.Level = level;
        ui.ComboBar = comboBar;
        ui.BackToMainMenuIma = back;
        ui.Crane = craneUi;
        ui.Coins = coins;
        ui.countingMenu = counting;
        ui.WastedMenu = wastedMenu.gameObject;
        ui.fire = fire;
        ui.MoneyMenu = moneyMenu.gameObject;
        ui.MRespawnBtn = respawn;
        ui.MRespawnImage = respawn.GetComponent<Image>();

        Wasted wasted = Script<Wasted>();
        // Wasted and ThemeManage hold the same two price labels, so a change either script makes
        // to them shows for the other.
        wasted.moneyRespawn = respawnPrice;
        wasted.moneyRespawn50 = respawnPrice50;

        Create create = Script<Create>();
        create.Houses = houses;
        create.HousePos = housePos;
        // Items also receives housePos, as createTransform, so both scripts point at one crane
        // point.
        create.houseScale = houseScale;

        CraneMove craneMove = Script<CraneMove>();
        craneMove.crane = crane;
        craneMove.LeftHook = leftHook;
        craneMove.RightHook = rightHook;

        Score score = Script<Score>();
        score.MoneyTxt = moneyTxt;
        score.LevelTxt = levelTxt;
        // PhaseTitle also receives levelTxt and sets its starting font below.
        score.curentPoint = curentPoint;
        score.BestScore = bestScore;
        score.comboIma = comboIma;
        score.WastedMenuBestScore = wastedBest;
        score.countingMenuBestScore = countingBest;
        score.preBestPos = preBest;
        score.comboEffect = comboEffect.gameObject;

        Items items = Script<Items>();
        items.aimBtn = itemButtons[0];
        items.lineBtn = itemButtons[1];
        items.fixedBtn = itemButtons[2];
        items.slowBtn = itemButtons[3];
        items.aimBlock = blocks[0];
        items.LineBlock = blocks[1];
        items.FixedBlock = blocks[2];
        items.SlowBlock = blocks[3];
        items.aimTransform = aim;
        items.createTransform = housePos;
        items.FixedL = glueLeft;
        items.FixedR = glueRight;
        items.Fixeds = fixeds;
        items.SlowTransform = slow;

        ThemeManage theme = Script<ThemeManage>();
        theme.LeftArrowBtn = leftArrow;
        theme.RightArrowBtn = rightArrow;
        theme.Theme1 = themes[0];
        theme.Theme2 = themes[1];
        theme.Theme3 = themes[2];
        theme.Theme4 = themes[3];
        theme.houseSp = Sprites("house", 4);
        theme.HouseImage = houseImage;
        theme.House1 = housePrefabs[0];
        theme.House2 = housePrefabs[1];
        theme.House3 = housePrefabs[2];
        theme.House4 = housePrefabs[3];
        theme.Themeimas = dots;
        theme.imaOff = Sp("dotOff");
        theme.imaOn = Sp("dotOn");
        // The first dot starts on and the rest off, matching theme 1 as the only opaque theme.
        dots[0].sprite = theme.imaOn;
        for (int i = 1; i < 4; i++) dots[i].sprite = theme.imaOff;
        theme.startImage = start.transform;
        theme.lockImage = unlock.transform;
        theme.helpImage = help.transform;
        theme.helpTheme = helpTheme;
        theme.info2 = info2;
        theme.info3 = info3;
        theme.info4 = info4;
        theme.money = money;
        theme.money1 = money1;
        theme.money2 = prices[1];
        theme.money3 = prices[2];
        theme.money4 = prices[3];
        theme.moneyRespawn = respawnPrice;
        theme.moneyRespawn50 = respawnPrice50;

        AudioManager audio = Script<AudioManager>();
        // Each channel gets its own named object holding one AudioSource.
        AudioSource Source(string name) => new GameObject(name, typeof(AudioSource)) { }.GetComponent<AudioSource>();
        audio.bgmSource = Source("bgmSource");
        audio.btnSource = Source("btnSource");
        audio.moneySource = Source("moneySource");
        audio.energySource = Source("energySource");
        audio.itemsSource = Source("itemsSource");
        audio.weatherSource = Source("weatherSource");
        audio.recordSource = Source("recordSource");
        // Adds one blank clip per Music value, named after it, in the order Enum.GetValues
        // returns; the background source then takes the clip at index (int)Music.Bgm.
        foreach (AudioManager.Music m in Enum.GetValues(typeof(AudioManager.Music))) audio.audioList.Add(new AudioClip { name = m.ToString() });
        audio.bgmSource.clip = audio.audioList[(int)AudioManager.Music.Bgm];
        audio.bgmSource.playOnAwake = true;

        BoomAnima boom = Script<BoomAnima>();
        boom.counting = countdown;
        boom.ima = fuse;
        boom.bomb = bomb;
        boom.lightHalo = halo.gameObject;

        ComboAnimation comboAnimation = Script<ComboAnimation>();
        comboAnimation.ComboNumTransform = comboNum;
        comboAnimation.ComboTransform = comboPop;
        comboAnimation.ComboImage = comboPopImage;
        comboAnimation.comboSprites = Sprites("combo", 5);

        MoneyManager moneyManager = Script<MoneyManager>();
        moneyManager.moneyPrefab = coin;
        moneyManager.targetPos = moneyTarget;
        moneyManager.moneyPools = moneyPools;

        PhaseTitle phase = Script<PhaseTitle>();
        phase.Title = phaseTitle;
        phase.TitleImage = phaseImage;
        phase.LevelText = levelTxt;
        phase.font = new Font { name = "font" };
        phase.phaseFont = new Font { name = "phaseFont" };
        // The level text starts with the plain font rather than phaseFont.
        levelTxt.font = phase.font;

        RecordTitle record = Script<RecordTitle>();
        record.Title = recordTitle;
        record.TitleImage = recordImage;
        record.TitleSprites = Sprites("record", 10);

        CreateRibbon createRibbon = Script<CreateRibbon>();
        createRibbon.createScreenPos = ribbonFrom;
        createRibbon.ribbonPf = ribbon.transform;
        createRibbon.ribbonMax = 20;

        CreateRainDrop rain = Script<CreateRainDrop>();
        rain.rainDrop = rainDrop;
        rain.cd = 0.1f;

        EffectsManager effects = Script<EffectsManager>();
        effects.effect2 = leaf2;
        effects.effect3 = leaf3;
        effects.effect4 = snow;

        Script<Flash>().flash = flash;
        Script<LightHalo>().halo = halo;
        RestartManager restart = Script<RestartManager>();
        Script<DragToChangeTheme>();

        SettingMenu settings = Script<SettingMenu>();
        settings.SoundBtn = sound;
        settings.MusicBtn = music;
        settings.NoAdsBtn = noAds;
        settings.FaceBookShareBtn = facebook;
        settings.TwitterShareBtn = twitter;
        settings.InstagramShareBtn = instagram;
        settings.FacebookShareIma = facebook.GetComponent<Image>();
        settings.TwitterIma = twitter.GetComponent<Image>();
        settings.InstagramIma = instagram.GetComponent<Image>();
        settings.SoundImaOn = soundOn;
        settings.SoundImaOff = soundOff;
        settings.MusicImaOn = musicOn;
        settings.MusicImaOff = musicOff;

        GooglePlayAndroid play = Script<GooglePlayAndroid>();
        play.UploadScoreBtn = upload;
        play.LeaderBoardBtn = board;
        play.GiftBtn = gift;
        play.UploadScoreIma = upload.GetComponent<Image>();
        play.LeaderBoardIma = board.GetComponent<Image>();
        play.GiftIma = gift.GetComponent<Image>();

        Script<FBAds>();
        Script<FaceBookAndroid>();
        Script<UnityAdsMain>();

        // Buttons wired in the inspector: to public methods, and the menus' own closing.
        start.onClick.AddListener(create.CanCreateHouse);
        unlock.onClick.AddListener(theme.UnLockSkin);
        help.onClick.AddListener(theme.HelpSkin);
        moneyPlus.onClick.AddListener(ui.MoneyPlusClicked);
        restartResults.onClick.AddListener(restart.restrart);
        restartWasted.onClick.AddListener(restart.restrart);
        restartWasted.onClick.AddListener(() => wastedMenu.gameObject.SetActive(false));
        closeMoney.onClick.AddListener(() => moneyMenu.gameObject.SetActive(false));
    }

    /// <summary>A script on its own object, named after it.</summary>
    static T Script<T>() where T : Component => new GameObject(typeof(T).Name + " script").AddComponent<T>();

    static GameObject World(string name, Transform parent, float x, float y, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        // The parent is set before the local position, so x and y are relative to the parent, or
        // to the world when the parent is null.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static RectTransform Ui(string name, Transform parent, float x, float y, float width = 0, float height = 0)
    {
        // The RectTransform is the only component; width and height default to 0.
        RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.SetParent(parent, false);
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    static Image Img(string name, Transform parent, float x, float y)
    {
        Image image = Ui(name, parent, x, y).gameObject.AddComponent<Image>();
        // Decorative images and texts turn raycastTarget off so they never catch Program.CanDrop's
        // raycast; buttons keep theirs through AddComponent.
        image.raycastTarget = false;
        return image;
    }

    static Text Txt(string name, Transform parent, float x, float y, string text)
    {
        Text t = Ui(name, parent, x, y).gameObject.AddComponent<Text>();
        t.text = text;
        t.raycastTarget = false;
        return t;
    }

    static Button Btn(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject g = Ui(name, parent, x, y, width, height).gameObject;
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        // Buttons sharing a name append to one list in creation order, which is the order
        // Program.Find's fallback relies on.
        if (!Buttons.ContainsKey(name)) Buttons[name] = new List<Button>();
        Buttons[name].Add(b);
        return b;
    }

    static Sprite Sp(string name) => new Sprite { name = name };

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> list = new List<Sprite>();
        // Sprites("coin", 6) gives coin0 to coin5.
        for (int i = 0; i < count; i++) list.Add(Sp(name + i));
        return list;
    }

    /// <summary>A house: tagged Unit, a body and a box, and winged children Left and Right.</summary>
    static Transform House(string name, float width)
    {
        // The box width comes from the tier and the height is 1. Left and Right sit at half the
        // width on either side: -0.5 and 0.5 for a width of 1.
        GameObject g = World(name, null, 0, 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(Unit));
        g.tag = "Unit";
        g.GetComponent<BoxCollider2D>().size = new Vector2(width, 1);
        Unit unit = g.GetComponent<Unit>();
        unit.anim = g.GetComponent<Animator>();
        unit.rb2d = g.GetComponent<Rigidbody2D>();
        World("Left", g.transform, -width / 2, 0, typeof(Animator));
        World("Right", g.transform, width / 2, 0, typeof(Animator));
        Engine.Prefab(g);
        return g.transform;
    }

    static Transform Glue(string name, bool left)
    {
        GameObject g = World(name, null, 0, 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Fixed));
        g.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        // The glue's 0.5 by 1 box is a trigger, and lr records which side it belongs to.
        g.GetComponent<BoxCollider2D>().isTrigger = true;
        Fixed glue = g.GetComponent<Fixed>();
        glue.rb2D = g.GetComponent<Rigidbody2D>();
        glue.lr = left;
        Engine.Prefab(g);
        return g.transform;
    }

    static Transform Effect(string name, Type mover)
    {
        GameObject g = World(name, null, 0, 0, typeof(SpriteRenderer), mover);
        // Registered as a prefab with its mover script, for EffectsManager to use.
        Engine.Prefab(g);
        return g.transform;
    }
}
