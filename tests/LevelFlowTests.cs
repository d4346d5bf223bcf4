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
            end.MainChar = Make<BoxCollider>("Hero").gameObject;
            end.MainChar.tag = "MainChar";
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
            levels.LevelCompletion[i] = Make<UnityEngine.UI.Button>("Level " + (i + 2)).gameObject;
        foreach (GameObject b in levels.LevelCompletion)
            b.GetComponent<UnityEngine.UI.Button>().interactable = false;
        Host.Frame();
        Assert.Equal(8, System.Array.FindAll(levels.LevelCompletion, b => b.GetComponent<UnityEngine.UI.Button>().interactable).Length);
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
