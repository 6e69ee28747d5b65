/*
 * Drives the splash and menu scenes through the Play helpers. Each test boots a fresh install with
 * empty prefs, clicks buttons by object name, presses Escape, advances engine time with Wait, and
 * then checks scene objects, player prefs and captured console output. Said returns the output and
 * clears it, so a test can call it once to drop earlier lines before the step it inspects. Several
 * tests reload a scene partway through to see what survives. Some set the static Advertisement
 * fields, and every later step in that test sees the changed values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Takes Boot and the click, wait and lookup helpers from Play, whose Dispose fails the test if the
/// engine logged any error.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void SplashWritesDefaultsOnceStartsMusicAndAdsThenOpensMenu()
    {
        // With toMenu false, Boot stops right after loading the splash, so the defaults can be
        // checked before the timed move to the menu. Reading with a default of -9 means a missing
        // key shows as -9, so a 0 for CAN_SHOW_ADS shows the key was really written.
        Boot(toMenu: false);
        Assert.Equal(new[] { 1, 0, 1, 1, 1, 1 }, new[] { "FIRST_TIME", "CAN_SHOW_ADS", "GAME_SOUND", "LEVEL_NO", "IS_GUN_1", "SELECTED_WEAPON" }.Select(k => PlayerPrefs.GetInt(k, -9)));
        Assert.Equal(-1, Screen.sleepTimeout);
        // At 1.9 seconds the splash is still up, and the next 0.2 seconds crosses the point where
        // the menu takes over.
        Wait(1.9f);
        Assert.Equal("1_Splash", Application.loadedLevelName);
        Assert.True(Advertisement.isInitialized);
        Assert.Contains("[Heyzap] started", Said());
        Wait(0.2f);
        Assert.Equal("2_Menu", Application.loadedLevelName);
        // Reloading the splash after changing LEVEL_NO checks that the defaults are not written a
        // second time and that the menu music object is not duplicated.
        PlayerPrefs.SetInt("LEVEL_NO", 7);
        Engine.Load("1_Splash");
        Engine.Frame();
        Assert.Equal(7, Pref("LEVEL_NO"));
        Assert.Single(Engine.Scene(), g => g.GetComponent<MenuMusic>() != null);
    }

    [Fact]
    public void PanelsAndTheBackKeyStepBack()
    {
        Boot();
        Click("Play");
        Click("Stage1");
        Click("Select");
        // Each Escape is checked against both the panel it should close and the one it should
        // reveal, stepping back one level at a time.
        Escape();
        Assert.False(On("DescriptionPanel"));
        Assert.True(On("Store_Panel"));
        Click("Shop");
        Escape();
        Assert.False(On("InappPanel"));
        Assert.True(On("Lavel_Slection"));
        Escape();
        Assert.True(On("MainMenuPanel"));
        Escape();
        Assert.True(On("ExitPanel"));
        Escape();
        // MoreGames hides the main menu, and Escape brings it back.
        Click("MoreGames");
        Assert.False(On("MainMenuPanel"));
        Escape();
        Assert.True(On("MainMenuPanel"));
        Click("Play");
        Click("Stage1");
        Click("StoreBack");
        Assert.True(On("Lavel_Slection"));
        Assert.False(On("Store_Panel"));
        // The native banner is up while the level list shows and is gone once LevelsBack returns
        // to the main menu.
        Assert.Contains("defaultNativeBanner", admob.Admob.Instance().banners);
        Click("LevelsBack");
        Assert.DoesNotContain("defaultNativeBanner", admob.Admob.Instance().banners);

        // A Level_comp of 1 makes the menu open on the level list instead of the main menu. The
        // test also expects the flag to be reset to 0 once it has been read.
        PlayerPrefs.SetInt("Level_comp", 1);
        Engine.Load("2_Menu");
        Engine.Frame();
        Assert.True(On("Lavel_Slection"));
        Assert.False(On("MainMenuPanel"));
        Assert.Equal(0, Pref("Level_comp"));
    }

    [Fact]
    public void OnlyReachedStagesUnlockAndTheListOpensOnTheirPage()
    {
        // Boot(3) sets LEVEL_NO to 3, so stages 1 to 3 are open, and Click is expected to report
        // failure for the Stage4 button.
        Boot(3);
        Click("Play");
        Assert.True(Go("Stage3").GetComponent<Button>().interactable);
        Assert.False(Click("Stage4"));
        var scroll = One<ScrollManager>();
        Assert.Equal(1, scroll.currentView);
        // A 700-unit drag to the left plus 1.1 seconds of settling should leave view 2 showing,
        // with scrolling finished and the content x between -1280 and -700.
        Program.Drag(-700);
        Wait(1.1f);
        Assert.Equal(2, scroll.currentView);
        Assert.False(scroll.isScrolling);
        Assert.InRange(scroll.content.localPosition.x, -1280f, -700f);
    }

    /// <summary>
    /// The cases read as pages of fifteen stages counted from 1: 16 gives (16-1)/15+1 = 2, 45 gives
    /// 3 and 60 gives 4. A LEVEL_NO of 61 is expected to give page 0.
    /// </summary>
    [Theory]
    [InlineData(16, 2)]
    [InlineData(45, 3)]
    [InlineData(60, 4)]
    [InlineData(61, 0)]
    public void ScrollManagerOpensOnTheFifteenStagePageOfLevelNo(int levelNo, int page)
    {
        Boot(levelNo);
        Click("Play");
        Assert.Equal(page, One<ScrollManager>().currentView);
    }

    [Fact]
    public void ChoosingAStageShowsItsGoal()
    {
        Boot(5);
        Click("Play");
        // Choosing a stage sets both the static currentLevel and the CurrentLevel pref to that
        // stage number.
        Click("Stage4");
        Assert.Equal(4, MenuManager.currentLevel);
        Assert.Equal(4, Pref("CurrentLevel"));
        Click("Select");
        Assert.Equal("STAGE 4", Text("StageNo"));
        // Stage 4 shows a 50-point target and 7 bullets, the same row StageTests checks when it
        // sets up that stage.
        Assert.Equal("Target : 50 points\nBullets : 7", Text("Objective"));
        Click("Cross");
        Assert.True(On("GunCamera"));
    }

    [Fact]
    public void DescriptionPanelAgreesWithEveryStageRow()
    {
        Boot();
        var menu = One<MenuManager>();
        // Collects the goal text for stages 1 to 30 by setting the static stage and calling
        // showDescriptionPanel directly. Each text is then compared with what the gameplay scene
        // builds for that stage, so the menu text and the stage rows have to stay in step.
        var goals = Enumerable.Range(1, 30).Select(n => { MenuManager.currentLevel = n; menu.showDescriptionPanel(); return menu.levelObjectiveText.text; }).ToArray();
        for (int n = 1; n <= 30; n++)
        {
            MenuManager.currentLevel = n;
            // Loading gameplay with currentLevel already set builds that stage's row without going
            // through the menu.
            Engine.Load("3_GamePlay");
            var stage = One<GamePlayManager>();
            Assert.Equal($"Target : {stage.target_Points} points\nBullets : {stage.total_Bullets}", goals[n - 1]);
        }
    }

    [Fact]
    public void SoundButtonFlipsSoundForMusicClicksAndEffects()
    {
        Boot();
        // Keeps a reference to the music source from before the reloads, and later checks expect
        // that same source to still be playing after scene loads.
        var music = One<MenuMusic>().mSource;
        Assert.Equal(1f, music.volume);
        Click("Sound");
        // The sound button writes 0 to GAME_SOUND, swaps its sprite, stops the music and mutes the
        // MenuSound source.
        Assert.Equal(0, Pref("GAME_SOUND"));
        Assert.Equal("SoundOff", Go("Sound").GetComponent<Image>().sprite.name);
        Assert.False(music.isPlaying);
        Assert.Equal(0f, Go("MenuSound").GetComponent<AudioSource>().volume);
        // After the menu reloads, Said throws away earlier output, so the next check sees only
        // what the Play click printed. With sound off, no click sound is logged.
        Engine.Load("2_Menu");
        Engine.Frame();
        Said();
        Click("Play");
        Assert.DoesNotContain("[sound] Click", Said());
        Click("LevelsBack");
        Click("Sound");
        Assert.Equal("SoundOn", Go("Sound").GetComponent<Image>().sprite.name);
        Assert.True(music.isPlaying);
        Assert.True(Go("MenuSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1f, Go("MenuSound").GetComponent<AudioSource>().volume);
        Click("Play");
        Assert.Contains("[sound] Click", Said());
        // Entering gameplay lowers the music, and after 3 seconds its volume should sit just above
        // 0.3.
        Engine.Load("3_GamePlay");
        Wait(3);
        Assert.InRange(music.volume, 0.3f, 0.305f);
    }

    [Fact]
    public void TabsSwitchPanelsAndSprites()
    {
        Boot();
        Click("Play");
        // Each tab stores its index in CURRENT_TAB, 1 for the store and 0 for stages, and every
        // click swaps both tab sprites between On and Off.
        Click("StoreTab");
        Assert.Equal(1, Pref("CURRENT_TAB"));
        Assert.True(On("StorePanel"));
        Assert.False(On("StagesPanel"));
        Assert.Equal("StoreOn", Go("StoreTab").GetComponent<Image>().sprite.name);
        Assert.Equal("StagesOff", Go("StagesTab").GetComponent<Image>().sprite.name);
        Click("StagesTab");
        Assert.Equal(0, Pref("CURRENT_TAB"));
        Assert.True(On("StagesPanel"));
        Assert.Equal("StagesOn", Go("StagesTab").GetComponent<Image>().sprite.name);
        Assert.Equal("StoreOff", Go("StoreTab").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MenuVideosPayOnlyForFinishedOnesAndFallBack()
    {
        Boot();
        // With the default ad result, the first FreeCoins video finishes and pays 1000 coins,
        // while a skipped one pays nothing.
        Click("FreeCoins");
        Assert.Equal(1000, Pref("TOTAL_COINS"));
        Advertisement.result = ShowResult.Skipped;
        Click("FreeCoins");
        Assert.Equal(1000, Pref("TOTAL_COINS"));
        Advertisement.result = ShowResult.Finished;
        Click("Play");
        // A finished UnlockNext video raises LEVEL_NO from 1 to 2.
        Click("UnlockNext");
        Assert.Equal(2, Pref("LEVEL_NO"));

        // With Unity Ads marked uninitialized, UnlockNext leaves LEVEL_NO alone and shows
        // FailToVideo for under 1.6 seconds. FreeCoins on the main menu falls back to an AdMob
        // rewarded video the first time and shows the notice on the second.
        Advertisement.isInitialized = false;
        Click("UnlockNext");
        Assert.Equal(2, Pref("LEVEL_NO"));
        Assert.True(On("FailToVideo"));
        Wait(1.6f);
        Assert.False(On("FailToVideo"));
        Click("LevelsBack");
        Said();
        Click("FreeCoins");
        Assert.Contains("[AdMob] rewarded video shown", Said());
        Click("FreeCoins");
        Assert.True(On("FailToVideo"));

        // Two ShowAd clicks should produce exactly one interstitial line in the output.
        Click("ShowAd");
        Click("ShowAd");
        Assert.Single(Said().Split('\n'), l => l.Contains("[AdMob] interstitial shown"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndShareGoesToTheShareSheet()
    {
        Boot();
        Click("Icon2");
        Click("Like");
        Click("Share");
        Click("MoreGames");
        Click("MoreLink");
        Click("Ad1");
        var said = Said();
        // Each expected address or share entry is searched for in the combined output, collected
        // once after all the clicks.
        foreach (var url in new[] { "id=com.example.gametwo", "social.example/example-developer", "[Share] com.example.gameone", "developer?id=Example", "id=com.example.gamethree" })
            Assert.Contains(url, said);
    }

    [Fact]
    public void MenuPurchaseIsUnpaidAndGrantsNothing()
    {
        Boot();
        // RemoveAds reaches billing, which reports not paid. Removeads and CAN_SHOW_ADS both stay
        // 0, and MoreGames still brings up the standard banner.
        Click("RemoveAds");
        Assert.Contains("[Billing] remove_ads: not paid", Said());
        Assert.Equal(0, Pref("Removeads"));
        Assert.Equal(0, Pref("CAN_SHOW_ADS"));
        Click("MoreGames");
        Assert.Contains("defaultBanner", admob.Admob.Instance().banners);
    }

    [Fact]
    public void UnlockAllRaisesLevelNoToFortyOneAndQuitEndsTheGame()
    {
        // UnlockAll leaves a LEVEL_NO of 50 as it is but raises 3 to 41, so it is expected to
        // raise the value and never lower it.
        Boot(50);
        Click("UnlockAll");
        Assert.Equal(50, Pref("LEVEL_NO"));
        PlayerPrefs.SetInt("LEVEL_NO", 3);
        Click("UnlockAll");
        Assert.Equal(41, Pref("LEVEL_NO"));
        Click("Exit");
        Click("Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SceneLoadsIgnoreEscapeAndBlockClicks()
    {
        Boot();
        var menu = One<MenuManager>();
        // With a scene load pending, an Escape released in the same frame must not open the exit
        // panel, and the load completes on that frame. The gameplay side instead shows
        // clickDisableImage at once and reaches the menu one frame later.
        menu.loadScene("3_GamePlay");
        Engine.Release(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.exitPanel.activeSelf);
        Assert.Equal("3_GamePlay", Application.loadedLevelName);
        Engine.Frame();
        var stage = One<GamePlayManager>();
        stage.loadScene("2_Menu");
        Assert.True(stage.clickDisableImage.activeSelf);
        Engine.Frame();
        Assert.Equal("2_Menu", Application.loadedLevelName);
    }
}
