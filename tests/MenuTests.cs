/*
 * Covers the menu screens: the main menu intro and Play, level selection, loading, the quit popup,
 * the privacy button and the pause and failure menu. Ad requests are read from
 * ConsoliAds.Instance.Asked and scene loads from Host.SceneAsked. Pausing is read from
 * Time.timeScale, and several tests expect every way out of a menu to restore it to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuIntroAsksForAdsAndOpensEveryButtonOnce()
    {
        MainMenuAnimate menu = null;
        Host.Load(() => (menu = Make<MainMenuAnimate>()).MainMenuBtn = Objects(2, typeof(EasyTween)));
        // Within a second, the intro requests banner 9 and then interstitial 0, in that order, and
        // opens every button.
        Host.Run(1);
        Assert.Equal(new[] { "banner 9", "interstitial 0" }, ConsoliAds.Instance.Asked);
        Assert.All(menu.MainMenuBtn, b => Assert.True(b.GetComponent<EasyTween>().opened));
    }

    [Fact]
    public void PlayShowsLoadingThenTheLevelSelection()
    {
        MainMenuAnimate menu = null;
        Load load = null;
        Host.Load(() =>
        {
            (menu = Make<MainMenuAnimate>()).MainMenuBtn = Objects(2, typeof(Button), typeof(EasyTween));
            // Both the menu and the Load script use the Load script's own object as Loading.
            menu.Loading = (load = Filled<Load>()).Loading = load.gameObject;
            load.LevelSelection.AddComponent<EasyTween>();
            load.sword.SetActive(true);
            load.Loading.SetActive(false);
        });
        Host.Frame();
        // PlayGame closes the buttons and disables them. By 4 s they are usable again, Loading
        // shows, and interstitial 1 is requested.
        menu.PlayGame();
        Assert.All(menu.MainMenuBtn, b => Assert.False(b.GetComponent<EasyTween>().opened || b.GetComponent<Button>().interactable));
        Host.Run(4);
        Assert.All(menu.MainMenuBtn, b => Assert.True(b.GetComponent<Button>().interactable));
        Assert.True(load.Loading.activeSelf);
        Assert.Equal("interstitial 1", LastAd);
        // By 14 s, level selection is open, Character walks and the sword is hidden. By 15 s,
        // Loading is gone.
        Host.Run(10);
        Assert.True(load.LevelSelection.activeSelf && load.LevelSelection.GetComponent<EasyTween>().opened && Animates(load.Character.transform, "Walk"));
        Assert.True(load.Loading.activeSelf && !load.sword.activeSelf);
        Host.Run(1);
        Assert.False(load.Loading.activeSelf);
    }

    [Fact]
    public void LevelSelectionUnlocksTheCompletedLevelsOnItsFirstFixedUpdate()
    {
        LevelSelectionAnimate levels = null;
        // The same three objects serve as both arrays.
        Host.Load(() => (levels = Make<LevelSelectionAnimate>()).LevelCompletion = levels.LevelSelectionBtn = Objects(3, typeof(Button), typeof(EasyTween)));
        foreach (GameObject b in levels.LevelCompletion)
            b.GetComponent<Button>().interactable = false;
        // LevelsComplete 2 on the first fixed update unlocks the first two buttons. Raising it to
        // 3 before the next frame changes nothing, so the unlock runs only once.
        PlayerPrefs.SetInt("LevelsComplete", 2);
        Host.Frame();
        PlayerPrefs.SetInt("LevelsComplete", 3);
        Host.Frame();
        Assert.Equal(new[] { true, true, false }, Array.ConvertAll(levels.LevelCompletion, b => b.GetComponent<Button>().interactable));
        levels.LevelSelectionAnimation();
        Assert.All(levels.LevelSelectionBtn, b => Assert.True(b.GetComponent<EasyTween>().opened));
    }

    [Fact]
    public void ChoosingALevelSavesItAndAsksForItsSceneTenSecondsLater()
    {
        MainMenuAnimate menu = null;
        Host.Load(() => (menu = Make<MainMenuAnimate>()).Loading = Make<Load>().gameObject);
        menu.Loading.SetActive(false);
        Host.Frame();
        // The choice is saved and Loading shows at once. Scene "Level 3" is requested between 9.9
        // and 10.1 s.
        menu.LevelSelect(3);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(menu.Loading.activeSelf);
        Host.Run(9.9f);
        Assert.Null(Host.SceneAsked);
        Host.Run(0.2f);
        Assert.Equal("Level 3", Host.SceneAsked);
    }

    [Fact]
    public void LoadingTimerPlaysItsSoundsAndHidesTheScreenForLaterLoads()
    {
        LoadingTimer timer = null;
        // iterator is static and counts loads across instances, so it is reset here and after the
        // second timer.
        LoadingTimer.iterator = 0;
        Host.Load(() => Add<AudioSource>(timer = Make<LoadingTimer>("Animation", new GameObject("Loading"))));
        AudioSource audio = timer.GetComponent<AudioSource>();
        timer.Sound = new AudioClip();
        timer.Sound1();
        Assert.True(audio.isPlaying);
        timer.Sound2();
        Assert.Same(timer.Sound, audio.clip);
        timer.Stop();
        Assert.False(audio.isPlaying);
        // Ending the animation hides the Loading parent and advances iterator to 1.
        timer.EndAnimation();
        Assert.False(timer.transform.parent.gameObject.activeSelf);
        Assert.Equal(1, LoadingTimer.iterator);
        // A new timer made while iterator is 1 hides its screen on its first frame, without
        // playing.
        Host.Load(() => timer = Make<LoadingTimer>("Animation", new GameObject("Loading")));
        Host.Frame();
        LoadingTimer.iterator = 0;
        Assert.False(timer.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void QuitPopupOpensOnADoublePressOfEscapeOnly()
    {
        QuitApp quit = null, second = null;
        Host.Load(() => (quit = Make<QuitApp>()).ExitPopup = new GameObject("Popup"));
        quit.ExitPopup.SetActive(false);
        Host.Frame();
        // Two presses half a second apart do not open the popup. A third press, one frame after
        // the second, does.
        Host.Press(KeyCode.Escape);
        Host.Run(0.5f);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(quit.ExitPopup.activeSelf);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(quit.ExitPopup.activeSelf);
        Assert.Equal("interstitial 1", LastAd);
        // The popup pauses the game, and ExitNo is expected to resume it.
        Assert.Equal(0, Time.timeScale);
        quit.ExitNo();
        Assert.False(quit.ExitPopup.activeSelf);
        Assert.Equal(1, Time.timeScale);
        quit.ExitYes();
        Assert.True(Application.quitAsked);

        // A second QuitApp is destroyed on its first frame, and a destroyed Unity object tests
        // false. The first one survives the switch to GamePlay.
        Host.Load(() => second = Make<QuitApp>());
        Host.Frame();
        Assert.False(second);
        quit.ChangeToGamePlay();
        Host.Frame();
        Assert.Equal("GamePlay", Host.SceneAsked);
        Assert.True(quit);
    }

    [Fact]
    public void PrivacyButtonOpensThePolicyPage()
    {
        PolicyBtnScript policy = null;
        Host.Load(() => policy = Make<PolicyBtnScript>());
        policy.BtnClicked();
        Assert.Equal("http://www.studio.example/privacy.html", Application.urlOpened);
    }

    [Fact]
    public void PauseMenuFreezesTimeAndEachWayOutRestoresIt()
    {
        LUnsuccesfulScript menu = null;
        Host.Load(() => (menu = Make<LUnsuccesfulScript>()).paused = new GameObject("Paused"));
        menu.paused.SetActive(false);
        // Pausing shows the panel, freezes time and requests interstitial 3.
        menu.pause();
        Assert.True(menu.paused.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("interstitial 3", LastAd);
        menu.resume();
        Assert.False(menu.paused.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // With loadedLevel 4, Retry asks for scene 4, Mainmenu for 0 and Next for 1. Each starts
        // from timeScale 0 and must set it back to 1.
        Application.loadedLevel = 4;
        foreach ((Action press, string scene) in new (Action, string)[] { (menu.Retry, "4"), (menu.Mainmenu, "0"), (menu.Next, "1") })
        {
            Time.timeScale = 0;
            press();
            Assert.Equal(scene, Host.SceneAsked);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
