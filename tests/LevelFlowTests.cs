using UnityEngine;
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
}
