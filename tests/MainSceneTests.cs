using UnityEngine;
using Xunit;

public class MainSceneTests : GameTest
{
    [Fact]
    public void TapBelowPointStartsRun()
    {
        Run("tap 960 100");
        Assert.Contains("clip=DisAppearing", Show("shop"));
        Assert.Contains("clip=StartScore", Show("score"));
        Assert.Contains("Kinematic", Show("Player"));
        Run("wait 0.3");
        Assert.Contains("Dynamic", Show("Player"));
        Assert.Contains("active=True", Show("Menu"));
        Run("wait 0.2");
        Assert.True(Position("Player").y < 8);
        Assert.Contains("active=False", Show("Menu"));
    }
}
