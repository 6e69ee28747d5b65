// The host's stand-in for the game's three scene files: each builder lays out the objects, sets
// every inspector reference the scripts use and puts each public method a player reaches on a
// button. Art is blank placeholders: sprites, clips and textures with names only.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builders for the three scenes. Engine.Load runs one while its building flag is set, and only
/// afterwards walks the new root objects to send Awake and OnEnable, so every reference a builder
/// sets is in place by then.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.Load, because Load looks the builder up by name and an
    /// unregistered name throws KeyNotFoundException. Registering a name again replaces its
    /// builder.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("1_Splash", Splash);
        Engine.AddScene("2_Menu", Menu);
        Engine.AddScene("3_GamePlay", GamePlay);
    }

    /// <summary>
    /// SetParent with false does not keep the world position, so positions set afterwards are local
    /// to the parent. With active false, the object and all its children are skipped by Frame's
    /// messages and by Program.Click, because both check activeInHierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }
    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    /// <summary>
    /// Listeners are added in argument order, and onClick invokes them in that order. So Menu's B
    /// plays the click sound before the action, and GamePlay's Next calls setNextLevel before
    /// reloading the stage.
    /// </summary>
    static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        foreach (var call in calls) b.onClick.AddListener(call);
        return b;
    }
    static T Asset<T>(string name) where T : Object, new() => new T { name = name };
    static AudioSource Sound(GameObject g) => g.AddComponent<AudioSource>();

    static void Splash()
    {
        Obj("PrefsInitializer").AddComponent<PrefsInitializer>();
        var ads = Obj("AdsManager").AddComponent<AdsManager>();
        ads.admobBannerID = "admob-banner";
        ads.admobInterstitialID = "admob-interstitial";
        ads.admobRewardedID = "admob-rewarded";
        ads.admobNativeID = "admob-native";
        ads.nativeAdWidth = 320;
        ads.nativeAdHeight = 250;
        ads.unityGameID = "unity-game";
        ads.heyzapPublisherID = "heyzap-publisher";
        ads.appLovinSdkKey = "applovin-sdk-key";
        var music = Obj("MenuMusic").AddComponent<MenuMusic>();
        music.mSource = Sound(music.gameObject);
        music.mSource.volume = 0;
        Obj("Fader").AddComponent<fadeOUT>().fadeOutTexture = Asset<Texture2D>("Black");
        var loader = Obj("Loader").AddComponent<LoadScene>();
        // 2_Menu is a name given to AddScene in Register, so a load by this name finds its
        // builder.
        loader.sceneToLoad = "2_Menu";
        loader.loadingDelay = 2f;
    }

    /// <summary>
    /// Every panel but MainMenuPanel starts inactive, so only the main menu's buttons can be
    /// clicked at first; Program.Click ignores objects that are not active in the hierarchy.
    /// </summary>
    static void Menu()
    {
        var m = Obj("MenuManager").AddComponent<MenuManager>();
        m.mAudioSource = Sound(m.gameObject);
        m.buttonClickAudio = Asset<AudioClip>("Click");
        // Every menu button plays the click sound first.
        Button B(string name, GameObject parent, UnityAction call) => Btn(name, parent, m.playButtonClickAudio, call);

        var canvas = Obj("MenuCanvas");
        var coins = Label("Coins", canvas);
        // CoinsDisplay is given the Text on its own object; GamePlay repeats this for Coins and
        // for Stage.
        coins.gameObject.AddComponent<CoinsDisplay>().myText = coins;

        m.mainMenuPanel = Obj("MainMenuPanel", canvas);
        var main = m.mainMenuPanel;
        B("Play", main, m.Next_showLevelsPanel);
        // MenuManager gets the Sound button's Image and both sound sprites; Program.Show prints
        // whichever sprite that Image holds.
        m.soundButton = B("Sound", main, m.onSoundButtonClick).gameObject.AddComponent<Image>();
        m.soundOnSprite = Asset<Sprite>("SoundOn");
        m.soundOffSprite = Asset<Sprite>("SoundOff");
        B("MoreGames", main, m.showMoreGamesPanel);
        B("Exit", main, m.showExitPanel);
        B("FreeCoins", main, m.showRewardedVideo);
        B("ShowAd", main, m.showInterstitialAd);
        B("Icon2", main, m.Icon2);
        B("Share", main, m.onShareButtonClick);
        B("Like", main, m.onLikeButtonClick);
        // Product IDs go through lambdas because Purchase takes a string and a button listener
        // takes no argument.
        B("RemoveAds", main, () => m.Purchase("remove_ads"));
        B("UnlockAll", main, m.levels);

        m.levelAndStorePanel = Obj("LevelAndStorePanel", canvas, false);

        m.Lavel_Slection = Obj("Lavel_Slection", canvas, false);
        var levels = m.Lavel_Slection;
        B("LevelsBack", levels, m.showMenuPanel);
        B("UnlockNext", levels, m.Unlock_Next);
        // The lambda reads m.inappPanel when clicked, not now, so it works although inappPanel is
        // assigned further down.
        B("Shop", levels, () => m.inappPanel.SetActive(true));
        m.stagesTab = B("StagesTab", levels, m.onStageTabClick).gameObject.AddComponent<Image>();
        m.storeTab = B("StoreTab", levels, m.onStoreTabClick).gameObject.AddComponent<Image>();
        m.stageSelectedSprite = Asset<Sprite>("StagesOn");
        m.stageUnSelectedSprite = Asset<Sprite>("StagesOff");
        m.storeSelectedSprite = Asset<Sprite>("StoreOn");
        m.storeUnSelectedSprite = Asset<Sprite>("StoreOff");
        m.stagesPanel = Obj("StagesPanel", levels);
        var scroll = Obj("StageScroll", m.stagesPanel).AddComponent<ScrollManager>();
        // Content needs a RectTransform, because the as cast would give null for a plain
        // Transform; Program.Drag moves content.localPosition.
        scroll.content = new GameObject("Content", typeof(RectTransform)).transform as RectTransform;
        scroll.content.SetParent(scroll.transform, false);
        m.levelButtons = new Button[30];
        for (int i = 0; i < 30; i++)
        {
            // A fresh copy each iteration, because the for loop's i is one variable shared by
            // every lambda and would read 30 once the loop ends; Stage1 thus calls chooseLevel(1).
            int stage = i + 1;
            m.levelButtons[i] = B("Stage" + stage, scroll.content.gameObject, () => m.chooseLevel(stage));
            // Integer division lays the 30 stages out as two pages 1280 apart, each with three
            // rows of five buttons spaced 80 apart. For example, i = 7 gives (160, -80), and i =
            // 17 gives (1280 + 160, 0) = (1440, 0).
            m.levelButtons[i].transform.localPosition = new Vector3(1280 * (i / 15) + 80 * (i % 5), -80 * (i % 15 / 5), 0);
        }
        m.storePanel = Obj("StorePanel", levels, false);
        B("BuyCoins", m.storePanel, () => m.Purchase("coins_5000"));

        m.Store_Panel = Obj("Store_Panel", canvas, false);
        B("Select", m.Store_Panel, m.showDescriptionPanel);
        B("StoreBack", m.Store_Panel, m.Back_showLevelsPanel);
        B("BuyGun", m.Store_Panel, () => m.Purchase("gun_2"));

        m.descriptionPanel = Obj("DescriptionPanel", canvas, false);
        m.levelNoText = Label("StageNo", m.descriptionPanel);
        m.levelObjectiveText = Label("Objective", m.descriptionPanel);
        B("Start", m.descriptionPanel, () => m.loadScene("3_GamePlay"));
        B("Cross", m.descriptionPanel, m.Cross);

        m.inappPanel = Obj("InappPanel", canvas, false);
        // StoreManager and MenuManager share one InappPanel: Shop opens it directly, and
        // InappClose hides it through StoreManager.disableInappPanel.
        var store = Obj("StoreManager").AddComponent<StoreManager>();
        store.inappPanel = m.inappPanel;
        m.mStoreManager = store;
        B("InappClose", m.inappPanel, store.disableInappPanel);
        B("BuyCoinPack", m.inappPanel, () => m.Purchase("coins_10000"));

        m.exitPanel = Obj("ExitPanel", canvas, false);
        B("Yes", m.exitPanel, m.quitApplication);
        B("No", m.exitPanel, m.showMenuPanel);

        m.moreGamesPanel = Obj("MoreGamesPanel", canvas, false);
        B("MoreLink", m.moreGamesPanel, m.openMoreLink);
        B("Ad1", m.moreGamesPanel, m.ad1Link);
        B("MoreBack", m.moreGamesPanel, m.showMenuPanel);

        m.Fail_To_Vedio = Obj("FailToVideo", canvas, false);
        Label("FailText", m.Fail_To_Vedio, "Video not available");

        m.GunCamera = Obj("GunCamera", null, false);
        var sound = Obj("MenuSound").AddComponent<GameSoundController>();
        Sound(sound.gameObject);
        // EveryTime is set on the menu's and the game's sound controllers alike, and each has an
        // AudioSource on its own object.
        sound.CheckForMusicAt = GameSoundController.processingTime.EveryTime;
    }

    /// <summary>
    /// Builds the stage scene around GamePlayManager. Of the canvas groups, only the HUD and Coins
    /// start active; the pause, fail, complete, in-app, video-failure and click-blocking objects
    /// wait inactive.
    /// </summary>
    static void GamePlay()
    {
        var gm = Obj("GameManager").AddComponent<GamePlayManager>();
        gm.allEnvironments = new[] { Obj("Environment1"), Obj("Environment2"), Obj("Environment3") };

        // Prefabs: the hit particle (with its hit sound), the floating score label, the star effect.
        var particle = Engine.Prefab(new GameObject("HitParticle"));
        // The hit sound sits on the particle prefab. Engine's Clone points each copy's
        // m_Audiosource at the copy's own AudioSource, so copies do not share one source.
        var hitSound = particle.AddComponent<SoundOnBulletHit>();
        hitSound.m_Audiosource = Sound(particle);
        hitSound.allSounds = new[] { Asset<AudioClip>("Hit1"), Asset<AudioClip>("Hit2") };
        var floating = Engine.Prefab(new GameObject("FloatingText"));
        var floatingText = floating.AddComponent<FloatingText>();
        floatingText.m_Text = floating.AddComponent<Text>();
        floatingText.allColors = new[] { new Color(1, 0.8f, 0), new Color(0, 1, 0), new Color(1, 0, 0) };
        var star = Engine.Prefab(new GameObject("StarEffect"));

        gm.targetsRoot = Obj("TargetsRoot");
        gm.allTargets = new GameObject[30];
        // Ring r is named Ring(r + 5) and tagged rings[r], so Ring5 is tagged five and Ring10 ten;
        // Program.Hit passes the hit object's tag on to showText.
        string[] rings = { "five", "six", "seven", "eight", "nine", "ten" };
        for (int i = 0; i < 30; i++)
        {
            var target = gm.allTargets[i] = Obj("Target" + (i + 1), gm.targetsRoot);
            // Each target is tagged H_Target and stands 50 units along local z from TargetsRoot.
            target.tag = "H_Target";
            target.transform.localPosition = new Vector3(0, 0, 50);
            for (int r = 0; r < rings.Length; r++)
            {
                var ring = Obj("Ring" + (r + 5), target);
                ring.tag = rings[r];
                ring.AddComponent<BulletHitParticle>().mHitParticle = particle;
            }
            var spinner = Obj("Spinner", target);
            var spin = spinner.AddComponent<Translate>();
            spin.RotationSpeedZ = 45;
            spin.zRotIncValue = 30;
            var toFro = spinner.AddComponent<ToAndFro>();
            toFro.minValue = -3;
            toFro.maxValue = 3;
            var bottle = Obj("Bottle", spinner);
            // The bottle carries the tag ten, the same as Ring10, so a bottle hit reaches showText
            // as ten.
            bottle.tag = "ten";
            bottle.transform.localPosition = new Vector3(0, 2, 0);
            var explode = bottle.AddComponent<BottleExplode>();
            explode.increaseFidgetSpeed = true;
            // The explosion is tied to the Translate on its own target's spinner, with an
            // AudioSource and the smash clips on the bottle.
            explode.mRotationScript = spin;
            explode.m_Audiosource = Sound(bottle);
            explode.allSounds = new[] { Asset<AudioClip>("Smash1"), Asset<AudioClip>("Smash2") };
            explode.mObjectBodies = new GameObject[3];
            for (int p = 0; p < 3; p++)
            {
                explode.mObjectBodies[p] = Obj("Piece" + (p + 1), bottle);
                explode.mObjectBodies[p].AddComponent<Rigidbody>().isKinematic = true;
            }
            // BulletHitParticle2 sits on the bottle next to BottleExplode, which it holds along
            // with the shared particle prefab.
            var bottleHit = bottle.AddComponent<BulletHitParticle2>();
            bottleHit.mExplodeScript = explode;
            bottleHit.mHitParticle = particle;
        }

        var gun = Obj("Gun").AddComponent<Gun>();
        gun.ZoomFOVLists = new float[] { 20, 40 };
        gm.mGunScript = new[] { gun };
        Obj("ActionCamera").AddComponent<IM_ActionCamera>();
        var player = Obj("Player");
        var controls = player.AddComponent<ControlSelector>();
        // Both control components live on Player, and ControlSelector gets one reference to each.
        controls.m_PcControl = player.AddComponent<FPSInputController>();
        controls.m_MobileControl = player.AddComponent<FPSInputControllerMobile>();
        var follow = Obj("FollowCamera", Obj("CameraRig")).AddComponent<SmoothFollowCS>();
        // Child 6 of Target1 is its Spinner, after the six rings, and child 0 of that is its
        // Bottle, so the camera follows the first target's bottle. Adding a ring or reordering
        // children changes what this finds.
        follow.target = gm.allTargets[0].transform.GetChild(6).GetChild(0);
        follow.gameObject.AddComponent<FollowObj1>().mFollowScript = follow;
        var decal = Obj("Decal");
        decal.AddComponent<Renderer>().sharedMaterial = Asset<Material>("Decal");
        decal.AddComponent<FixShaderQueue>();
        var shadow = Obj("Shadow");
        shadow.AddComponent<Projector>().material = Asset<Material>("Shadow");
        shadow.AddComponent<FixShaderQueue>();
        Obj("Fader").AddComponent<fadeOUT>().fadeOutTexture = Asset<Texture2D>("Black");
        var effect = Obj("Effect");
        effect.AddComponent<EffectSettings>();
        // Spark is a child of Effect, which holds EffectSettings; EffectSettings counts every
        // OnCollisionHandler call it gets.
        Obj("Spark", effect).AddComponent<OnStartSendCollision>();
        var music = Obj("GameSound").AddComponent<GameSoundController>();
        Sound(music.gameObject);
        music.CheckForMusicAt = GameSoundController.processingTime.EveryTime;

        var canvas = gm.mainCanvas = Obj("MainCanvas");
        var hud = gm.gamePlayObjects = Obj("GamePlayObjects", canvas);
        gm.targetPointsText = Label("Points", hud);
        gm.totalBulletsText = Label("Bullets", hud);
        var stage = Label("Stage", hud);
        stage.gameObject.AddComponent<StageDispaly>().myText = stage;
        var coins = Label("Coins", canvas);
        coins.gameObject.AddComponent<CoinsDisplay>().myText = coins;
        Btn("Fire", hud, gm.reduceBullets);
        Btn("Pause", hud, gm.onPause);
        gm.VideoButton = Btn("VideoButton", hud, gm.Watch_vedio_for_Position).gameObject;
        gm.VideoButtonRotation = Btn("VideoButtonRotation", hud, gm.Watch_vedio_for_Stop_Rotation).gameObject;
        // Program.Hit looks this component up and calls showText with the hit object's tag, the
        // manager's total_Bullets and the bottle count.
        var scoring = Obj("ScoreTexts", hud).AddComponent<FloatingTextController>();
        scoring.floatingTextPrefab = floating;
        scoring.m_GameManager = gm;
        scoring.starEffectPrefab = star;
        scoring.starEffectRef = Obj("StarPoint", hud);

        gm.pauseObjects = Obj("PauseObjects", canvas, false);
        Btn("Resume", gm.pauseObjects, gm.onResume);
        Btn("PauseMenu", gm.pauseObjects, () => gm.loadScene("2_Menu"));
        Btn("PauseRetry", gm.pauseObjects, () => gm.loadScene("3_GamePlay"));
        Btn("PauseAd", gm.pauseObjects, gm.showInterstitialAd);

        var failed = gm.levelFailedObjects = Obj("LevelFailedObjects", canvas, false);
        gm.pointsStatusText = Label("PointsStatus", failed);
        gm.bulletAmountText = Label("BulletAmount", failed);
        gm.bulletOfferText = Label("BulletOffer", failed);
        gm.totalBulletsPriceText = Label("BulletsPrice", failed);
        Btn("GetBullets", failed, gm.getBullets);
        Btn("FailRetry", failed, () => gm.loadScene("3_GamePlay"));
        Btn("FailMenu", failed, () => gm.loadScene("2_Menu"));

        var complete = gm.levelCompleteObjects = Obj("LevelCompleteObjects", canvas, false);
        // RewardCoins and ConditionalControl sit on LevelCompleteObjects itself, so Engine sends
        // them Awake and OnEnable when that panel becomes active, not at scene load.
        var reward = complete.AddComponent<RewardCoins>();
        reward.mText = Label("Reward", complete);
        reward.mGameManager = gm;
        var stars = complete.AddComponent<ConditionalControl>();
        stars.otherObject = Obj("Stars", complete, false);
        stars.activateOtherOnEnable = true;
        stars.delayForOnEnable = 0.5f;
        Btn("Next", complete, gm.setNextLevel, () => gm.loadScene("3_GamePlay"));
        Btn("CompleteRetry", complete, () => gm.loadScene("3_GamePlay"));
        Btn("CompleteMenu", complete, () => gm.loadScene("2_Menu"));
        Btn("Icon22", complete, gm.Icon22);

        gm.inappDialog = Obj("InappDialog", canvas, false);
        gm.inappDialog.AddComponent<CashReceive>().inappDiscriptionText = Label("InappText", gm.inappDialog);
        Btn("WatchVideo", gm.inappDialog, gm.showRewardedVideo);
        Btn("BuyBullets", gm.inappDialog, () => gm.Purchase("coins_5000"));
        // Unlike the menu's in-app panel, this dialog is closed by a lambda, with no StoreManager
        // involved.
        Btn("InappClose", gm.inappDialog, () => gm.inappDialog.SetActive(false));

        gm.Fail_Vedio = Obj("FailVideo", canvas, false);
        Label("FailText", gm.Fail_Vedio, "Video not available");
        gm.clickDisableImage = Obj("ClickBlocker", canvas, false);
    }
}
