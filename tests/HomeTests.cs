using UnityEngine;
using Xunit;

public class HomeTests : Fresh
{
    GUIManager gui => GUIManager.instance;
    DataManager data => DataManager.instance;

    void Start()
    {
        MainScene.Open();
        Engine.Run(0.6f);
    }

    [Fact]
    public void FirstLaunch_ShowsHomeScreenWithStartingCoinsAndPacks()
    {
        Start();
        Assert.True(gui.UIHomeScreen.activeInHierarchy);
        Assert.False(gui.UIShopScreen.activeInHierarchy);
        Assert.Equal("2500", gui.textTotalCoins.text);
        Assert.Equal("3", gui.text_HealthPack_HomeScreen.text);
        Assert.Equal("3", gui.text_AmmoPack_HomeScreen.text);
        Assert.Empty(Engine.errors);
    }
}
