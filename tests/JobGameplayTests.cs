// Jobs 2-10, 21-23, 25 (JOBS.md): the level itself, played through the host's driver.
using System.Linq;
using CalsaLio.Ads.API.Data;
using CalsaLio.API;
using Host;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Game.Aircrafts.Collisions;
using Planes.Game.Landing;
using Planes.Game.Score;
using UnityEngine;
using Xunit;
using static Host.B;

public class JobGameplayTests
{
    /// <summary>
    /// Maps a strip type to the name used in screen lines; any type other than PlaneBig and
    /// PlaneSmall counts as the helipad.
    /// </summary>
    private static string StripName(LandStripType t) =>
        t == LandStripType.PlaneBig ? "BigStrip" : t == LandStripType.PlaneSmall ? "SmallStrip" : "Helipad";

    /// <summary>
    /// First throws when no line matches, so a strip missing from the screen fails the test. The
    /// trailing space stops a name from matching a longer strip name that starts with it.
    /// </summary>
    private static string StripLine(LandStripType t) =>
        Player.Screen().Split('\n').First(l => l.StartsWith("strip " + StripName(t) + " "));

    [Fact] // job 2
    public void PlayButton_StartsLevel_PauseButtonShowsAndPlanesSpawnAtSides()
    {
        Play.Boot();
        // The pause button must not be usable on the menu, only after Start.
        Assert.False(Player.Ready("PauseButton"));
        Play.Start();
        Assert.True(Core.Instance.IsInGameplay);
        Assert.True(Player.Until(() => Player.Ready("PauseButton"), 2));
        Assert.True(Player.Until(() => Player.Aircrafts().Count > 0, 5));
        var plane = Player.Aircrafts()[0];
        // Play.OnScreen treats |x| < 2.4 and |y| < 4.5 as visible, so the first plane must begin
        // outside that box.
        Assert.False(Play.OnScreen(plane));   // comes in from a screen side
        var strips = Object.FindObjectsOfType<LandingStrip>().Select(s => s.Type);
        // The plane's target strip type has to exist in the scene, otherwise the plane could never
        // land.
        Assert.Contains(plane.TargetStripType, strips);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 3
    public void DraggingFromPlane_DrawsPathThePlaneFollows_AndLightsItsStrip()
    {
        Play.Boot();
        Play.Start();
        string name = Play.Next();
        var plane = Player.Find(name).GetComponent<Aircraft>();
        // The target sits across the centre line: a plane at x > 0 is led to x −1.5, and a plane
        // at x ≤ 0 to 1.5.
        var target = new Vector2(plane.transform.position.x > 0 ? -1.5f : 1.5f, 0f);
        Player.Down(name);
        // Halfway through the drag, before release, the plane's strip line must already show its
        // indicator and lights.
        Player.Move((plane.transform.position.x + target.x) / 2, 0.5f);
        Assert.Contains("indicator", StripLine(plane.TargetStripType));
        Assert.Contains("lights", StripLine(plane.TargetStripType));
        Player.Move(target.x, target.y);
        Player.Up();
        // After release the plane must come within 0.3 of the path's end, which shows it follows
        // the drawn path.
        Assert.True(Player.Until(() => Vector2.Distance(plane.transform.position, target) < 0.3f, 10));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 4
    public void PathIntoMatchingStrip_LandsPlane_ScoresAndPlaysScoreSound()
    {
        Play.Boot();
        Play.Start();
        string name = Play.Next();
        var plane = Player.Find(name).GetComponent<Aircraft>();
        // The scale is recorded before landing so that the shrink during landing can be checked.
        var scale = plane.transform.localScale.x;
        Assert.True(Player.Land(name));
        Assert.True(Player.Until(() => plane.IsLanding, 10));
        Assert.True(Player.Until(() => ScoreController.LevelScore == 1, 10));
        Assert.True(plane.transform.localScale.x < scale);
        // The score sound's name is built from the strip type; for example, a PlaneSmall plane
        // must play snd_SmallPlaneScore.
        string type = plane.TargetStripType == LandStripType.PlaneBig ? "BigPlane" : plane.TargetStripType == LandStripType.PlaneSmall ? "SmallPlane" : "Heli";
        Assert.True(Play.Played($"snd_{type}Score"));
        // At level index 1 the level holds two planes, so one landing reads 1/2.
        Assert.Contains("landed 1/2", Player.Screen());
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 5
    public void LandingAllPlanes_FinishesLevel_SavesScore_NextLevelTravelsTheMap()
    {
        Play.Boot();
        Play.Start();
        Play.LandNext();
        Play.LandNext();
        Assert.True(Player.Until(() => Player.Find("LevelFinishedView") != null, 5));
        // Two seconds let the results screen finish filling in before its text is read.
        Player.Wait(2);
        string screen = Player.Screen();
        Assert.Contains("Planes: \"2\"", screen);
        Assert.Contains("Level: \"2\"", screen);
        int total = Play.Save.OverallScore;
        Assert.True(total > 2);   // planes + level bonus
        Assert.Contains($"Total: \"+ {total}\"", screen);
        // The overall score from the save is also what must be written as the best score.
        Assert.Equal(total, PlayerPrefs.GetInt("CalsaLio.Game.BestScore"));
        // The speed button shows as off on the results screen.
        Assert.Contains("[SpeedButton (off)]", screen);
        Assert.True(Player.Click("NextLevelButton"));
        Assert.NotNull(Player.Find("Map"));   // level index 2 is in a new environment
        // The test waits for the map to close and gameplay to resume before checking the ad and
        // the saved index.
        Assert.True(Player.Until(() => Player.Find("Map") == null && Core.Instance.IsInGameplay, 10));
        Assert.Equal(AdPlacement.Restart, SdkMgr.LastShown);   // the new-level interstitial gate: > 5 s and a level done
        Assert.Equal(2, Play.Save.CurrentLevelIndex);
        // The saved index is 2 while the level text shows 3, so the displayed number is the index
        // plus one.
        Assert.Contains("LevelText: \"机场 3\"", Player.Screen());
        Assert.True(Player.Until(() => Player.Ready("SpeedButton"), 2));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 6
    public void PlanesTouching_LosesGame_OffersContinue_SkipEndsGame()
    {
        Play.Boot();
        Play.Start();
        Play.Crash();
        // A crash must vibrate exactly once and play the crash sound.
        Assert.Equal(1, Handheld.VibrateCount);
        Assert.True(Play.Played("snd_Crash"));
        // Positions are captured once the game is lost. While the continue and skip buttons come
        // up, no plane may drift more than 0.2, so play is frozen during the offer.
        var positions = Player.Aircrafts().Select(a => (Vector2)a.transform.position).ToList();
        Assert.True(Player.Until(() => Player.Ready("ContinueButton"), 3));
        Assert.True(Player.Until(() => Player.Ready("SkipContinueButton"), 4));
        Assert.All(Player.Aircrafts().Zip(positions), p => Assert.True(Vector2.Distance(p.First.transform.position, p.Second) < 0.2f));
        Assert.True(Player.Click("SkipContinueButton"));
        Assert.True(Player.Until(() => Player.Find("LevelFailedView") != null, 2));
        // Play.Boot seeds no games-played count, so the one finished game makes it 1.
        Assert.Equal(1, HApi.Utils.GetGamesPlayedCount());
        Assert.True(Player.Until(() => Player.Ready("ReplayButton"), 3));
        // After skipping, the continue offer must not return on the failed screen.
        Assert.Null(Player.Find("ContinueButton"));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 7
    public void ContinueAfterCrash_ShowsRewardedAd_ThenGameplayResumes()
    {
        Play.Boot();
        Play.Start();
        Play.Crash();
        Assert.True(Player.Until(() => Player.Ready("ContinueButton"), 3));
        Assert.True(Player.Click("ContinueButton"));
        // Clicking continue must show the Continue rewarded placement before gameplay resumes.
        Assert.Equal(AdPlacement.Continue, SdkMgr.LastShown);
        Assert.True(Player.Until(() => Core.Instance.IsInGameplay, 2));
        // The level score is 0 after continuing, since nothing landed before the crash.
        Assert.Equal(0, ScoreController.LevelScore);
        Assert.True(Player.Until(() => Player.Find("ContinueButton") == null, 1));
        Assert.Null(Player.Find("LevelFailedView"));
        Assert.True(Player.Until(() => Player.Aircrafts().Count > 0, 5));
        var plane = Player.Aircrafts()[0];
        var at = plane.transform.position;
        Player.Wait(1);
        // One second after resuming, a plane must have moved more than 0.3, so planes are not left
        // frozen.
        Assert.True(Vector2.Distance(at, plane.transform.position) > 0.3f);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 8
    public void PauseAndFocusLoss_FreezePlanes_ResumeMovesThemAgain()
    {
        Play.Boot();
        Play.Start();
        var plane = Player.Find(Play.Next()).transform;
        Assert.True(Player.Until(() => Player.Ready("PauseButton"), 2));
        Player.Click("PauseButton");
        var at = plane.position;
        Player.Wait(2);
        // Pause must freeze planes exactly: the position is compared with Equal, with no
        // tolerance.
        Assert.Equal(at, plane.position);
        Assert.True(Player.Until(() => Player.Ready("ResumeButton"), 2));
        Player.Click("ResumeButton");
        Player.Wait(1);
        Assert.True(Vector2.Distance(at, plane.position) > 0.3f);
        Assert.True(Player.Until(() => Player.Ready("PauseButton"), 2));
        // Losing focus must freeze planes the same way and bring up the resume button without any
        // click.
        Player.Focus(false);
        at = plane.position;
        Player.Wait(1);
        Assert.Equal(at, plane.position);
        Assert.True(Player.Until(() => Player.Ready("ResumeButton"), 2));
        Assert.Empty(Engine.Errors);

        Player.Click("RestartButton");   // playing again while the menu still turns to the start state
        Play.Start();
        Player.Wait(2);
        // Two seconds after that quick start, the customization button must not be on screen.
        Assert.Null(Player.Find("CustomizationButton"));
    }

    [Fact] // job 9
    public void SpeedButton_StepsThroughTiers_AndResetsWhenLevelEnds()
    {
        Play.Boot();
        Play.Start();
        Assert.True(Player.Until(() => Player.Ready("SpeedButton"), 2));
        Player.Click("SpeedButton");
        // The tiers run 1.5, 2, then back to 1. The fourth click sets 1.5 again, so the later wait
        // for 1 can only pass through the reset at level end.
        Assert.Equal(1.5f, Time.timeScale);
        Player.Click("SpeedButton");
        Assert.Equal(2f, Time.timeScale);
        Player.Click("SpeedButton");
        Assert.Equal(1f, Time.timeScale);
        Player.Click("SpeedButton");
        Play.LandNext();
        Play.LandNext();
        Assert.True(Player.Until(() => Time.timeScale == 1f, 2));
        // Once the level is done, the speed button must no longer be usable.
        Assert.False(Player.Ready("SpeedButton"));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 10
    public void PlaneThroughCoin_AddsSoftCurrency_ShownAndCountedForLevel()
    {
        Play.Boot();
        Play.Start();
        string name = Play.Next();
        Assert.True(Player.Until(() => Player.Find("Coin") != null, 10));
        var coin = Player.Find("Coin").transform.position;
        Player.Down(name);
        // The path runs from the plane straight to the coin, so the plane flies through it.
        Player.Move(coin.x, coin.y);
        Player.Up();
        Assert.True(Player.Until(() => HApi.Economy.GetSoftCurrency() == 1, 10));
        Assert.Equal(1, PlayerPrefs.GetInt("CalsaLio.Game.SoftCurrency"));
        Assert.Contains("SoftCurrencyText: \"1\"", Player.Screen());
        // The one coin must show up in prefs, in the on-screen text and in the level's
        // collected-coin count.
        Assert.Equal(1, CountCoinsText.instance.GetCollectedCoinCount());
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 21
    public void FirstRun_TutorialGuidesOnePlaneThenTwo_AndIsSavedAsDone()
    {
        // Player.Boot is called without the prefs file that Play.Boot writes to mark the tutorial
        // done, so this is a first run and the tutorial exists.
        Player.Boot();
        Assert.NotNull(Core.Tutorial);
        Play.Start();
        string first = Play.Next();
        var at = Play.At(first);
        Player.Wait(1);
        Assert.Equal(at, Play.At(first));   // the guided plane waits for its path
        // The guided plane is also the only aircraft until it lands.
        Assert.Single(Player.Aircrafts());
        Play.LandNext();
        // After the first landing, two planes that are not landing are in the air, and landing
        // both ends the level.
        Assert.True(Player.Until(() => Player.Aircrafts().Count(a => !a.IsLanding) == 2, 5));
        Play.LandNext();
        Play.LandNext();
        Assert.True(Player.Until(() => Player.Find("LevelFinishedView") != null, 5));
        // Finishing the guided level saves the tutorial as done, and one frame later the tutorial
        // is gone.
        Assert.True(Play.Save.IsTutorialCompleted);
        Player.Frames(1);
        Assert.True(Core.Tutorial == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 22
    public void OffscreenPlanesGetArrows_ClosePlanesGetWarningAndAlarm()
    {
        Play.Boot();
        Play.Start();
        // Arrows must appear while planes are still off screen, before any crash.
        Assert.True(Player.Until(() => Play.Has("arrow at screen"), 5));
        Play.Crash();
        Assert.Contains("WARNING", Player.Screen());
        // At least one collision indicator must be almost fully opaque, with alpha above 0.9.
        Assert.Contains(Object.FindObjectsOfType<CollisionIndicatorGraphic>(), g => g.GetComponent<SpriteRenderer>().color.a > 0.9f);
        Assert.True(Play.Played("snd_Alarm"));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 23
    public void PlaneReachingScreenEdge_BouncesBackIn()
    {
        Play.Boot();
        Play.Start();
        string name = Play.Next();
        var plane = Player.Find(name).transform;
        Player.Down(name);
        // Play.OnScreen's bound is |x| < 2.4, so this path runs from 2.2 to 2.5, just past that
        // edge.
        Player.Move(2.2f, plane.position.y);
        Player.Move(2.5f, plane.position.y);
        Player.Up();
        float maxX = 0;
        // Over 240 frames the furthest x reached is tracked. Above 2.2 shows the plane reached the
        // edge, below 3.2 shows it did not fly off, and ending at least 0.5 back from that peak
        // shows it turned back in.
        for (int i = 0; i < 240; i++)
        {
            Player.Frames(1);
            maxX = Mathf.Max(maxX, plane.position.x);
        }
        Assert.True(maxX > 2.2f);   // it got to the edge
        Assert.True(maxX < 3.2f);
        Assert.True(plane.position.x < maxX - 0.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 25
    public void ReplayAfterGameEnd_ReloadsGameplay_ResetsScore_TriesRestartAd()
    {
        Play.Boot(3);   // a 3-plane level: land one, crash the other two
        // With the death ad disabled, no ad may show between the crash and the replay click, which
        // the zero ShownCount below checks.
        HApi.Utils.GetConfig<CalsaLio.Ads.Implementation.Configs.InterstitialAdsConfig>().Set("isDeathAdEnabled", false);
        Play.Start();
        Play.LandNext();
        Play.Crash();
        Assert.True(Player.Until(() => Player.Ready("SkipContinueButton"), 6));
        Player.Click("SkipContinueButton");
        Assert.True(Player.Until(() => Player.Ready("ReplayButton"), 4));
        // The failed screen shows the score of 1 from the landed plane before replay.
        Assert.True(Player.Until(() => Play.Has("Score: \"1\""), 1));
        Assert.Equal(0, SdkMgr.ShownCount);
        // The running Core is kept so the wait below can tell a freshly loaded Core from this one.
        var core = Core.Instance;
        Player.Click("ReplayButton");
        Assert.Equal(AdPlacement.Restart, SdkMgr.LastShown);   // > 5 s and a death since the start
        Assert.True(Player.Until(() => Core.Instance != null && Core.Instance != core, 3));
        Assert.True(Player.Until(() => Player.Ready("PlayButton"), 3));
        // After the reload the score reads 0 and no aircraft remain.
        Assert.Contains("Score: \"0\"", Player.Screen());
        Assert.Equal(0, ScoreController.LevelScore);
        Assert.Empty(Player.Aircrafts());
        Assert.Empty(Engine.Errors);
    }
}
