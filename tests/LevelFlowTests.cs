/*
 * Checks level progression in play. It covers GameManager's win and loss counts, intro cameras
 * that hand over control, countdown clocks, bomb planting, trigger volumes that count missions or
 * losses, and the level 8 end and capture points. Level() builds the GameManager and its
 * UIController, and the UI property finds that controller again by name so counters can be
 * attached to its events. Ads are checked through LastAd, the newest entry in
 * ConsoliAds.Instance.Asked. Saved progress is checked through the Level and LevelsComplete keys.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : SceneTest
{
    [Fact]
    public void WinOpensWinnerAndSavesProgressOnceEveryTotalIsMet()
    {
        GameManager gm = null;
        // All three totals are 1, so one enemy, one mission and one box should meet them.
        Host.Load(() => (gm = Level()).LevelEnemies = gm.MissionsTotal = gm.TotalBoxes = 1);
        Func<int> success = Counted(UI.Level_Success);
        PlayerPrefs.SetInt("Level", 1);
        Host.Frame();
        // The enemy and mission increments run with AllKilledComplete true, but the box arrives
        // with it false. Two seconds later no success has fired.
        gm.AllKilledComplete = true;
        gm.EnemyIncrement();
        gm.MissionIncrement();
        gm.AllKilledComplete = false;
        gm.BoxesIncrement();
        Host.Run(2);
        Assert.Equal(0, success());
        // Only another increment made with the flag true, once every total is met, is expected to
        // open Winner and fire Level_Success once.
        gm.AllKilledComplete = true;
        gm.EnemyIncrement();
        Host.Run(1);
        Assert.True(UI.Winner.GetComponent<EasyTween>().opened);
        Assert.Equal(1, success());
        // Level 1 was saved, so the win records 1 in LevelsComplete.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsComplete"));
        Assert.Equal("interstitial 4", LastAd);
        // Three seconds after the win, time is expected to be frozen at timeScale 0.
        Host.Run(3);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelIntroHandsControlOverAfterTheCameraOrAtOnce()
    {
        GameManagerLvl2 intro = null;
        Host.Load(() => (intro = Make<GameManagerLvl2>()).Loading = Make<EasyTween>());
        Func<int> started = Counted(intro.Start_Animation), control = Counted(intro.ThirdPersonControl);
        Host.Frame();
        Assert.Equal(1, started());
        // Start_Animation fires on the first frame. Loading is open at 2 s and closed by 4 s, when
        // ThirdPersonControl fires once.
        Host.Run(2);
        Assert.True(intro.Loading.opened);
        Assert.Equal(0, control());
        Host.Run(2);
        Assert.False(intro.Loading.opened);
        Assert.Equal(1, control());

        // With CameraAnimation false, a second intro hands over control on its first frame, with
        // no waiting.
        Host.Load(() => (intro = Make<GameManagerLvl2>()).CameraAnimation = false);
        control = Counted(intro.ThirdPersonControl);
        Host.Frame();
        Assert.Equal(1, control());
    }

    [Fact]
    public void CameraIntroOpensLoadingWhenItsTweenEndsThenStartsTheMission()
    {
        CameraAnimation cam = null;
        Host.Load(() =>
        {
            // The tween carries the camera to z 10, and the test expects it to end between 0.9 and
            // 1.1 seconds.
            Add<TweenPosition>(cam = Make<CameraAnimation>()).to = new Vector3(0, 0, 10);
            cam.Loading = Make<EasyTween>();
        });
        Func<int> missions = Counted(cam.MissionThings);
        Host.Run(0.9f);
        Assert.False(cam.Loading.opened);
        Host.Run(0.2f);
        Assert.True(cam.Loading.opened && cam.transform.position.z == 10);
        // Two seconds after the tween ends, Loading is closed again and MissionThings has fired
        // exactly once.
        Host.Run(2);
        Assert.False(cam.Loading.opened);
        Assert.Equal(1, missions());
    }

    [Fact]
    public void LoseShowsGameOverWhenThePlayerDiesOrTheLossesReachTheTotal()
    {
        GameManager gm = null;
        Host.Load(() => gm = Level());
        Func<int> over = Counted(UI.GameOverMenu);
        Host.Frame();
        // A death is expected to show game over within a second and request interstitial 5.
        gm.PlayerDied();
        Host.Run(1);
        Assert.Equal(1, over());
        Assert.Equal("interstitial 5", LastAd);
        gm.AllKilledComplete = true;
        // With GameOverTotal 2, the first increment leaves the count at one game over even after
        // two seconds. The second increment reaches the total and fires it again.
        gm.GameOverTotal = 2;
        gm.GameOverIncrement();
        Host.Run(2);
        Assert.Equal(1, over());
        gm.GameOverIncrement();
        Host.Run(1);
        Assert.Equal(2, over());
    }

    [Fact]
    public void LevelClockCountsDownAsMinutesAndSecondsThenKillsThePlayerOnce()
    {
        Timer timer = null;
        Host.Load(() =>
        {
            Level();
            (timer = Make<Timer>()).timerText = Make<Text>();
            // 125.75 s shows as 02:05, that is 2 whole minutes and 5 whole seconds, with the
            // fraction dropped.
            timer.Level_clockTime = 125.75f;
        });
        Func<int> over = Counted(UI.GameOverMenu);
        Host.Frame();
        Assert.Equal("02:05", timer.timerText.text);
        // Runs 130 s in 0.25 s steps, well past zero. The clock is expected to stop at 00:00 and
        // fire game over once, not once per frame.
        Host.Run(130, 0.25f);
        Assert.Equal("00:00", timer.timerText.text);
        Assert.Equal(1, over());
    }

    [Fact]
    public void BombExplodesAtZeroCatchesHumansAndGoesOffFiveSecondsLater()
    {
        BombTimer bomb = null;
        Host.Load(() =>
        {
            Level().GameOverTotal = 5;
            Add<AudioSource>(bomb = Make<BombTimer>());
            Add<BoxCollider>(bomb).enabled = false;
            bomb.timerText = Make<Text>();
            bomb.Level_clockTime = 3;
        });
        Func<int> explosions = Counted(bomb.BombExplode);
        Host.Frame();
        // Three seconds are expected to read 00:02 after the first frame.
        Assert.Equal("00:02", bomb.timerText.text);
        Host.Run(3);
        // At zero, the bomb explodes once, plays its sound and enables its collider, so it can now
        // catch anything in range.
        Assert.True(explosions() == 1 && bomb.GetComponent<AudioSource>().isPlaying && Box(bomb).enabled);
        Collider human = Tagged("Human");
        // A Human meeting the live collider is hidden and adds one to GameOverScore.
        Meet(bomb, human);
        Assert.False(human.gameObject.activeSelf);
        Assert.Equal(1, bomb.Gm.GameOverScore);
        // Five seconds later the collider and the bomb are off, and BombExplode has not fired a
        // second time.
        Host.Run(5);
        Assert.False(Box(bomb).enabled || bomb.gameObject.activeSelf);
        Assert.Equal(1, explosions());
    }

    [Fact]
    public void BombBarFillsWhileHeldAndPlantsOnce()
    {
        BombBar bar = null;
        Host.Load(() => (bar = Make<BombBar>()).BombPlantBar = Make<Image>());
        bar.BombPlantBar.fillAmount = 0;
        bar.BombPlantBar.gameObject.SetActive(false);
        Func<int> planted = Counted(bar.Bomb_Trigger);
        bar.BombPress();
        Assert.True(bar.BombPlantBar.gameObject.activeSelf);
        // Held, the bar is not full at 10 s but is full by 13 s. Bomb_Trigger fires once when it
        // fills.
        Host.Run(10);
        Assert.Equal(0, planted());
        Host.Run(3);
        Assert.Equal(1, bar.BombPlantBar.fillAmount);
        Assert.Equal(1, planted());
        // Releasing hides the bar.
        bar.BombNotPress();
        Assert.False(bar.BombPlantBar.gameObject.activeSelf);
        // From half full, a B press over one second is expected to add 0.003, checked to five
        // decimal places.
        bar.BombPlantBar.fillAmount = 0.5f;
        Host.Press(KeyCode.B);
        Host.Run(1);
        Assert.Equal(0.503f, bar.BombPlantBar.fillAmount, 5);
    }

    // A trigger volume with the given script, and an object of the given tag that walks into it twice.
    static T Volume<T>(string tag, out Collider walker) where T : Component
    {
        T volume = null;
        Host.Load(() =>
        {
            Level();
            // The BoxCollider lets Meet reach the volume through Box.
            Add<BoxCollider>(volume = Make<T>());
        });
        Host.Frame();
        walker = Tagged(tag);
        // Meeting twice checks that each volume reacts only once.
        Meet(volume, walker);
        Meet(volume, walker);
        return volume;
    }

    [Fact]
    public void ThiefEscapingCountsTowardGameOverOnce()
    {
        Collider thief;
        Assert.Equal(1, Volume<GameOver>("Thief", out thief).gm.GameOverScore);
        // Clearing the thief's tag keeps the second meeting from counting again.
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
        GameManager gm = null;
        Host.Load(() =>
        {
            (gm = Level()).TotalBoxes = 2;
            Add<Rigidbody>(box = Filled<FirstAidDeliver>());
            Add<BoxCollider>(box).tag = "FirstAid";
            // The box starts tilted, so the check below shows the drop sets it upright.
            box.transform.eulerAngles = new Vector3(30, 90, 10);
            // The holder reports this box as picked, and delivery is expected to clear that.
            Add<PickObjects>(box.PickObjectsObject.transform).PickedObject = box.gameObject;
        });
        // Wiring Cube_Drop to BoxesIncrement carries the delivery into the GameManager's count.
        box.Cube_Drop.AddListener(gm.BoxesIncrement);
        Collider zone = Tagged("CubeDrop");
        Add<bl_MiniMapItem>(zone);
        Meet(box, zone);
        Meet(box, zone);
        Assert.Null(box.PickObjectsObject.GetComponent<PickObjects>().PickedObject);
        Assert.True(box.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Along(box.transform.rotation * Vector3.up, Vector3.up));
        // Both tags end up Untagged, which is why the second meeting changes nothing.
        Assert.Equal("UntaggedUntagged", box.tag + zone.tag);
        Assert.Null(zone.GetComponent<bl_MiniMapItem>());
        Assert.Equal(1, gm.BoxesDelivered);
        Assert.False(box.enabled || zone.gameObject.activeSelf);
    }

    [Fact]
    public void CarMissionFreezesTheCarAfterFourSecondsAndTheGangsterReleasesIt()
    {
        CarTriger trigger = null;
        Host.Load(() =>
        {
            trigger = Filled<CarTriger>();
            Add<BoxCollider>(trigger);
            Add<MeshRenderer>(trigger);
            Add<bl_MiniMapItem>(trigger);
            trigger.car.tag = "Vehicle";
            trigger.Gangster.tag = "Gangster";
            trigger.maptarget.GetComponent<bl_MiniMapItem>().enabled = false;
        });
        trigger.car.SetActive(true);
        trigger.Gangster.SetActive(true);
        Rigidbody car = trigger.car.GetComponent<Rigidbody>();
        Collider player = Tagged("Player");
        // The player and the car stay in the trigger for 129 frames. The car must stay
        // non-kinematic throughout and is frozen once they end.
        for (int i = 0; i < 129; i++)
        {
            Assert.False(car.isKinematic);
            Host.Frame();
            Host.Stay(Box(trigger), player);
            Host.Stay(Box(trigger), Box(car));
        }
        Assert.True(car.isKinematic && Animates(trigger.Gangster.transform, "walk"));
        Assert.False(trigger.GetComponent<MeshRenderer>().enabled);
        // The gangster entering is expected to release the car, hide itself and the trigger, and
        // show cub and the map target.
        Host.Stay(Box(trigger), Box(trigger.Gangster.transform));
        Assert.False(car.isKinematic || trigger.Gangster.activeSelf || trigger.gameObject.activeSelf);
        Assert.Null(trigger.GetComponent<bl_MiniMapItem>());
        Assert.True(trigger.cub.activeSelf && trigger.maptarget.GetComponent<bl_MiniMapItem>().enabled);
    }

    [Fact]
    public void CaughtInLevel8HidesTheCharacterThenShowsFailureThreeSecondsLater()
    {
        Lvl8caught guard = null;
        Host.Load(() => Add<BoxCollider>(guard = Filled<Lvl8caught>()));
        guard.MainChar.tag = "MainChar";
        guard.MainChar.SetActive(true);
        // Being caught hides MainChar at once. Unsuccessful appears between 2.9 and 3.1 s.
        Meet(guard, guard.MainChar.transform);
        Assert.False(guard.MainChar.activeSelf);
        Host.Run(2.9f);
        Assert.False(guard.Unsuccessful.activeSelf);
        Host.Run(0.2f);
        Assert.True(guard.Unsuccessful.activeSelf);
    }

    /// <summary>
    /// Meets MainChar twice, reactivating it each time because the first meeting hides it. This
    /// checks that progress and the ad are handled once.
    /// </summary>
    static Lvl8endpoint Level8End(int level, int complete)
    {
        Lvl8endpoint end = null;
        Host.Load(() => Add<BoxCollider>(end = Filled<Lvl8endpoint>()));
        end.MainChar.tag = "MainChar";
        end.Lvl8Gangsters.SetActive(true);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("LevelsComplete", complete);
        for (int i = 0; i < 2; i++)
        {
            end.MainChar.SetActive(true);
            Meet(end, end.MainChar.transform);
        }
        return end;
    }

    [Fact]
    public void Level8EndHidesTheGangstersShowsSuccessAndSavesProgress()
    {
        Lvl8endpoint end = Level8End(8, 7);
        Assert.False(end.Lvl8Gangsters.activeSelf || end.MainChar.activeSelf);
        Assert.True(end.Successful.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The second meeting must not ask for the ad again.
        Assert.Single(ConsoliAds.Instance.Asked, "interstitial 4");
        Assert.Equal(8, PlayerPrefs.GetInt("LevelsComplete"));
    }

    [Theory]
    [InlineData(3, 5)] // not past the saved progress
    [InlineData(10, 9)] // never from level 10
    public void Level8EndKeepsProgressOutsideItsRule(int level, int complete)
    {
        // Both rows are expected to leave the saved LevelsComplete untouched.
        Level8End(level, complete);
        Assert.Equal(complete, PlayerPrefs.GetInt("LevelsComplete"));
    }
}
