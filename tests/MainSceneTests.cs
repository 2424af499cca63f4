/*
 * Drives the main scene with text commands and checks a run from start to death: a tap low on the
 * screen starts it, hooks on platforms score and pay coins, and a death opens a screen with revive
 * and restart. Taps at 960 540 hit the centre of the 1920 by 1080 screen, and "move x y" puts the
 * ball at a world point. Saved values are read back through Pref. Ad results and network state are
 * set on statics before the tap that meets them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MainSceneTests : GameTest
{
    [Fact]
    public void TapBelowPointStartsRun()
    {
        // 960 100 is the bottom centre of the screen, and right after the tap the ball is still
        // Kinematic.
        Run("tap 960 100");
        Assert.Contains("clip=DisAppearing", Show("shop"));
        Assert.Contains("clip=StartScore", Show("score"));
        Assert.Contains("Kinematic", Show("Player"));
        Run("wait 0.3");
        Assert.Contains("Dynamic", Show("Player"));
        Assert.Contains("active=True", Show("Menu"));
        Run("wait 0.2");
        // At 0.3 s the ball is Dynamic and the menu is still shown; by 0.5 s the ball has dropped
        // below y 8 and the menu is hidden.
        Assert.True(Position("Player").y < 8);
        Assert.Contains("active=False", Show("Menu"));
    }

    [Theory]
    [InlineData("shop", "cancel")]
    [InlineData("settings", "SettingsCancel")]
    [InlineData("premium", "BuyingCancel")]
    public void OverlayButtonDoesNotStartRunUntilClosed(string button, string cancel)
    {
        // The tap that opens an overlay must not start the run, so the ball is still Kinematic
        // after 0.5 s.
        Run("tap " + button, "wait 0.5");
        Assert.Contains("Kinematic", Show("Player"));
        Run("tap " + cancel, "tap 960 100", "wait 0.4");
        Assert.Contains("Dynamic", Show("Player"));
    }

    [Fact]
    public void ScoreCountsTenUnitsAndBestFollows()
    {
        // TopScore 3 is saved before the relaunch. At x 25 the score and best are both 3, and at x
        // 45 a score of 5 lifts best and the saved TopScore to 5.
        PlayerPrefs.SetInt("TopScore", 3);
        Start();
        StartRun();
        string status = Run("move 25 8", "wait 0.1");
        Assert.Contains("score=3 best=3", status);
        status = Run("move 45 8", "wait 0.1");
        Assert.Contains("score=5 best=5", status);
        Assert.Equal("5", Pref("TopScore"));
    }

    [Fact]
    public void HookScoresOnceAndPerfectPaysCoin()
    {
        StartRun();
        // A centre tap with the ball at (7.5, 9) hooks the first small platform and turns it
        // green, and the status then shows score 3. After a release, hooking that platform again
        // leaves the score at 3.
        Run("move 7.5 9", "tap 960 540");
        Assert.Contains("color=RGBA(0, 1, 0, 1)", Show("PlatformSmall(Clone)"));
        Assert.NotNull(First("Hook(Clone)"));
        Assert.Contains("score=3", Run("wait 0.1"));
        Run("tap 960 540", "wait 0.1");
        Assert.Null(First("Hook(Clone)"));
        Run("move 7.5 9", "tap 960 540");
        Assert.Contains("score=3", Run("tap 960 540"));

        // Hooked from x 18.5, the next platform is within its perfect ring: the score goes from 3
        // to 7 and one coin is saved.
        Run("move 18.5 9", "tap 960 540");
        string status = Run("wait 0.1");
        Assert.Contains("perfect=PERFECT X1", status);
        Assert.Contains("score=7", status);
        Assert.Equal("1", Pref("Coins"));
    }

    // The perfect ring of each size, both ends excluded: Small 1.1 to 1.6, Middle 1.3 to 2, Big 2 to 3.
    [Theory]
    [InlineData("PlatformSmall", 1.0f, false)]
    [InlineData("PlatformSmall", 1.35f, true)]
    [InlineData("PlatformSmall", 1.7f, false)]
    [InlineData("PlatformMiddle", 1.2f, false)]
    [InlineData("PlatformMiddle", 1.65f, true)]
    [InlineData("PlatformMiddle", 2.1f, false)]
    [InlineData("PlatformBig", 1.9f, false)]
    [InlineData("PlatformBig", 2.5f, true)]
    [InlineData("PlatformBig", 3.1f, false)]
    public void PerfectRingOfEachPlatformSize(string platform, float distance, bool perfect)
    {
        StartRun();
        var at = First(platform).transform.position;
        // The ball goes distance units left of the platform's centre, at the platform's height,
        // before the centre tap.
        MoveTo(at, -distance);
        string status = Run("tap 960 540");
        Assert.Contains("color=RGBA(0, 1, 0, 1)", Show(platform + "(Clone)"));
        Assert.Equal(perfect, status.Contains("perfect=PERFECT"));
    }

    [Fact]
    public void ThreePerfectHooksTurnFireModeOnAndNextPlainHookEndsIt()
    {
        StartRun();
        // Each pair of centre taps hooks and then releases. Two perfect hooks leave the ball
        // white, and the third turns it red and swaps the backgrounds.
        Run("move 6.65 9", "tap 960 540", "tap 960 540");
        Run("move 18.35 9", "tap 960 540", "tap 960 540");
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("Player"));
        Run("move 31.5 9", "tap 960 540", "tap 960 540");
        Assert.Contains("color=RGBA(1, 0.4, 0.4, 1)", Show("Player"));
        Assert.Contains("clip=checkAppearing", Show("fireback0"));
        Assert.Contains("clip=checkDisAppearing", Show("mainback0"));

        // A hook at the exact centre of the first platform at or right of x 40 lies inside every
        // perfect ring, so it is plain. It ends fire mode and pays BONUS +3, which brings the
        // coins to 6.
        MoveTo(First("Platform", 40).transform.position);
        string status = Run("tap 960 540");
        Assert.Contains("bonus=BONUS +3", status);
        Assert.Equal("6", Pref("Coins"));
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("Player"));
    }

    [Fact]
    public void HookPastTwentyFivePaysFirstBonus()
    {
        StartRun();
        // After the ball reaches (250, 30), a hook on the first platform there pays BONUS +2 and
        // saves 2 coins.
        Run("move 250 30", "wait 0.5");
        MoveTo(First("Platform", 250).transform.position);
        string status = Run("tap 960 540");
        Assert.Contains("bonus=BONUS +2", status);
        Assert.Equal("2", Pref("Coins"));
    }

    [Fact]
    public void CoinTouchSavesOneAndGoes()
    {
        StartRun();
        string status = Run("move -8 12", "wait 0.1");
        Assert.Contains("coins=1", status);
        Assert.Equal("1", Pref("Coins"));
        Assert.Null(First("Coin(Clone)"));
    }

    [Fact]
    public void HazardOpensDeathScreen()
    {
        StartRun();
        // The hazard at (-16, 12) deactivates the ball at once, and the death screen's clips play
        // half a second later.
        Run("move -16 12", "wait 0.1");
        Assert.Contains("active=False", Show("Player"));
        Run("wait 0.5");
        Assert.Contains("clip=Restart", Show("restart"));
        Assert.Contains("clip=StartScore", Show("ScoreT"));
        Assert.Contains("clip=Revive", Show("revive"));
        Assert.Contains("clip=blurDF", Show("BLUR"));
    }

    [Fact]
    public void FallBelowTenOpensDeathScreenAtOnce()
    {
        StartRun();
        // At y -9 the ball is still alive after 0.05 s, while Die's y -11 ends the run within its
        // 0.1 s wait.
        Run("move 0 -9", "wait 0.05");
        Assert.Contains("active=True", Show("Player"));
        Die();
        Assert.Contains("active=False", Show("Player"));
        Assert.Contains("clip=Restart", Show("restart"));
    }

    [Fact]
    public void ReviveAfterAdPutsBallAboveNearestPlatformOncePerRun()
    {
        StartRun();
        Die();
        string output = Run("tap revive");
        Assert.Contains("[ad] rewardedVideo: Finished", output);
        var ball = Position("Player");
        Assert.Contains("active=True", Show("Player"));
        // The revived ball sits at x 6 to 7 and y 14. A second death in the same run gets neither
        // an ad nor a revive.
        Assert.InRange(ball.x, 6, 7);
        Assert.Equal(14, ball.y, 2);
        Assert.Contains("clip=Close", Show("restart"));
        Assert.Contains("clip=blurUF", Show("BLUR"));
        Assert.Contains("active=False", Show("revive"));

        Die();
        Assert.Contains("clip=Restart", Show("restart"));
        Assert.DoesNotContain("[ad]", Run("tap revive"));
        Assert.Contains("active=False", Show("Player"));
    }

    [Fact]
    public void ReviveWithVipNeedsNoAd()
    {
        // BuyVip leaves the premium panel open, so it is closed before the run starts.
        BuyVip();
        Run("tap BuyingCancel");
        StartRun();
        Die();
        Assert.DoesNotContain("[ad]", Run("tap revive"));
        Assert.Contains("active=True", Show("Player"));
    }

    [Fact]
    public void ReviveWithoutNetworkOrAfterSkippedAdDoesNothing()
    {
        StartRun();
        Die();
        // Without network no ad is shown. With the network back, a skipped ad is shown but revives
        // nothing, and the music is playing afterwards.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.DoesNotContain("[ad]", Run("tap revive"));
        Assert.Contains("active=False", Show("Player"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Advertisement.NextResult = ShowResult.Skipped;
        Assert.Contains("[ad] rewardedVideo: Skipped", Run("tap revive"));
        Assert.Contains("active=False", Show("Player"));
        Assert.Contains("playing=True", Show("music"));
    }

    [Fact]
    public void RestartReloadsSceneKeepingBest()
    {
        StartRun();
        // The run to x 35 gives a best of 4, which is still shown after the reload.
        Run("move 35 8", "wait 0.1");
        Die();
        string output = Run("tap restart");
        Assert.Contains("[scene] Scene loaded", output);
        Assert.Contains("score=0 best=4", output);
        Assert.Contains("Kinematic", Show("Player"));
    }

    // Three plain restarts count up; the next one with a score of 20 or more shows the ad first.
    void RestartThreeTimesThenScoreTwenty()
    {
        for (int i = 0; i < 3; i++) { StartRun(); Die(); Assert.DoesNotContain("[ad]", Run("tap restart")); }
        StartRun();
        Run("move 205 30", "wait 0.4");
        Die();
    }

    [Theory]
    [InlineData(ShowResult.Finished)]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void ThirdCountedRestartShowsAdAndEveryAnswerRestarts(ShowResult answer)
    {
        RestartThreeTimesThenScoreTwenty();
        Advertisement.NextResult = answer;
        string output = Run("tap restart");
        Assert.Contains("[ad] video: " + answer, output);
        Assert.Contains("[scene] Scene loaded", output);
    }

    [Fact]
    public void RestartWithVipSkipsAd()
    {
        BuyVip();
        Run("tap BuyingCancel");
        RestartThreeTimesThenScoreTwenty();
        string output = Run("tap restart");
        Assert.DoesNotContain("[ad]", output);
        Assert.Contains("[scene] Scene loaded", output);
    }

    [Fact]
    public void PauseAboveLeftOfPointAndResumeBelowRight()
    {
        StartRun();
        // With the ball at (0, 8) after 7.2 s, a centre tap shows no pause text. The upper-left
        // tap at 100 1040 pauses: it sets timeScale to 0, stops the music and freezes the ball's
        // height.
        Hold(7.2f);
        Run("move 0 8", "tap 960 540");
        Assert.Contains("active=False", Show("taptocontinue"));
        string status = Run("tap 100 1040");
        Assert.Contains("taptocontinue=tap to continue", status);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("playing=False", Show("music"));
        float y = Position("Player").y;
        Run("wait 1");
        Assert.Equal(y, Position("Player").y);
        // A lower-left tap at 100 100 does not resume; the lower-right one at 1800 100 restores
        // timeScale 1 and the music.
        Run("tap 100 100");
        Assert.Contains("taptocontinue=tap to continue", Run("wait 0.1"));
        Run("tap 1800 100");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("active=False", Show("taptocontinue"));
        Assert.Contains("playing=True", Show("music"));
    }
}
