/*
 * xUnit tests drive the game through Run, whose string commands move the ball, wait and tap, and
 * then check the active scene, the spawned objects, UI colours and music state. PortalPast holds
 * the ball until the score reaches a threshold and moves it past the spawn point. It then checks
 * that exactly one portal appears and that entering it changes the scene between 1.1 and 1.3
 * seconds later. Calls chain: each PortalPast starts in whatever scene the previous one loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StageTests : GameTest
{
    // Past the threshold the spawner places one portal; the ball in it loads the next scene 1.2 s later.
    void PortalPast(int threshold, string next)
    {
        // A point a frame: the score reaches the threshold, and the spawner catches up.
        Hold(threshold / 60f + 0.5f, threshold * 10 - 5, 30);
        // Worked example for threshold 40: the hold keeps the ball at x 395, and the move then
        // takes it to x 500, past the spawn point.
        Assert.Null(First("Portal(Clone)"));
        Run($"move {threshold * 10 + 100} 30", "wait 0.5");
        var portal = First("Portal(Clone)");
        Assert.NotNull(portal);
        // Single fails if the spawner places a second portal as well as if it places none.
        Assert.Single(Engine.Objects, o => o.name == "Portal(Clone)");
        MoveTo(portal.transform.position);
        Run("wait 1.1");
        // The two waits bracket the 1.2 s delay: still the old scene at 1.1 s, the new one by 1.3
        // s.
        Assert.NotEqual(next, Scene);
        Run("wait 0.2");
        Assert.Equal(next, Scene);
        // This extra wait runs before the next chained call or the caller's own checks.
        Run("wait 1.1");
    }

    [Fact]
    public void OpeningPortalPastFortyLoadsSceneEasy()
    {
        StartRun();
        PortalPast(40, "SceneEasy");
        Assert.NotNull(First("Generator")?.GetComponent<GenEasy>());
    }

    [Fact]
    public void EachStagePortalLeadsToTheNextWithVip()
    {
        BuyVip();
        Run("tap BuyingCancel");
        StartRun();
        PortalPast(40, "SceneEasy");
        PortalPast(80, "SceneNormal");
        PortalPast(140, "SceneHard");
        // In SceneHard the threshold is 100, after 140 in SceneNormal, so thresholds are not
        // increasing.
        PortalPast(100, "SceneMaster");
        PortalPast(150, "SceneImpossible");
    }

    [Fact]
    public void SceneHardHasNoPortalWithoutVip()
    {
        GoToHard();
        // x 1015 and 1215 cover the 1000–1100 range where the SceneHard portal appears when VIP is
        // owned.
        Run("wait 1", "move 1015 30", "wait 2", "move 1215 30", "wait 2");
        Assert.Null(First("Portal(Clone)"));
        Assert.NotNull(First("Platform", 1200));
    }

    [Fact]
    public void SpawnsAheadAndRemovesBehind()
    {
        StartRun();
        Assert.NotNull(First("PlatformSmall"));
        Assert.Null(First("Platform", 47));
        Run("move 100 30", "wait 0.5");
        Assert.NotNull(First("Platform", 110));
        // With the ball at x 100, no platform may remain more than 25 units behind it.
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("Platform") && o.transform.position.x < 75);
    }

    [Fact]
    public void HardButtonPlaysAdThenLoadsSceneHardWithHardMusic()
    {
        StartRun();
        Run("move 0 8", "tap 100 1040", "wait 0.1");
        Assert.Equal("Scene", Scene);
        Hold(1.6f);
        Assert.Contains("RGBA(1, 1, 1, 1)", Show("hardlevels"));
        // With no ad ready, the tap must neither show an ad nor free the player or stop the music.
        Advertisement.Ready = false;
        Assert.DoesNotContain("[ad]", Run("tap 100 1040"));
        Assert.Contains("constraints=None", Show("Player"));
        Assert.Contains("playing=True", Show("music"));
        Advertisement.Ready = true;
        string output = Run("tap 100 1040", "wait 0.1");
        Assert.Contains("[ad] rewardedVideo: Finished", output);
        Assert.Equal("SceneHard", Scene);
        Assert.Contains("clip=musicHard playing=True", Show("music"));
    }

    [Fact]
    public void HardButtonHidesAfterFiveSeconds()
    {
        StartRun();
        // 7.2 s is past the five-second window, so the button is transparent and tapping its spot
        // keeps the current scene.
        Hold(7.2f);
        Assert.Contains("RGBA(1, 1, 1, 0)", Show("hardlevels"));
        Run("move 0 8", "tap 100 1040", "wait 0.1");
        Assert.Equal("Scene", Scene);
    }

    [Fact]
    public void WithVipMasterButtonLoadsSceneMaster()
    {
        BuyVip();
        Run("tap BuyingCancel");
        StartRun();
        Hold(1.8f);
        // With VIP, the master button replaces the hard one at the same tap point and loads
        // without an ad.
        Assert.Contains("RGBA(1, 1, 1, 0)", Show("hardlevels"));
        Assert.Contains("RGBA(1, 1, 1, 1)", Show("masterlevels"));
        string output = Run("tap 100 1040", "wait 0.1");
        Assert.DoesNotContain("[ad]", output);
        Assert.Equal("SceneMaster", Scene);
    }

    [Fact]
    public void RotatingPlatformStopsWhenHooked()
    {
        GoToHard();
        Run("move 300 30", "wait 0.5");
        var platform = First("RotatePlatform", 290);
        Assert.NotNull(platform);
        var before = platform.transform.position;
        Run("wait 0.1");
        Assert.NotEqual(before, platform.transform.position);
        MoveTo(platform.transform.position);
        Run("tap 960 540");
        Assert.True(platform.GetComponent<RotateUp>().stopped);
        before = platform.transform.position;
        Run("wait 0.5");
        // Once hooked, the platform's position stays fixed over half a second.
        Assert.Equal(before, platform.transform.position);
    }

    [Fact]
    public void MusicLastsAcrossScenesAndHardTrackEndsOnRestart()
    {
        GoToHard();
        Run("wait 0.1");
        // After the scene load there is still exactly one music object.
        Assert.Single(GameObject.FindGameObjectsWithTag("music"));
        Assert.Contains("clip=musicHard", Show("music"));
        Die();
        Run("wait 0.1", "tap restart", "wait 0.1");
        Assert.Equal("Scene", Scene);
        Assert.Single(GameObject.FindGameObjectsWithTag("music"));
        Assert.Contains("clip=music1 playing=True", Show("music"));
    }

    [Fact]
    public void SceneryMoves()
    {
        var title = Position("title");
        Run("wait 0.1");
        Assert.NotEqual(title, Position("title"));
        var hazard = First("Hazard").transform;
        Assert.True(hazard.rotation.z < 0);
        StartRun();
        Assert.Equal(-40, Position("mainback0").x);
        Run("move 35 30", "wait 0.1");
        // Tiles jump 120 units: mainback0 goes from −40 to 80 once the ball reaches x 35.
        Assert.Equal(80, Position("mainback0").x);
        Run("move 75 30", "wait 0.1");
        Assert.Equal(120, Position("mainback1").x);

        GoToHard();
        Run("wait 0.5");
        var v = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity;
        Assert.True(v.x > 5 && v.y > 0);
        Run("wait 1", "move 0 8", "wait 0.5");
        // In SceneHard the player moves right and up without input, and x velocity is zero after
        // the move to x 0.
        Assert.Equal(0, GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x);
    }
}
