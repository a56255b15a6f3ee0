// The host program (the stand-in for Unity's player): boots the game and plays input commands from a script
// file or stdin.  dotnet run --project examples/Host -- [script|-] [--prefs path] [--new] [--log]
// PlayerPrefs persist in the prefs file (default examples/Host/player.prefs); --new deletes it first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CalsaLio.Ads.API.Data;
using UnityEngine;
using UnityEngine.Audio;

namespace Host
{
    public static class Program
    {
        private const string Help = "commands: wait <s> | sleep <s> (paced to real time) | until <object> [max s] | click <object>\n"
            + "  | down <x y|object> | move <x y|object> | up | land <planeN> (a path into its runway's approach end) | key <KeyCode>\n"
            + "  | type <object> <text> | focus <true|false> | ad <Finished|Skipped|Failed> (every later ad's result) | screen | quit";

        public static int Main(string[] args)
        {
            string script = null, prefs = null;
            bool fresh = false;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--prefs") prefs = args[++i];
                else if (args[i] == "--new") fresh = true;
                else if (args[i] == "--log") Debug.Enabled = true;
                else script = args[i];
            if (!args.Contains("--log")) Debug.Enabled = false;
            prefs ??= Path.Combine(ProjectDir(), "player.prefs");
            if (fresh) File.Delete(prefs);   // a first run: start without saved progress
            bool interactive = script == null && !Console.IsInputRedirected;
            TextReader input = script == null || script == "-" ? Console.In : new StreamReader(script);

            Player.OnFrame = () => { if (interactive || pace) System.Threading.Thread.Sleep((int)(Engine.Step * 1000)); };
            Player.Boot(prefs);
            Console.WriteLine($"booted (prefs: {prefs})");
            if (interactive) Console.WriteLine(Help);
            Report();
            string line;
            while (!Player.Quit && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                if (!interactive) Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + Help); }
                Report();
            }
            if (Player.Quit) Console.WriteLine("the game quit");
            PlayerPrefs.Save();
            return 0;
        }

        private static bool pace;
        private static int errors, sounds, vibrations;
        private static AudioMixerSnapshot snapshot;

        private static void Run(string[] a)
        {
            float N(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
            bool ok = true;
            switch (a[0])
            {
                case "wait": Player.Wait(N(1)); break;
                case "until": ok = Player.Until(() => Player.Ready(a[1]), a.Length > 2 ? N(2) : 60); break;
                case "sleep": pace = true; Player.Wait(N(1)); pace = false; break;
                case "click": ok = Player.Click(a[1]); break;
                case "down": ok = a.Length > 2 ? Player.Down(N(1), N(2)) : Player.Down(a[1]); break;
                case "move": if (a.Length > 2) Player.Move(N(1), N(2)); else ok = Player.Move(a[1]); break;
                case "up": Player.Up(); break;
                case "land": ok = Player.Land(a[1]); break;
                case "key": Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
                case "type": ok = Player.Type(a[1], string.Join(" ", a.Skip(2))); break;
                case "focus": Player.Focus(bool.Parse(a[1])); break;
                case "ad": SdkMgr.NextResult = (AdResult)Enum.Parse(typeof(AdResult), a[1], true); break;
                case "screen": Console.Write(Player.Screen()); break;
                default: throw new FormatException();
            }
            if (!ok) Console.WriteLine($"? nothing to {a[0]} at '{(a.Length > 2 && a[0] != "type" && a[0] != "until" ? a[1] + " " + a[2] : a[1])}'");
        }

        // Prints the exceptions the game threw since the last report, then what a player heard, felt or saw outside
        // the game's screen: sounds, vibration, the mixer snapshot and the address a link opened.
        private static void Report()
        {
            for (; errors < Engine.Errors.Count; errors++) Console.WriteLine("! " + Engine.Errors[errors].GetType().Name + ": " + Engine.Errors[errors].Message);
            var outside = new List<string>();
            if (AudioSource.Played.Count > sounds) outside.Add("sound " + string.Join(" ", AudioSource.Played.Skip(sounds).Select(c => c.name)));
            if (Handheld.VibrateCount > vibrations) outside.Add("vibration");
            if (AudioMixerSnapshot.Active != snapshot) outside.Add("mixer snapshot " + AudioMixerSnapshot.Active?.name);
            if (Application.LastOpenedUrl != null) outside.Add("opens " + Application.LastOpenedUrl);
            (sounds, vibrations, snapshot, Application.LastOpenedUrl) = (AudioSource.Played.Count, Handheld.VibrateCount, AudioMixerSnapshot.Active, null);
            if (outside.Count > 0) Console.WriteLine("~ " + string.Join(" | ", outside));
        }

        // examples/Host (the folder of Host.csproj), found from the build output; else the current folder.
        private static string ProjectDir()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Host.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}
