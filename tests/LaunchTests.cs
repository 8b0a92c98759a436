using UnityEngine;
using Xunit;

[Collection("game")]
public class LaunchTests
{
    [Fact]
    public void LaunchReachesTheMainMenu()
    {
        Assert.Equal(GameScreenEnum.MainMenu, GameManager.CurrentGameScreen);
        Assert.Equal("MenuGUI(Clone)", GameWorld.Screen("GuiParent").name);
    }
}
