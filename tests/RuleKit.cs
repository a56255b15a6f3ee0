// Shared steps of the Rule* tests: reach the booted game's models and configs, start and end games.
using System.Reflection;
using CalsaLio.API;
using CalsaLio.Core;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;
using Host;
using Planes.CoreModules;
using Planes.Save;
using Xunit;

static class RuleKit
{
    public static T Get<T>() => HContext.GetContext<CoreContext>().injectionBinder.GetInstance<T>();

    // Sets a (private) field of a loaded config or scene object; a struct field by path "outer.inner".
    public static void Set(object o, string path, object value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo Field(System.Type t, string n)
        {
            for (; t != null; t = t.BaseType) if (t.GetField(n, all) is FieldInfo f) return f;
            return null;
        }
        var names = path.Split('.');
        if (names.Length == 1) { Field(o.GetType(), path).SetValue(o, value); return; }
        var outer = Field(o.GetType(), names[0]);
        object inner = outer.GetValue(o);
        Field(inner.GetType(), names[1]).SetValue(inner, value);
        outer.SetValue(o, inner);
    }

    // A booted game past the tutorial (as after an earlier run), with the level not started yet.
    public static void BootPastTutorial(int levelIndex = 1, System.Action before = null)
    {
        Player.Boot();
        before?.Invoke();
        var save = HApi.Gameplay.GetCustomSave<PlanesSave>();
        save.IsTutorialCompleted = true;
        save.CurrentLevelIndex = levelIndex;
        HApi.Gameplay.SetCustomSave(save);
        Restart();
    }

    // The restart the replay/restart buttons dispatch: Gameplay reloads.
    public static void Restart()
    {
        var old = Core.Instance;
        Get<GameRestartSignal>().Dispatch();
        Assert.True(Player.Until(() => Core.Instance != old && Player.Ready("PlayButton"), 5));
    }

    public static void Play()
    {
        Assert.True(Player.Until(() => Player.Ready("PlayButton"), 5));
        Assert.True(Player.Click("PlayButton"));
    }

    // Two planes touching end up here (Aircraft.OnCollisionEnter2D -> GameMaster.Collision).
    public static void Crash() => Core.Game.Collision(null);
}

// Every Rule test also fails on an exception the engine swallowed (as Unity logs and goes on).
public abstract class RuleTest : System.IDisposable
{
    public void Dispose() => Assert.Empty(UnityEngine.Engine.Errors);
}
