using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CalsaLio.API;
using Host;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Game.Customisation;
using Planes.Game.Landing;
using Planes.Game.Score;
using Planes.Levels;
using Planes.Save;
using Planes.Trajectory;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RuleKit;

public class RuleGameplayTests : RuleTest
{
    private readonly HashSet<Aircraft> routed = new HashSet<Aircraft>();

    private static bool OnScreen(Aircraft a) => Mathf.Abs(a.transform.position.x) < 2.2f && Mathf.Abs(a.transform.position.y) < 4.2f;

    // The next plane in view that has no path yet, and its driver name ("plane2").
    private (Aircraft, string) NextPlane()
    {
        Assert.True(Player.Until(() => Player.Aircrafts().Any(a => !a.IsLanding && !routed.Contains(a) && OnScreen(a)), 15));
        var free = Player.Aircrafts().Where(a => !a.IsLanding).ToList();
        var plane = free.First(a => !routed.Contains(a) && OnScreen(a));
        routed.Add(plane);
        return (plane, "plane" + (free.IndexOf(plane) + 1));
    }

    private void LandNext() => Assert.True(Player.Land(NextPlane().Item2));

    private static string Text(string name) => Player.Find(name).GetComponent<Text>().text;

    // Levels past the data list reuse its last entry with their own number; layouts wrap around the list.
    [Fact]
    public void LevelData_ClampedAndLayoutsWrapAround()
    {
        BootPastTutorial(levelIndex: 10);                     // 4 data entries, 4 layouts
        var level = Core.Game.LevelController.LvlData;
        Assert.Equal(11, level.LevelNumber);
        Assert.Equal((3, EnvironmentType.Desert), (level.AircraftsToLandCount, level.EnvironmentType));   // entry 3
        Assert.Equal(8, level.LevelBonus);                    // (3 + 11) / 2 + 0.5
        Assert.Equal(new Vector2(1.2f, -2.2f), (Vector2)Player.Find("BigStrip").transform.position);       // layout 10 - 4 - 4 = 2
        Assert.Contains("11", Text("LevelText"));
    }

    // A finished level adds its planes and bonus to the overall score; a failed one only its planes.
    [Fact]
    public void Score_LevelBonusOnlyForAFinishedLevel()
    {
        BootPastTutorial();                                    // level 2: 2 planes, bonus round(2.5) = 2
        Play();
        LandNext();
        LandNext();
        Assert.True(Player.Until(() => Player.Find("LevelFinishedView") != null, 20));
        Player.Wait(1);
        Assert.Equal(("2", "2", "+ 4"), (Text("Planes"), Text("Bonus"), Text("Total")));
        Assert.Equal(4, HApi.Gameplay.GetBestScore());
        Assert.Equal(4, HApi.Gameplay.GetCustomSave<PlanesSave>().OverallScore);
        Assert.Equal(2, HApi.Gameplay.GetCustomSave<PlanesSave>().CurrentLevelIndex);

        Assert.True(Player.Until(() => Player.Ready("NextLevelButton"), 2));
        Player.Click("NextLevelButton");                      // level 3, after the travel map
        routed.Clear();                                       // planes come back from the pool
        Assert.True(Player.Until(() => Core.Instance.IsInGameplay, 10));
        LandNext();
        Assert.True(Player.Until(() => ScoreController.LevelScore == 1, 20));
        Set(HApi.Utils.GetConfig<CalsaLio.Ads.API.Data.ContinueAdConfig>(), "isAdEnabled", false);   // no continue offer
        Crash();
        Assert.True(Player.Until(() => Player.Find("LevelFailedView") != null, 2));
        Player.Wait(1);
        Assert.Equal(5, HApi.Gameplay.GetCustomSave<PlanesSave>().OverallScore);
        Assert.Equal(5, HApi.Gameplay.GetBestScore());
    }

    // A plane follows a drawn path at its speed and lands only on a path into its strip's approach end, once the
    // rest of the path is shorter than its landing distance; the landing scores when the path ends.
    [Fact]
    public void Path_FollowedAtSpeed_LandingWithinLandingDistance()
    {
        BootPastTutorial();
        Set(Core.CustomConfig, "spawnInterval", 100f);        // one plane in the air
        Play();
        var (plane, name) = NextPlane();
        var path = plane.GetComponentInChildren<AirPath>();
        Vector2 to = plane.transform.position.x < 0 ? new Vector2(1.5f, -0.6f) : new Vector2(-1.5f, -0.6f);   // clear of the strips
        Player.Down(name);
        Player.Move(to.x, to.y);
        Player.Up();
        Assert.True(path.Exists);
        float speed = Core.CustomConfig.GetAircraftByType(plane.TargetStripType).PilotData.Speed * Core.Game.LevelController.LvlData.FlightSpeedFactor;
        float before = path.DistanceToEnd;
        Player.Wait(1);
        Assert.InRange(before - path.DistanceToEnd, speed * 0.9f, speed * 1.1f);
        // follows the path to its end; how close it came to `target` on the way
        float Closest(Vector2 target)
        {
            float closest = 9;
            Assert.True(Player.Until(() =>
            {
                closest = Mathf.Min(closest, Vector2.Distance(plane.transform.position, target));
                return !path.Exists;
            }, 15));
            return closest;
        }
        float closest = Closest(to);
        Assert.True(closest < 0.2f, "closest " + closest);     // it went along the path to its end
        Assert.False(plane.IsLanding);                         // no strip at the end: flies on
        Assert.Equal(0, ScoreController.LevelScore);

        // a path into its strip from the far end (round the side, then in past the End light) does not snap
        string Name() => "plane" + (Player.Aircrafts().Where(a => !a.IsLanding).ToList().IndexOf(plane) + 1);
        Assert.True(Player.Until(() => OnScreen(plane), 10));
        var strip = Object.FindObjectsOfType<LandingStrip>().First(s => s.Type == plane.TargetStripType).transform;
        Vector3 aside = strip.right * (strip.position.x > 0 ? -1.2f : 1.2f), far = strip.Find("End").position + strip.up * 0.8f;
        Vector3 beside = plane.transform.position + aside, side = far + aside;
        Player.Down(Name());
        Player.Move(beside.x, beside.y);
        Player.Move(side.x, side.y);
        Player.Move(far.x, far.y);
        Player.Move(strip.position.x, strip.position.y);
        Player.Up();
        Assert.True(path.Exists);
        closest = Closest(strip.position);
        Assert.True(closest < 0.2f, "closest " + closest);
        Player.Wait(1.5f);                                     // flies on, out of the strip's zone
        Assert.False(plane.IsLanding);
        Assert.Equal(0, ScoreController.LevelScore);
        Assert.True(Player.Land(Name()));
        float left = -1;
        Assert.True(Player.Until(() => { left = path.DistanceToEnd; return plane.IsLanding; }, 15));
        Assert.InRange(left, 0.01f, 1f);                       // landing distance 1, before the path's end
        Assert.Equal(0, ScoreController.LevelScore);
        Assert.True(Player.Until(() => ScoreController.LevelScore == 1, 5));
    }

    // A helipad has no approach end: a helicopter's path into it from above snaps and the helicopter lands.
    [Fact]
    public void Helipad_TakesHelicopterFromAbove()
    {
        BootPastTutorial();
        var categories = (List<CustomisationController.AircraftCategory>)typeof(CustomisationController)
            .GetField("categories", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CustomisationController.Instance);
        categories.RemoveAll(c => c.stripType != LandStripType.Hellicopter);   // only helicopters come
        Play();
        var (heli, name) = NextPlane();
        var pad = Object.FindObjectsOfType<LandingStrip>().First(s => s.Type == LandStripType.Hellicopter).transform.position;
        float side = pad.x + (pad.x < 0 ? 1.2f : -1.2f);      // round the side, then down onto the pad
        Player.Down(name);
        Player.Move(side, pad.y + 0.8f);
        Player.Move(pad.x, pad.y + 0.8f);
        Player.Move(pad.x, pad.y);
        Player.Up();
        Assert.True(Player.Until(() => heli.IsLanding, 30));
    }

    // A continue in the tutorial brings its crashed planes back from the pool at their spawn points, off screen.
    [Fact]
    public void TutorialContinue_PlanesComeBackFromTheSides()
    {
        Player.Boot();
        Assert.True(Player.Click("PlayButton"));
        LandNext();
        Assert.True(Player.Until(() => ScoreController.LevelScore == 1, 15));
        Assert.True(Player.Until(() => Player.Aircrafts().Count(a => !a.IsLanding && OnScreen(a)) == 2, 10));
        Vector2 p1 = Player.Find("plane1").transform.position, p2 = Player.Find("plane2").transform.position;
        foreach (var (plane, to) in new[] { ("plane1", p2 + (p2 - p1).normalized), ("plane2", p1 + (p1 - p2).normalized) })
        {
            Player.Down(plane);
            Player.Move(to.x, to.y);
            Player.Up();
        }
        Assert.True(Player.Until(() => !Core.Instance.IsInGameplay, 10));   // they crash on their paths
        Assert.True(Player.Until(() => Player.Ready("ContinueButton"), 3));
        Assert.True(Player.Click("ContinueButton"));
        Assert.True(Player.Until(() => Core.Instance.IsInGameplay, 2));
        Assert.True(Player.Until(() => Player.Aircrafts().Count == 2, 3));
        Player.Frames(2);
        Assert.All(Player.Aircrafts(), a => Assert.False(OnScreen(a)));
        Assert.True(Player.Until(() => Player.Aircrafts().All(OnScreen), 5));
        Assert.True(Player.Land("plane1"));
        Assert.True(Player.Land("plane2"));
        Assert.True(Player.Until(() => Player.Find("LevelFinishedView") != null, 15));
    }

    // Tiers come from the config, a tier of 0 is dropped; the button wraps round; a level end resets to the first.
    [Fact]
    public void SpeedTiers_ZeroTierDropped_CycleWrapsAndResetsAtLevelEnd()
    {
        BootPastTutorial(before: () => Core.CustomConfig.SpeedTiers[1] = 0);   // [1, 0, 2], read when the level loads
        Play();
        var seen = new List<float>();
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Player.Until(() => Player.Ready("SpeedButton"), 2));
            Player.Click("SpeedButton");
            seen.Add(Time.timeScale);
        }
        Assert.Equal(new[] { 2f, 1f, 2f }, seen);
        Set(HApi.Utils.GetConfig<CalsaLio.Ads.API.Data.ContinueAdConfig>(), "isAdEnabled", false);
        Crash();
        Assert.Equal(1f, Time.timeScale);
    }
}
