using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : SceneTest
{
    [Fact]
    public void WinOpensWinnerAndSavesProgressOnceEveryTotalIsMet()
    {
        GameManager gm = null;
        Host.Load(() =>
        {
            gm = Level();
            gm.AllKilledComplete = true;
            gm.LevelEnemies = gm.MissionsTotal = gm.TotalBoxes = 1;
        });
        int success = 0;
        UI.Level_Success.AddListener(() => success++);
        PlayerPrefs.SetInt("Level", 1);
        Host.Frame();
        gm.EnemyIncrement();
        gm.MissionIncrement();
        Host.Run(2);
        Assert.Equal(0, success);
        gm.BoxesIncrement();
        Host.Run(1);
        Assert.True(UI.Winner.GetComponent<EasyTween>().opened);
        Assert.Equal(1, success);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsComplete"));
        Assert.Equal("interstitial 4", LastAd);
        Host.Run(3);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelIntroHandsControlOverAfterTheCameraOrAtOnce()
    {
        GameManagerLvl2 intro = null;
        int started = 0, control = 0;
        Host.Load(() => (intro = Make<GameManagerLvl2>()).Loading = Make<EasyTween>());
        intro.Start_Animation.AddListener(() => started++);
        intro.ThirdPersonControl.AddListener(() => control++);
        Host.Frame();
        Assert.Equal(1, started);
        Host.Run(2);
        Assert.True(intro.Loading.opened);
        Assert.Equal(0, control);
        Host.Run(2);
        Assert.False(intro.Loading.opened);
        Assert.Equal(1, control);

        Host.Load(() => (intro = Make<GameManagerLvl2>()).CameraAnimation = false);
        intro.ThirdPersonControl.AddListener(() => control++);
        Host.Frame();
        Assert.Equal(2, control);
    }

    [Fact]
    public void CameraIntroOpensLoadingWhenItsTweenEndsThenStartsTheMission()
    {
        CameraAnimation cam = null;
        int missions = 0;
        Host.Load(() =>
        {
            cam = Make<CameraAnimation>();
            Add<TweenPosition>(cam).to = new Vector3(0, 0, 10);
            cam.Loading = Make<EasyTween>();
        });
        cam.MissionThings.AddListener(() => missions++);
        Host.Run(0.9f);
        Assert.False(cam.Loading.opened);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, 10), cam.transform.position);
        Assert.True(cam.Loading.opened);
        Host.Run(2);
        Assert.False(cam.Loading.opened);
        Assert.Equal(1, missions);
    }

    [Fact]
    public void NoWinWithoutAllKilledCompleteOrWithMoreBoxesThanTheTotal()
    {
        GameManager gm = null;
        Host.Load(() => gm = Level());
        Host.Frame();
        gm.EnemyIncrement();
        gm.AllKilledComplete = true;
        gm.BoxesIncrement();
        Host.Run(5);
        Assert.False(UI.Winner.GetComponent<EasyTween>().opened);
    }

    [Fact]
    public void LoseShowsGameOverWhenThePlayerDiesOrTheLossesReachTheTotal()
    {
        GameManager gm = null;
        int over = 0;
        Host.Load(() => gm = Level());
        UI.GameOverMenu.AddListener(() => over++);
        Host.Frame();
        gm.PlayerDied();
        Host.Run(1);
        Assert.Equal(1, over);
        Assert.Equal("interstitial 5", LastAd);
        Host.Run(3);
        Assert.Equal(0, Time.timeScale);

        Time.timeScale = 1;
        gm.AllKilledComplete = true;
        gm.GameOverTotal = 2;
        gm.GameOverIncrement();
        Host.Run(2);
        Assert.Equal(1, over);
        gm.GameOverIncrement();
        Host.Run(1);
        Assert.Equal(2, over);
    }

    [Fact]
    public void LevelClockCountsDownAsMinutesAndSecondsThenKillsThePlayerOnce()
    {
        Timer timer = null;
        int over = 0;
        Host.Load(() =>
        {
            Level();
            timer = Make<Timer>();
            timer.timerText = Make<Text>();
            timer.Level_clockTime = 125.75f;
        });
        UI.GameOverMenu.AddListener(() => over++);
        Host.Frame();
        Assert.Equal("02:05", timer.timerText.text);
        Host.Run(130, 0.25f);
        Assert.Equal("00:00", timer.timerText.text);
        Assert.Equal(1, over);
    }

    [Fact]
    public void BombExplodesAtZeroCatchesHumansAndGoesOffFiveSecondsLater()
    {
        BombTimer bomb = null;
        Collider human = null;
        int explosions = 0;
        Host.Load(() =>
        {
            Level().GameOverTotal = 5;
            bomb = Make<BombTimer>();
            Add<AudioSource>(bomb);
            Add<BoxCollider>(bomb).enabled = false;
            bomb.timerText = Make<Text>();
            bomb.Level_clockTime = 3;
            human = Tagged("Human");
        });
        bomb.BombExplode.AddListener(() => explosions++);
        Host.Frame();
        Assert.Equal("00:02", bomb.timerText.text);
        Host.Run(3);
        Assert.Equal(1, explosions);
        Assert.True(bomb.GetComponent<AudioSource>().isPlaying && bomb.GetComponent<BoxCollider>().enabled);
        Host.Meet(bomb.GetComponent<BoxCollider>(), human);
        Assert.False(human.gameObject.activeSelf);
        Assert.Equal(1, bomb.Gm.GameOverScore);
        Host.Run(5);
        Assert.False(bomb.GetComponent<BoxCollider>().enabled || bomb.gameObject.activeSelf);
        Assert.Equal(1, explosions);
    }

    [Fact]
    public void BombBarFillsWhileHeldAndPlantsOnce()
    {
        BombBar bar = null;
        int planted = 0;
        Host.Load(() => bar = Make<BombBar>());
        bar.BombPlantBar = Make<Image>();
        bar.BombPlantBar.fillAmount = 0;
        bar.BombPlantBar.gameObject.SetActive(false);
        bar.Bomb_Trigger.AddListener(() => planted++);
        bar.BombPress();
        Assert.True(bar.BombPlantBar.gameObject.activeSelf);
        Host.Run(10);
        Assert.Equal(0, planted);
        Host.Run(3);
        Assert.Equal(1, bar.BombPlantBar.fillAmount);
        Assert.Equal(1, planted);
        bar.BombNotPress();
        Assert.False(bar.BombPlantBar.gameObject.activeSelf);
        bar.BombPlantBar.fillAmount = 0.5f;
        Host.Press(KeyCode.B);
        Host.Run(1);
        Assert.Equal(0.503f, bar.BombPlantBar.fillAmount, 5);
    }

    // A trigger volume with the given script, and an object of the given tag that walks into it twice.
    static T Volume<T>(string tag, out Collider other) where T : Component
    {
        T volume = null;
        Collider walker = null;
        Host.Load(() =>
        {
            Level();
            volume = Make<T>();
            Add<BoxCollider>(volume);
            walker = Tagged(tag);
        });
        Host.Frame();
        Host.Meet(volume.GetComponent<BoxCollider>(), walker);
        Host.Meet(volume.GetComponent<BoxCollider>(), walker);
        other = walker;
        return volume;
    }

    [Fact]
    public void ThiefEscapingCountsTowardGameOverOnce()
    {
        Collider thief;
        GameOver exit = Volume<GameOver>("Thief", out thief);
        Assert.Equal(1, exit.gm.GameOverScore);
        Assert.Equal("Untagged", thief.tag);
    }

    [Fact]
    public void DecoyReachingTheWarehouseCountsAMissionOnce()
    {
        Collider warehouse;
        DummyCharacter decoy = Volume<DummyCharacter>("Warehouse", out warehouse);
        Assert.Equal(1, decoy.gm.MissionsCompleted);
        Assert.False(decoy.gameObject.activeSelf);
    }

    [Fact]
    public void FirstAidDeliveredAtTheDropZoneIsLetGoFrozenUprightAndCountedOnce()
    {
        FirstAidDeliver box = null;
        PickObjects pick = null;
        GameManager gm = null;
        Collider zone = null;
        Host.Load(() =>
        {
            gm = Level();
            gm.TotalBoxes = 2;
            box = Make<FirstAidDeliver>("FirstAid");
            box.tag = "FirstAid";
            box.transform.eulerAngles = new Vector3(30, 90, 10);
            Add<Rigidbody>(box);
            Add<BoxCollider>(box);
            box.PickObjectsObject = (pick = Make<PickObjects>()).gameObject;
            pick.PickedObject = box.gameObject;
            zone = Tagged("CubeDrop");
            Add<bl_MiniMapItem>(zone);
        });
        box.Cube_Drop.AddListener(gm.BoxesIncrement);
        Host.Frame();
        Host.Meet(box.GetComponent<BoxCollider>(), zone);
        Host.Meet(box.GetComponent<BoxCollider>(), zone);
        Assert.Null(pick.PickedObject);
        Assert.True(box.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Vector3.Distance(Vector3.up, box.transform.rotation * Vector3.up) < 1e-4f);
        Assert.Equal("UntaggedUntagged", box.tag + zone.tag);
        Assert.Null(zone.GetComponent<bl_MiniMapItem>());
        Assert.Equal(1, gm.BoxesDelivered);
        Assert.False(box.enabled || zone.gameObject.activeSelf);
    }

    [Fact]
    public void CarMissionFreezesTheCarAfterFourSecondsAndTheGangsterReleasesIt()
    {
        CarTriger trigger = null;
        Collider car = null, gangster = null;
        Host.Load(() =>
        {
            trigger = Make<CarTriger>();
            Add<BoxCollider>(trigger);
            Add<MeshRenderer>(trigger);
            Add<bl_MiniMapItem>(trigger);
            trigger.car = (car = Tagged("Vehicle")).gameObject;
            Add<Rigidbody>(car);
            trigger.Gangster = (gangster = Tagged("Gangster")).gameObject;
            Add<Animator>(gangster);
            trigger.cub = new GameObject("NextTarget");
            trigger.cub.SetActive(false);
            trigger.maptarget = Make<bl_MiniMapItem>().gameObject;
            trigger.maptarget.GetComponent<bl_MiniMapItem>().enabled = false;
        });
        Rigidbody body = car.GetComponent<Rigidbody>();
        for (int i = 0; i < 128; i++)
        {
            Host.Frame();
            Host.Stay(trigger.GetComponent<BoxCollider>(), car);
        }
        Assert.False(body.isKinematic);
        Host.Frame();
        Host.Stay(trigger.GetComponent<BoxCollider>(), car);
        Assert.True(body.isKinematic);
        Assert.False(trigger.GetComponent<MeshRenderer>().enabled);
        Assert.True(gangster.GetComponent<Animator>().GetBool("walk"));
        Host.Stay(trigger.GetComponent<BoxCollider>(), gangster);
        Assert.False(body.isKinematic || gangster.gameObject.activeSelf || trigger.gameObject.activeSelf);
        Assert.Null(trigger.GetComponent<bl_MiniMapItem>());
        Assert.True(trigger.cub.activeSelf && trigger.maptarget.GetComponent<bl_MiniMapItem>().enabled);
    }

    [Fact]
    public void CaughtInLevel8HidesTheCharacterThenShowsFailureThreeSecondsLater()
    {
        Lvl8caught guard = null;
        Collider hero = null;
        Host.Load(() =>
        {
            Add<BoxCollider>(guard = Make<Lvl8caught>());
            guard.MainChar = (hero = Tagged("MainChar")).gameObject;
            guard.Unsuccessful = new GameObject("Failed");
            guard.Unsuccessful.SetActive(false);
        });
        Host.Meet(guard.GetComponent<BoxCollider>(), hero);
        Assert.False(hero.gameObject.activeSelf);
        Host.Run(2.9f);
        Assert.False(guard.Unsuccessful.activeSelf);
        Host.Run(0.2f);
        Assert.True(guard.Unsuccessful.activeSelf);
    }

    static Lvl8endpoint Level8End()
    {
        Lvl8endpoint end = null;
        Host.Load(() =>
        {
            end = Make<Lvl8endpoint>();
            Add<BoxCollider>(end);
            end.Successful = new GameObject("Successful");
            end.Successful.SetActive(false);
            end.Lvl8Gangsters = new GameObject("Gangsters");
            end.MainChar = Tagged("MainChar").gameObject;
        });
        return end;
    }

    [Fact]
    public void Level8EndSavesProgressThatLevelSelectionThenShows()
    {
        Lvl8endpoint end = Level8End();
        PlayerPrefs.SetInt("Level", 8);
        PlayerPrefs.SetInt("LevelsComplete", 7);
        for (int i = 0; i < 2; i++)
        {
            end.MainChar.SetActive(true);
            Host.Meet(end.GetComponent<BoxCollider>(), end.MainChar.GetComponent<BoxCollider>());
        }
        Assert.False(end.Lvl8Gangsters.activeSelf);
        Assert.True(end.Successful.activeSelf);
        Assert.False(end.MainChar.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Single(ConsoliAds.Instance.Asked, "interstitial 4");
        Assert.Equal(8, PlayerPrefs.GetInt("LevelsComplete"));

        LevelSelectionAnimate levels = null;
        Host.Load(() => levels = Make<LevelSelectionAnimate>());
        levels.LevelCompletion = new GameObject[9];
        for (int i = 0; i < 9; i++)
            levels.LevelCompletion[i] = Make<Button>("Level " + (i + 2)).gameObject;
        foreach (GameObject b in levels.LevelCompletion)
            b.GetComponent<Button>().interactable = false;
        Host.Frame();
        Assert.Equal(8, System.Array.FindAll(levels.LevelCompletion, b => b.GetComponent<Button>().interactable).Length);
    }

    [Theory]
    [InlineData(3, 5)] // not past the saved progress
    [InlineData(10, 9)] // never from level 10
    public void Level8EndKeepsProgressOutsideItsRule(int level, int complete)
    {
        Lvl8endpoint end = Level8End();
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("LevelsComplete", complete);
        Host.Meet(end.GetComponent<BoxCollider>(), end.MainChar.GetComponent<BoxCollider>());
        Assert.Equal(complete, PlayerPrefs.GetInt("LevelsComplete"));
    }
}
