/*
 * Checks the menu's overlays and buttons through taps: settings opening, closing and staying shut
 * over the shop, the sound switch and its saved Audio pref across a relaunch, the rate link, and
 * the premium panel's animations. The last test checks the pressed tint and clips of single
 * buttons by driving Input and Engine frames directly instead of using the tap command.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SettingsOpenAndCloseButNotOverShop()
    {
        Run("tap settings");
        Assert.Contains("clip=blurDOWN", Show("BLUR"));
        Assert.Contains("clip=settanim", Show("rate"));
        Assert.Contains("clip=Appearing", Show("SettingsCancel"));
        Run("tap SettingsCancel");
        Assert.Contains("clip=blurUP", Show("BLUR"));
        Assert.Contains("clip=DisAppearing", Show("rate"));

        // With the shop open, a settings tap is ignored and rate keeps its closing clip.
        Run("tap shop", "tap settings");
        Assert.Contains("clip=DisAppearing", Show("rate"));
    }

    [Fact]
    public void SoundSwitchesAndOffLastsToNextStart()
    {
        Run("tap settings", "tap sound", "wait 0.05");
        Assert.Equal("off", Pref("Audio"));
        Assert.Contains("sprite=volumeOff", Show("sound"));
        // Sound off disables the ball's AudioSource and sets the music's volume to 0.
        Assert.Contains("AudioSource clip= playing=False enabled=False", Show("Player"));
        Assert.Contains("volume=0", Show("music"));

        // After a relaunch the saved "off" is applied again. Turning sound back on saves "on" and
        // gives the music volume 0.5.
        Start();
        Run("wait 0.05");
        Assert.Contains("sprite=volumeOff", Show("sound"));
        Assert.Contains("enabled=False", Show("Player"));
        Assert.Contains("volume=0", Show("music"));
        Run("tap settings", "tap sound", "wait 0.05");
        Assert.Equal("on", Pref("Audio"));
        Assert.Contains("sprite=volumeOn", Show("sound"));
        Assert.Contains("volume=0.5", Show("music"));
    }

    [Fact]
    public void RateOpensStorePage()
    {
        Assert.Contains("[open] https://play.google.com/store/apps/details?id=", Run("tap settings", "tap rate"));
    }

    [Fact]
    public void PremiumPanelOpensWithAnimationsAndLoopsAndCancelCloses()
    {
        Run("tap premium");
        Assert.Contains("clip=packA", Show("pack1"));
        Assert.Contains("clip=blurDOWN", Show("BLUR"));
        Assert.Contains("playing=True", Show("partVIP"));
        Assert.Contains("clip=Appearing", Show("BuyingCancel"));
        // G20 is read before and after 0.5 s to check that its sprite changes while the panel's
        // loops play.
        string sprite = Show("G20");
        Run("wait 0.5");
        Assert.Contains("clip=ballsAppearing", Show("G20"));
        Assert.Contains("clip=BOAlways", Show("Buying4.99"));
        Assert.Contains("clip=MasterLevel", Show("premiumMaster"));
        Assert.NotEqual(sprite, Show("G20"));

        Run("tap BuyingCancel");
        Assert.Contains("clip=blurUP", Show("BLUR"));
        Assert.Contains("clip=DisAppearing", Show("Buying4.99"));
        Assert.Contains("playing=False", Show("partVIP"));
        Run("tap 960 100", "wait 0.4");
        Assert.Contains("Dynamic", Show("Player"));
    }

    [Theory]
    [InlineData("buy", "BYfirst", "BYsecond")]
    [InlineData("Buying4.99", "BBfirst", "BBsecond")]
    [InlineData("settings", "Bfirst", "Bsecond")]
    [InlineData("cancel", "Bfirst", "CancelDis")]
    public void ButtonTintsAndPlaysClipsOnPressAndRelease(string button, string press, string release)
    {
        // The button's world position becomes a screen point so that the press and the release
        // land on it. Each is taken up by its own Engine frame.
        var at = Camera.main.WorldToScreenPoint(GameObject.Find(button).transform.position);
        Input.Set(at, true, false);
        Engine.Frame();
        Assert.Contains($"clip={press}", Show(button));
        // A pressed button is tinted to 0.9 grey, and the release brings it back to white.
        Assert.Contains("color=RGBA(0.9, 0.9, 0.9, 1)", Show(button));
        Input.Set(at, false, true);
        Engine.Frame();
        Assert.Contains($"clip={release}", Show(button));
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show(button));
    }
}
