// Shared steps for the job tests: boot with saved progress, start a level, route planes, crash.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalsaLio.API;
using Host;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Save;
using UnityEngine;
using Xunit;

public static class Play
{
    public const string SaveKey = "CalsaLio.CustomSave.PlanesSave";
    public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "planes-job-tests.prefs");

    // Boots a returning player (tutorial done, at level index `level`) with extra saved prefs.
    public static void Boot(int level = 1, params (string key, object value)[] prefs)
    {
        var d = new Dictionary<string, object>
        {
            [SaveKey] = $"{{\"IsFirstGameStart\":false,\"IsTutorialCompleted\":true,\"CurrentLevelIndex\":{level}}}",
            ["CalsaLio.Profile.Nickname"] = "Tester", ["CalsaLio.Profile.Avatar"] = 1
        };
        foreach (var (k, v) in prefs) d[k] = v;
        File.WriteAllText(PrefsFile, System.Text.Json.JsonSerializer.Serialize(d));
        Player.Boot(PrefsFile);
    }

    public static PlanesSave Save => HApi.Gameplay.GetCustomSave<PlanesSave>();

    public static void Start()
    {
        Assert.True(Player.Until(() => Player.Ready("PlayButton"), 5));
        Player.Click("PlayButton");
    }

    public static bool OnScreen(Aircraft a) => Mathf.Abs(a.transform.position.x) < 2.4f && Mathf.Abs(a.transform.position.y) < 4.5f;

    // Name ("planeN") of the first plane in the air, on screen and not landing (waits for one).
    public static string Next(int skip = 0)
    {
        string name = null;
        Assert.True(Player.Until(() => (name = Flying().Skip(skip).FirstOrDefault()) != null, 30));
        return name;
    }

    private static IEnumerable<string> Flying() =>
        Player.Aircrafts().Where(a => !a.IsLanding).Select((a, i) => (a, i)).Where(p => OnScreen(p.a)).Select(p => "plane" + (p.i + 1));

    public static Vector3 At(string name) => Player.Find(name).transform.position;

    public static void LandNext()
    {
        int landed = Planes.Game.Score.ScoreController.LevelScore;
        Assert.True(Player.Land(Next()));
        Assert.True(Player.Until(() => Planes.Game.Score.ScoreController.LevelScore > landed, 15));
    }

    // Routes two planes head-on into each other; returns when the game is lost.
    public static void Crash()
    {
        string a = Next(), b = Next(1);
        var pb = At(b);
        Player.Down(a);
        Player.Move(pb.x, pb.y);
        Player.Up();
        var pa = At(a);
        Player.Down(b);
        Player.Move(pa.x, pa.y);
        Player.Up();
        Assert.True(Player.Until(() => !Core.Instance.IsInGameplay, 10));
    }

    public static bool Played(string clip) => AudioSource.Played.Any(c => c != null && c.name == clip);

    public static bool Has(string text) => Player.Screen().Contains(text);
}
