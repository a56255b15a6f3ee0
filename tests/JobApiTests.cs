// Jobs 26-31 (JOBS.md): public calls nothing in the game calls, made on the booted game; job 27 (UI look on load).
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Ads.API.Data;
using CalsaLio.API;
using CalsaLio.Core;
using CalsaLio.GameplayUI.Config;
using CalsaLio.GameplayUI.TopBar;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Strange;
using Host;
using Planes.Game.Cam;
using Planes.Generators;
using Planes.Save;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static Host.B;

public class JobApiTests
{
    [Fact] // job 26
    public void HApi_SavesScoreSoundsCurrencyRewardAdAndChromakey_Work()
    {
        // Seeding the games-played key with 4 is what makes GetGamesPlayedCount return 4 further
        // down, since no game is played in this test.
        Play.Boot(1, ("CalsaLio.Statistics.gamesPlayed", 4));
        var save = HApi.Gameplay.GetCustomSave<PlanesSave>();
        save.CurrentMapPinIndex = 3;
        // Editing the object returned by GetCustomSave does not persist it. SetCustomSave writes
        // it as JSON under Play.SaveKey, which is checked both in the raw prefs string and by
        // reading the save back.
        HApi.Gameplay.SetCustomSave(save);
        Assert.Contains("\"CurrentMapPinIndex\":3", PlayerPrefs.GetString(Play.SaveKey));
        Assert.Equal(3, HApi.Gameplay.GetCustomSave<PlanesSave>().CurrentMapPinIndex);

        HApi.Gameplay.SetCurrentScore(12);
        HApi.Gameplay.UpdateBestScore();
        Assert.Equal(12, HApi.Gameplay.GetBestScore());
        // The best score only rises: after 12 is recorded, a current score of 5 leaves it at 12.
        // The screen, refreshed after one frame, still shows the current 5.
        HApi.Gameplay.SetCurrentScore(5);
        HApi.Gameplay.UpdateBestScore();
        Player.Frames(1);
        Assert.Equal(12, HApi.Gameplay.GetBestScore());
        Assert.Contains("Score: \"5\"", Player.Screen());

        // PlaySfx must hand back a non-null result, and the clip must appear in
        // AudioSource.Played, the same list Play.Played reads.
        var clip = new AudioClip { name = "api_clip" };
        Assert.NotNull(HApi.Gameplay.PlaySfx(clip));
        Assert.Contains(clip, AudioSource.Played);

        // With 5 coins, removing 8 must fail and leave the balance whole, because removing 3 then
        // succeeds. The result, 5 − 3 = 2, is what prefs and the on-screen text must show.
        HApi.Economy.AddSoftCurrency(5);
        Assert.False(HApi.Economy.TryRemoveSoftCurrency(8));
        Assert.True(HApi.Economy.TryRemoveSoftCurrency(3));
        Player.Frames(1);
        Assert.Equal(2, PlayerPrefs.GetInt("CalsaLio.Game.SoftCurrency"));
        Assert.Contains("SoftCurrencyText: \"2\"", Player.Screen());
        Assert.Equal(4, HApi.Utils.GetGamesPlayedCount());
        // The first speed tier is 1, the rate the speed button test returns to after its last
        // tier.
        Assert.Equal(1f, HApi.Utils.GetConfig<Planes.Game.CustomConfig>().SpeedTiers[0]);

        bool? rewarded = null;
        Assert.True(HApi.Utils.IsCustomRewardAdReady());
        // The reward result arrives through the callback rather than on return, so frames are
        // polled until it is set before checking that it was true.
        HApi.Utils.ShowCustomRewardAd(ok => rewarded = ok);
        Assert.Equal(AdPlacement.Custom, SdkMgr.LastShown);
        Assert.True(Player.Until(() => rewarded != null, 2));
        Assert.True(rewarded);

        (Color, bool)? chroma = null;
        // The handler copies the colour and flag into one tuple, so a single Equal checks that
        // both reached the subscriber unchanged.
        HApi.Development.OnChromakeyStateSwitched += (c, on) => chroma = (c, on);
        HApi.Development.SwitchChromakeyState(new Color(0, 0, 1, 1), true);
        Assert.Equal((new Color(0, 0, 1, 1), true), chroma);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 27
    public void UiLook_ColoursAndFontsFromConfig_TopBarToggles_RedirectLinkOpensUrl()
    {
        Play.Boot();
        var config = HApi.Utils.GetConfig<GameplayUIViewConfig>();
        Assert.Equal(config.GetColor(GameplayUIColorType.TopBar), Player.Find("TopBar").GetComponent<Image>().color);
        Assert.Equal(config.GetColor(GameplayUIColorType.MainColor), Player.Find("SettingsButton").GetComponent<Image>().color);
        // Without this check, the two checks above could pass even if the bar and the button read
        // the same colour from one key.
        Assert.NotEqual(config.GetColor(GameplayUIColorType.MainColor), config.GetColor(GameplayUIColorType.TopBar));
        Assert.Equal("MainFont", Player.Find("Score").GetComponent<Text>().font.name);
        // The visibility signal comes from the core context's injection binder, so dispatching it
        // reaches the listeners the game has bound. Player.Find gives null while the bar is
        // hidden.
        var toggle = HContext.GetContext<CoreContext>().injectionBinder.GetInstance<ToggleTopBarVisibilitySignal>();
        toggle.Dispatch(false);
        Assert.Null(Player.Find("TopBar"));
        toggle.Dispatch(true);
        Assert.NotNull(Player.Find("TopBar"));
        // Click returns true here, and the link's address is read back from
        // Application.LastOpenedUrl.
        Assert.True(Player.Click("MoreGamesLink"));
        Assert.Equal("https://example.com/more-games", Application.LastOpenedUrl);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 28
    public void Zoomer_ZoomIn_TweensCameraToClampedTarget()
    {
        Play.Boot();
        bool done = false;
        // The target (10, 10) lies beyond where the camera may go, so the final position is
        // clamped instead of centred on it.
        Zoomer.ZoomIn(new Vector3(10, 10, 0), 0.5f, 1f, 0f, () => done = true);
        // Half a second in, the size must lie inside 2.6–4.9, which shows a tween still in
        // progress rather than an instant jump.
        Player.Wait(0.5f);
        Assert.InRange(Camera.main.orthographicSize, 2.6f, 4.9f);
        // By 1.2 s the completion callback has run and the size has settled at 2.5.
        Player.Wait(0.7f);
        Assert.True(done);
        Assert.Equal(2.5f, Camera.main.orthographicSize, 3);
        var at = Camera.main.transform.position;
        // Worked out, x ends at 2.8125 × 0.5 = 1.40625. y ends at 2.5, the same as the final
        // orthographic size (the half-height of the view), and z at −10.
        Assert.Equal(2.8125f * 0.5f, at.x, 3);   // clamped to the scaled screen corner
        Assert.Equal(2.5f, at.y, 3);
        Assert.Equal(-10f, at.z, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 29
    public void VRCursor_FollowsMouse_EnterSubmitExitReachTheTarget()
    {
        Play.Boot();
        var target = new GameObject("VRTarget", typeof(RectTransform));
        target.transform.position = new Vector3(5, 5, 0);
        target.AddComponent<BoxCollider>().size = Vector3.one;
        target.AddComponent<Image>();
        int clicks = 0;
        target.AddComponent<Button>().onClick.AddListener(() => clicks++);
        var cursor = new GameObject("Cursor");
        var sphere = cursor.AddComponent<SphereCollider>();
        sphere.radius = 0.1f;
        sphere.isTrigger = true;
        var vr = cursor.AddComponent<VRCursor>();
        // With both sensitivities at 0.01, a mouse at (100, 300) must put the cursor at (1, 2, 0),
        // and the input module must report that same position.
        vr.xSens = vr.ySens = 0.01f;

        Input.SetMouse(new Vector3(100, 300, 0), false);
        // Two frames are run after each mouse move before the cursor and target are checked; a
        // press gets one frame.
        Player.Frames(2);
        Assert.Equal(new Vector3(1, 2, 0), cursor.transform.position);
        Assert.Equal(new Vector3(1, 2, 0), VRInputModule.cursorPosition);
        Assert.Null(VRInputModule.targetObject);
        // This mouse position must bring the cursor's trigger sphere onto the target's box, so the
        // module selects the target, and pressing there invokes the button exactly once.
        Input.SetMouse(new Vector3(500, 600, 0), false);
        Player.Frames(2);
        Assert.Same(target, VRInputModule.targetObject);
        Input.SetMouse(new Vector3(500, 600, 0), true);
        Player.Frames(1);
        Assert.Equal(1, clicks);
        // Moving back to (100, 300) must clear the target, so leaving is detected as well as
        // entering.
        Input.SetMouse(new Vector3(100, 300, 0), false);
        Player.Frames(2);
        Assert.Null(VRInputModule.targetObject);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 30
    public void Generator_PicksObjectsNotTouchingAvoided_AndSpawnsRandomTarget()
    {
        Play.Boot();
        var avoid = new GameObject("Avoid").At(0, 0);
        var avoidCol = avoid.Box(1, 1, false);
        var part = new GameObject("Part");
        var objects = new List<Collider2D>();
        // Obj0 gets x 0.5, half a unit from the avoided object at the origin, and is the one
        // treated as touching. The others get x = 3 + 2i: 5, 7, 9, 11 and 13.
        for (int i = 0; i < 6; i++)
            objects.Add(Go("Obj" + i, part).At(i == 0 ? 0.5f : 3 + 2 * i, 0).Box(1, 1, false));
        var touching = objects[0];
        part.AddComponent<GeneratorPart>().Set("objects", objects).Set("objectCountRange", new F { ["min"] = 1f, ["max"] = 3f });
        // Five seeds give five random draws of between 1 and 3 objects. Each draw must be
        // non-empty, leave out the touching object and hold no object twice.
        for (int seed = 0; seed < 5; seed++)
        {
            Random.InitState(seed);
            var picked = part.GetComponent<GeneratorPart>().Gen(new List<Collider2D> { avoidCol });
            Assert.NotEmpty(picked);
            Assert.DoesNotContain(touching, picked);   // touches the avoided collider
            Assert.Equal(picked.Count, picked.Distinct().Count());
        }
        var pair = new GameObject("Pair");
        var free = Go("Free", pair).At(9, 9).Box(1, 1, false);
        var pairObjects = new List<Collider2D> { Go("Near", pair).At(0.5f, 0).Box(1, 1, false), free };
        // With a count range of exactly 1 and Near touching the avoided collider, Free is the only
        // allowed pick, so the result must be that single object.
        pair.AddComponent<GeneratorPart>().Set("objects", pairObjects).Set("objectCountRange", new F { ["min"] = 1f, ["max"] = 1f });
        Assert.Equal(new[] { free }, pair.GetComponent<GeneratorPart>().Gen(new List<Collider2D> { avoidCol }));   // the only pick is the last object

        var tree = new GameObject("GenTree");
        var spawner = new GameObject("Spawner").At(1, 2, 90);
        spawner.AddComponent<BoxCollider2D>();
        spawner.AddComponent<GeneratorObject>().Set("target", new List<GameObject> { tree });
        // GeneratorAction must spawn a copy of the target, found below by Unity's "(Clone)" name
        // suffix, at the spawner's position (1, 2, 0) with its z rotation of 90 degrees.
        spawner.GetComponent<GeneratorObject>().GeneratorAction();
        var copy = Object.FindObjectsOfType<Transform>().Single(t => t.name == "GenTree(Clone)");
        Assert.Equal(new Vector3(1, 2, 0), copy.position);
        Assert.Equal(90f, copy.eulerAngles.z, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 31
    public void NicknamesConfig_LoadFromFile_ReadsNamesFromTextAsset()
    {
        Play.Boot();
        var config = HApi.Utils.GetConfig<NicknamesConfig>();
        // The name list is filled from the config's text asset before any nickname is drawn.
        config.LoadFromFile();
        var file = new[] { "Ace", "Maverick", "Skylark", "Jetstream", "Cloudhopper", "Runway Rita", "Tower Tom", "Contrail" };
        // Each nickname is cut at its last space, so "Runway Rita" keeps its own space and only
        // the trailing part is dropped. Over 300 draws, the 8 names must all appear and nothing
        // else may.
        var names = Enumerable.Range(0, 300).Select(_ => config.GetRandomNickname()).Select(n => n.Substring(0, n.LastIndexOf(' '))).ToList();
        Assert.Equal(file.OrderBy(n => n), names.Distinct().OrderBy(n => n));
        Assert.Empty(Engine.Errors);
    }
}
