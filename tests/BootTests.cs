using Host;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void Boot_LoadsScenesAndLaysOutTheTutorialLevel()
    {
        Player.Boot();
        Assert.Contains("(tutorial)", Player.Screen());
        Assert.Empty(Engine.Errors);
    }
}
