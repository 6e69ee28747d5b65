/*
 * Plays stages through Play's Stage helper. It boots a fresh install with LEVEL_NO set to the
 * stage and an optional weapon, clicks through the level list, description and Start, and keeps
 * the GamePlayManager in gm. ShootAll fires until total_Bullets reaches 0, hitting the given ring
 * after each shot, then waits five seconds for the pass or fail panel. Some tests skip the menu
 * instead: they set MenuManager.currentLevel and load 3_GamePlay directly, so the stage is built
 * from its row alone. The static Advertisement fields steer video results within a test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Uses Play's gm field, which Stage sets and ShootAll reads.
/// </summary>
public class StageTests : Play
{
    [Fact]
    public void StageSetUpFollowsItsRowAndTheWeapon()
    {
        // Stage 4 with weapon 3 has a 50-point target, 7 bullets, 0.02 zoom noise, a bullet price
        // of 560 and a zoom of 15, with only Target4 active. The gun holds 1 loaded and 6 in the
        // clip, which add up to the 7 bullets.
        Stage(4, weapon: 3);
        Assert.Equal((50, 7, 0.02f, 560, 15f), (gm.target_Points, gm.total_Bullets, gm.noise_Zooming, gm.oneBulletPrice, gm.zoom_FOV));
        Assert.Equal(new[] { "Target4" }, gm.allTargets.Where(t => t.activeSelf).Select(t => t.name));
        var gun = gm.mGunScript[0];
        Assert.Equal((1, 6, 15f, 0.02f), (gun.AmmoIn, gun.Clip, gun.ZoomFOVLists[0], gun.noise_Zoomed));
        Assert.Contains("defaultBanner", admob.Admob.Instance().banners);
        Assert.Equal("Stage 4", Text("Stage"));
    }

    /// <summary>
    /// Level 0 is expected to get the default row of 10 points, 2 bullets and price 0, while rows
    /// 13 and 30 show targets, bullets and prices rising with the stage.
    /// </summary>
    [Theory]
    [InlineData(0, 10, 2, 0)]
    [InlineData(13, 30, 2, 740)]
    [InlineData(30, 160, 16, 1080)]
    public void CreateLevelRowsAndItsDefaultRow(int level, int points, int bullets, int price)
    {
        Boot();
        MenuManager.currentLevel = level;
        Engine.Load("3_GamePlay");
        var stage = One<GamePlayManager>();
        Assert.Equal((points, bullets, price), (stage.target_Points, stage.total_Bullets, stage.oneBulletPrice));
    }

    [Fact]
    public void ZoomFollowsTheWeaponAndUnknownWeaponsGetTwenty()
    {
        Boot();
        // Weapons 1 to 6 map to zooms falling from 20 to 7, with weapon 3 giving 15 as in the
        // set-up test. Weapon 7 falls back to 20, the same as weapon 1.
        foreach (var (weapon, zoom) in new[] { (1, 20f), (2, 17f), (4, 12f), (5, 9f), (6, 7f), (7, 20f) })
        {
            PlayerPrefs.SetInt("SELECTED_WEAPON", weapon);
            Engine.Load("3_GamePlay");
            Assert.Equal(zoom, One<GamePlayManager>().zoom_FOV);
        }
    }

    [Fact]
    public void EveryStageShowsExactlyOneOfTheThreeEnvironments()
    {
        Boot();
        // Repeated loads check that every build leaves exactly one environment active, never two
        // or none.
        for (int i = 0; i < 40; i++)
        {
            Engine.Load("3_GamePlay");
            Assert.Single(One<GamePlayManager>().allEnvironments, e => e.activeSelf);
        }
    }

    [Fact]
    public void HudShowsPointsAndBulletsAndFollowsTheGuiCamera()
    {
        // After one shot into ring 8, the HUD shows 8 of the stage's 20 target points and 4
        // bullets left.
        Stage(1);
        Click("Fire");
        Hit("Ring8");
        Assert.Equal("8/20", Text("Points"));
        Assert.Equal("4", Text("Bullets"));
        // With the GUI flag off, the canvas hides and Escape does not pause. Turning the flag back
        // on restores the canvas on the next frame.
        IM_ActionCamera.isGUI = false;
        Engine.Frame();
        Assert.False(gm.mainCanvas.activeSelf);
        Escape();
        Assert.Equal(GamePlayManager.gameState.playing, gm.currentLevelState);
        IM_ActionCamera.isGUI = true;
        Engine.Frame();
        Assert.True(gm.mainCanvas.activeSelf);
    }

    [Fact]
    public void PauseAndResumeByButtonsAndEscape()
    {
        // Escape toggles pause: from the pause screen it resumes, and from play it pauses again.
        // Resume brings back the gameplay objects.
        Stage(1);
        Click("Pause");
        Assert.True(On("PauseObjects"));
        Assert.False(On("GamePlayObjects"));
        Escape();
        Assert.Equal(GamePlayManager.gameState.playing, gm.currentLevelState);
        Escape();
        Assert.Equal(GamePlayManager.gameState.paused, gm.currentLevelState);
        Click("Resume");
        Assert.True(On("GamePlayObjects"));
    }

    [Fact]
    public void ShotsScoreByRingAndTheLastBulletDecidesTheStage()
    {
        Stage(1);
        // Each hit spawns a floating label with the ring's points, and Target1 itself scores 0.
        // The rings give 5+6+7+8+9 = 35, and the three bottles bring the total to 65, so together
        // they add 30.
        foreach (var (ring, label) in new[] { ("Target1", "+0 Points"), ("Ring5", "+5 Points"), ("Ring6", "+6 Points"), ("Ring7", "+7 Points"), ("Ring8", "+8 Points"), ("Ring9", "+9 Points") })
        {
            Hit(ring);
            Assert.Contains(Engine.Scene(), g => g.name == "FloatingText(Clone)" && g.GetComponent<Text>().text == label);
        }
        Hit("Bottle", 3);
        Assert.Equal(65, gm.currentPoints);
        Wait(0.5f);
        Assert.Equal(7, Engine.Scene().Count(g => g.name == "StarEffect(Clone)"));
        // ShootAll(null) spends the remaining bullets without a hit, and the extra Fire leaves the
        // count at 0. Since 65 is past the target of 20, the stage completes, LEVEL_NO becomes 2,
        // and a Unity Ads video and the native banner are shown.
        ShootAll(null);
        Click("Fire");
        Assert.Equal(0, gm.total_Bullets);
        Assert.True(On("LevelCompleteObjects"));
        Assert.Equal(2, Pref("LEVEL_NO"));
        Assert.Contains("[Unity Ads] video shown", Said());
        Assert.Contains("defaultNativeBanner", admob.Admob.Instance().banners);

        // A second run that scores nothing fails at 0 of 20 and offers 2 extra bullets for 1000.
        Stage(1);
        ShootAll(null);
        Assert.True(On("LevelFailedObjects"));
        Assert.Contains("defaultNativeBanner", admob.Admob.Instance().banners);
        Assert.Equal(("Points 0/20", "x 2", "1000"), (Text("PointsStatus"), Text("BulletAmount"), Text("BulletsPrice")));
        Assert.Equal("Would you like to get\nextra 2 bullets and continue?", Text("BulletOffer"));
    }

    [Fact]
    public void CheckLevelStatusAsksAtLeastOneBulletAndProgressStopsAtThirty()
    {
        // In stage 2 the bullet count is forced down to 1 before the stage fails. The offer then
        // asks for 1 bullet priced at 520 and uses the singular wording.
        Stage(2);
        Click("Fire");
        Hit("Ring5", 1);
        Hit("Ring9", 1);
        gm.total_Bullets = 1;
        ShootAll(null);
        Assert.Equal(("x 1", "520"), (Text("BulletAmount"), Text("BulletsPrice")));
        Assert.Equal("Would you like to get\nextra 1 bullet and continue?", Text("BulletOffer"));

        // Completing stage 30 leaves LEVEL_NO at 30, and Next keeps currentLevel at 30.
        Stage(30);
        ShootAll("Ring10");
        Assert.True(On("LevelCompleteObjects"));
        Assert.Equal(30, Pref("LEVEL_NO"));
        Click("Next");
        Assert.Equal(30, MenuManager.currentLevel);
    }

    [Fact]
    public void EscapeIsIgnoredOnTheFailedAndCompletePanels()
    {
        // Escape leaves either result panel open.
        Stage(1);
        ShootAll(null);
        Escape();
        Assert.True(On("LevelFailedObjects"));
        Stage(1);
        ShootAll("Ring10");
        Escape();
        Assert.True(On("LevelCompleteObjects"));
    }

    /// <summary>
    /// The multiplier rises by one for each band of ten stages: stage 1 pays x2 in the next test,
    /// 11 pays x3 and 21 pays x4. Stage 31 shows no reward text and pays nothing.
    /// </summary>
    [Theory]
    [InlineData(11, "Reward : 45 x 3 = 135", 135)]
    [InlineData(21, "Reward : 45 x 4 = 180", 180)]
    [InlineData(31, "", 0)]
    public void RewardCoinsMultiplyByTheStagesTen(int level, string text, int coins)
    {
        Boot();
        MenuManager.currentLevel = level;
        Engine.Load("3_GamePlay");
        Engine.Frame();
        var stage = One<GamePlayManager>();
        // Setting the points and switching on the complete panel directly, then letting one frame
        // pass, is enough for the panel to write its reward and pay the coins.
        stage.currentPoints = 45;
        stage.levelCompleteObjects.SetActive(true);
        Engine.Frame();
        Assert.Equal((text, coins), (Text("Reward"), Pref("TOTAL_COINS")));
    }

    [Fact]
    public void CompletePanelPaysTheRewardAndCoinsShowIt()
    {
        Stage(1);
        // Five shots into ring 6 give 30 points, which at x2 pays 60 coins, and the Coins label
        // shows 60.
        ShootAll("Ring6");
        Assert.Equal("Reward : 30 x 2 = 60", Text("Reward"));
        Assert.Equal(60, Pref("TOTAL_COINS"));
        Assert.Equal("60", Text("Coins"));
        Click("Icon22");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=YOUR_APP_ID", Said());
    }

    [Fact]
    public void GetBulletsBuysWithCoinsOrOpensTheInappDialog()
    {
        Stage(1);
        ShootAll(null);
        PlayerPrefs.SetInt("TOTAL_COINS", 1200);
        // With 1200 coins, GetBullets spends 1000 on the 2 offered bullets, leaving 200 with 1
        // loaded and 1 in the clip, and play resumes.
        Click("GetBullets");
        Assert.Equal((200, 2, 1, 1), (Pref("TOTAL_COINS"), gm.total_Bullets, gm.mGunScript[0].AmmoIn, gm.mGunScript[0].Clip));
        Assert.True(On("GamePlayObjects"));
        Assert.False(On("LevelFailedObjects"));
        // After a second failure with only 200 coins, GetBullets opens the in-app dialog instead.
        // The purchase reports not paid and the coins stay at 200.
        ShootAll(null);
        Click("GetBullets");
        Assert.True(On("InappDialog"));
        Assert.Equal(" ", Text("InappText"));
        Click("BuyBullets");
        Assert.Contains("[Billing] coins_5000: not paid", Said());
        Assert.Equal(200, Pref("TOTAL_COINS"));
    }

    [Fact]
    public void NextStageRaisesTheStageAndTheMenuOpensOnStages()
    {
        Stage(1);
        ShootAll("Ring10");
        // Next after a cleared stage 1 loads stage 2 with Target2 showing. Pausing and then
        // choosing the menu opens the level list directly.
        Click("Next");
        Engine.Frame();
        Assert.Equal(2, MenuManager.currentLevel);
        Assert.True(On("Target2"));
        Click("Pause");
        Click("PauseMenu");
        Engine.Frame();
        Assert.True(On("Lavel_Slection"));
    }

    [Fact]
    public void StageVideosRewardMoveTheTargetAndStopTheSpinner()
    {
        Stage(1);
        var target = Go("Target1").transform;
        // Within 0.2 seconds the free video hides its button and moves Target1 to z 54. The
        // rotation video then disables the Spinner's Translate.
        Click("VideoButton");
        Wait(0.2f);
        Assert.False(On("VideoButton"));
        Assert.Equal(54f, target.position.z, 3);
        Click("VideoButtonRotation");
        Engine.Frame();
        Assert.False(On("VideoButtonRotation"));
        Assert.False(Go("Spinner").GetComponent<Translate>().enabled);

        Stage(1);
        ShootAll(null);
        Click("GetBullets");
        // WatchVideo in the in-app dialog pays 500 coins only for a finished video. Skipped and
        // failed results change just the message.
        Click("WatchVideo");
        Assert.Equal((500, "You have been rewarded with 500 coins."), (Pref("TOTAL_COINS"), Text("InappText")));
        Advertisement.result = ShowResult.Skipped;
        Click("WatchVideo");
        Assert.Equal("Video Skipped! Watch Full Video.", Text("InappText"));
        Advertisement.result = ShowResult.Failed;
        Click("WatchVideo");
        Assert.Equal("Unable To Play! Try Again.", Text("InappText"));
        Assert.Equal(500, Pref("TOTAL_COINS"));
    }

    [Fact]
    public void WithoutVideosTheStageShowsItsNoticeForOneAndAHalfSeconds()
    {
        Stage(1);
        // With Unity Ads uninitialized, the rotation button shows FailVideo for under 1.6 seconds
        // and the Spinner keeps its Translate enabled. VideoButton falls back to an AdMob rewarded
        // video once, then shows the notice.
        Advertisement.isInitialized = false;
        Click("VideoButtonRotation");
        Assert.True(On("FailVideo"));
        Wait(1.6f);
        Assert.False(On("FailVideo"));
        Assert.True(Go("Spinner").GetComponent<Translate>().enabled);
        Click("VideoButton");
        Assert.Contains("[AdMob] rewarded video shown", Said());
        Click("VideoButton");
        Assert.True(On("FailVideo"));
    }
}
