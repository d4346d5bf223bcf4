using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void ChoosingALevelSavesItAndAsksForItsSceneTenSecondsLater()
    {
        MainMenuAnimate menu = null;
        Host.Load(() =>
        {
            menu = Make<MainMenuAnimate>();
            menu.Loading = Make<Load>("Loading").gameObject;
            menu.Loading.SetActive(false);
        });
        Host.Frame();
        menu.LevelSelect(3);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(menu.Loading.activeSelf);
        Host.Run(9.9f);
        Assert.Null(Host.SceneAsked);
        Host.Run(0.2f);
        Assert.Equal("Level 3", Host.SceneAsked);
    }
}
