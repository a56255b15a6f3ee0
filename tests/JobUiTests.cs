// Jobs 1, 11-20, 24 (JOBS.md): boot, windows, bonuses, profile and ads around the level.
using System;
using System.IO;
using System.Linq;
using CalsaLio.Ads.API.Data;
using CalsaLio.API;
using CalsaLio.Loader;
using CalsaLio.Strange;
using CalsaLio.Windows;
using Host;
using Planes.CoreModules;
using Planes.Game;
using Planes.Game.Landing;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobUiTests
{
    /// <summary>
    /// Opens a window through its button: waits up to 3 s for the button to be ready and up to 1 s
    /// for the window to exist. It then waits 0.5 s more so the window has settled before the
    /// caller reads the screen or clicks inside it.
    /// </summary>
    private static void Open(string button, string window)
    {
        Assert.True(Player.Until(() => Player.Ready(button), 3));
        Player.Click(button);
        Assert.True(Player.Until(() => Player.Find(window) != null, 1));
        Player.Wait(0.5f);
    }

    /// <summary>
    /// Plays one game to its end by crashing and then skipping the continue offer. It returns once
    /// the ReplayButton is ready, and fails the test if either screen does not appear in time.
    /// </summary>
    private static void Lose()
    {
        Play.Start();
        Play.Crash();
        Assert.True(Player.Until(() => Player.Ready("SkipContinueButton"), 6));
        Player.Click("SkipContinueButton");
        Assert.True(Player.Until(() => Player.Ready("ReplayButton"), 4));
    }

    [Fact] // job 1
    public void Boot_FirstRun_LoadsEverythingAndLaysOutTheTutorialLevel()
    {
        // Deleting the prefs file first makes this boot a first run, so the profile, statistics
        // and tutorial checked below must be created from nothing.
        File.Delete(Play.PrefsFile);
        Player.Boot(Play.PrefsFile);
        Assert.True(SceneManager.GetSceneByName("GameplayUI").isLoaded);
        Assert.True(SceneManager.GetSceneByName("Gameplay").isLoaded);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SplashScreen>());
        Assert.NotNull(HContext.GetContext<WindowContext>());
        Assert.Equal(3, HApi.Utils.GetConfig<CustomConfig>().SpeedTiers.Count());
        Assert.NotEmpty(PlayerPrefs.GetString("CalsaLio.Profile.Nickname"));
        Assert.True(PlayerPrefs.HasKey("CalsaLio.Profile.Avatar"));
        // The first boot leaves sessionsCount at 1; the second boot from the same file must raise
        // it to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("CalsaLio.Statistics.sessionsCount"));
        Assert.NotNull(Core.Tutorial);
        // Single fails the test unless exactly one strip of the big-plane type exists.
        var big = UnityEngine.Object.FindObjectsOfType<LandingStrip>().Single(s => s.Type == LandStripType.PlaneBig);
        Assert.Equal(new Vector3(0, -2.5f, 0), big.transform.position);   // the tutorial layout
        Assert.True(Player.Ready("PlayButton"));
        Assert.Empty(Engine.Errors);
        // The prefs are saved before the reboot so that the second Boot starts from this run's
        // values.
        PlayerPrefs.Save();
        Player.Boot(Play.PrefsFile);
        Assert.Equal(2, PlayerPrefs.GetInt("CalsaLio.Statistics.sessionsCount"));
    }

    [Fact] // job 11
    public void Customization_BuyingItemsTakesCoinsAndReskinsPlanes_TooFewCoinsPlaysLocked()
    {
        // Boots with 20 coins; the three purchases below must cost 15 in all to leave the 5
        // checked after them.
        Play.Boot(1, ("CalsaLio.Game.SoftCurrency", 20));
        Open("CustomizationButton", "CustomizationWindow");
        Assert.Contains("[PlaneSmall_1 price 5]", Player.Screen());
        foreach (string item in new[] { "PlaneSmall_1", "PlaneBig_1", "Hellicopter_1" }) Player.Click(item);
        Assert.Equal(5, HApi.Economy.GetSoftCurrency());
        Assert.Contains("[PlaneSmall_1 owned active]", Player.Screen());
        Assert.Equal("PlaneSmall_1", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));
        // PlaneBig_2 is priced at 15, more than the 5 coins left, so the click only plays the
        // locked sound and changes neither the coins nor the item.
        Player.Click("PlaneBig_2");
        Assert.True(Play.Played("sfx_locked"));
        Assert.Equal(5, HApi.Economy.GetSoftCurrency());
        Assert.Contains("[PlaneBig_2 price 15]", Player.Screen());
        Player.Key(KeyCode.Escape);
        Player.Wait(1);
        // A game started after closing the window shows whether the spawned aircraft use the
        // bought _1 skins, matched by their clone names.
        Play.Start();
        Assert.True(Player.Until(() => Player.Aircrafts().Count > 0, 5));
        Assert.All(Player.Aircrafts(), a => Assert.EndsWith("_1(Clone)", a.name));
        Assert.Empty(Engine.Errors);

        // This part checks that an item that is unlocked but not activated is still unlocked after
        // a save and a reboot.
        var gift = new CustomizationID("PlaneSmall", "PlaneSmall_2");
        RuleKit.Get<CalsaLio.Economy.IEconomyModel>().UnlockCustomizationItem(gift);   // unlocked, not activated
        PlayerPrefs.Save();
        Player.Boot(Play.PrefsFile);
        Assert.True(RuleKit.Get<CalsaLio.Economy.IEconomyModel>().IsCustomizationItemUnlocked(gift));
    }

    [Fact] // job 12
    public void RetentionGift_WhenDue_UnlocksAndActivatesItem_ShowsWindow_StartsNextTimer()
    {
        // The collecting time is one second in the past, so the retention gift is already due when
        // the game boots.
        long due = DateTimeOffset.Now.ToUnixTimeSeconds() - 1;
        Play.Boot(1, ("CalsaLio.Game.RetentionBonusId", "PlaneSmall.PlaneSmall_2"), ("CalsaLio.Game.RetentionBonusSecondsToCollect", 5),
            ("CalsaLio.Game.RetentionBonusCollectingTime", due.ToString()));
        Open("CustomizationButton", "CustomizationWindow");
        Assert.Contains("[PlaneSmall_2 gift]", Player.Screen());
        Assert.True(Player.Until(() => Player.Ready("RetentionBonusButton"), 2));
        Player.Click("RetentionBonusButton");
        Assert.True(Player.Until(() => Player.Find("RetentionBonusWindow") != null, 1));
        Assert.Equal("PlaneSmall_2", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));
        Player.Wait(0.5f);
        Assert.Contains("[PlaneSmall_2 owned active]", Player.Screen());
        // After collecting, the stored bonus id must have moved on from the item gift to the next
        // one.
        Assert.NotEqual("PlaneSmall.PlaneSmall_2", PlayerPrefs.GetString("CalsaLio.Game.RetentionBonusId"));
        Assert.Matches("Timer: \"00:(09|10)\"", Player.Screen());   // next gift: coins in 10 s
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 13
    public void CurrencyBonus_AfterEnoughGames_AdGivesCoinsAndButtonHides()
    {
        // gamesPlayed starts at 1 so that the game Lose plays reaches the count at which the
        // currency bonus is offered; before that game the button must be absent.
        Play.Boot(1, ("CalsaLio.Statistics.gamesPlayed", 1));
        Assert.Null(Player.Find("CurrencyBonusButton"));
        Lose();
        Assert.True(Player.Until(() => Player.Ready("CurrencyBonusButton"), 2));
        Assert.Contains("Amount: \"10\"", Player.Screen());
        Player.Click("CurrencyBonusButton");
        // LastShown shows that the bonus went through the currency ad placement before the coins
        // arrive.
        Assert.Equal(AdPlacement.Currency, SdkMgr.LastShown);
        Assert.True(Player.Until(() => HApi.Economy.GetSoftCurrency() == 10, 2));
        Assert.NotNull(Player.Find("CurrencyBonusWindow"));
        Assert.True(Player.Until(() => Player.Find("CurrencyBonusButton") == null, 1));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 14
    public void Settings_TogglesPersistAndSwitchMixer_AboutOpens_ClearDataWipesPrefsButKeepsAdsChoice()
    {
        // Interstitials off and a best score of 9 are seeded so that the clear-data step can show
        // which keys are wiped and which are kept.
        Play.Boot(1, ("CalsaLio.Ads.isInterstitalAdsEnabled", 0), ("CalsaLio.Game.BestScore", 9));
        // The mixer snapshot follows the two toggles: both on gives Snapshot_Both, music off gives
        // Snapshot_Sfx, and both off gives Snapshot_None.
        Assert.Equal("Snapshot_Both", AudioMixerSnapshot.Active.name);
        Open("SettingsButton", "SettingsWindow");
        Player.Click("MusicToggle");
        Assert.Contains("[MusicToggle off]", Player.Screen());
        // GetInt with a default of 1 makes a missing key read as on, so 0 proves that the toggle
        // wrote the off value.
        Assert.Equal(0, PlayerPrefs.GetInt("CalsaLio.Audio.Music", 1));
        Assert.Equal("Snapshot_Sfx", AudioMixerSnapshot.Active.name);
        Player.Click("SfxToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("CalsaLio.Audio.Sfx", 1));
        Assert.Equal("Snapshot_None", AudioMixerSnapshot.Active.name);
        Open("AboutButton", "AboutWindow");
        Player.Click("CloseButton#2");
        Assert.True(Player.Until(() => Player.Find("AboutWindow") == null, 1));
        Open("ClearDataButton", "ClearDataWindow");
        Assert.True(PlayerPrefs.HasKey("CalsaLio.Game.BestScore"));
        Player.Click("ConfirmClearDataButton");
        Assert.False(PlayerPrefs.HasKey("CalsaLio.Game.BestScore"));
        Assert.False(PlayerPrefs.HasKey("CalsaLio.Audio.Music"));
        // The default of 1 again means that reading 0 shows the ads choice survived the wipe while
        // the other keys were removed.
        Assert.Equal(0, PlayerPrefs.GetInt("CalsaLio.Ads.isInterstitalAdsEnabled", 1));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 14, without a clear data config
    public void Settings_WithoutClearDataConfig_OpensAndCloses()
    {
        Play.Boot();
        // Reflection reaches ConfigService's private configMap and removes the ClearDataConfig
        // entry. The settings window must then still open and close without logging errors.
        var configs = typeof(CalsaLio.Config.ConfigService).GetField("configMap", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        ((System.Collections.IDictionary)configs.GetValue(RuleKit.Get<CalsaLio.Config.IConfigService>())).Remove(typeof(CalsaLio.Settings.ClearData.ClearDataConfig));
        Open("SettingsButton", "SettingsWindow");
        Player.Key(KeyCode.Escape);
        Assert.True(Player.Until(() => Player.Find("SettingsWindow") == null, 2));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 15
    public void QuitButton_WindowCloseButton_QuitsApplication()
    {
        Play.Boot();
        Open("QuitButton", "QuitWindow");
        // Player.Quit must stay false while the quit window is only open and become true once its
        // close button is clicked.
        Assert.False(Player.Quit);
        Player.Click("CloseApplicationButton");
        Assert.True(Player.Quit);
    }

    [Fact] // job 16
    public void GameEndWithNewBest_SubmitsEntry_LeaderboardWindowShowsIt()
    {
        // The save JSON puts the player past the tutorial on level index 1 with an overall score
        // of 7, so losing makes 7 the new best score and submits it.
        Play.Boot(1, (Play.SaveKey, "{\"IsTutorialCompleted\":true,\"CurrentLevelIndex\":1,\"OverallScore\":7}"));
        Lose();
        Assert.True(Player.Until(() => PlayerPrefs.GetInt("CalsaLio.Game.BestScore") == 7, 2));
        Assert.Contains("\"score\":7", PlayerPrefs.GetString("CalsaLio.Leaderboards.MyBestEntry"));
        Assert.Contains("\"nickname\":\"Tester\"", PlayerPrefs.GetString("CalsaLio.Leaderboards.MyBestEntry"));
        Open("LeaderboardButton", "LeaderboardWindow");
        Assert.Matches("Entry: \"1\\. Tester +7\"", Player.Screen());
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 17
    public void Profile_RandomAtFirstRun_BlankNicknameKept_ChosenAvatarShown()
    {
        Player.Boot();
        string nick = PlayerPrefs.GetString("CalsaLio.Profile.Nickname");
        // A first-run nickname is one of five words followed by a two-digit number from 10 to 99.
        Assert.Matches("^(Skyhawk|Navigator|Wingman|Captain|Tailwind) [1-9][0-9]$", nick);
        Open("LeaderboardButton", "LeaderboardWindow");
        Assert.Contains($"Nickname: [{nick}]", Player.Screen());
        // A blank nickname is ignored and the stored random one stays, while the non-blank "Ace"
        // below replaces it.
        Player.Type("Nickname", "   ");
        Assert.Equal(nick, PlayerPrefs.GetString("CalsaLio.Profile.Nickname"));
        Player.Type("Nickname", "Ace");
        Assert.Equal("Ace", PlayerPrefs.GetString("CalsaLio.Profile.Nickname"));
        Open("AvatarsWindowButton", "AvatarsWindow");
        // Picks the avatar after the current one and wraps at 6, so 5 goes to 0. The choose
        // buttons are numbered from 1, hence other + 1.
        int other = (PlayerPrefs.GetInt("CalsaLio.Profile.Avatar") + 1) % 6;
        Player.Click("ChooseAvatarButton#" + (other + 1));
        Assert.Equal(other, PlayerPrefs.GetInt("CalsaLio.Profile.Avatar"));
        Player.Wait(0.5f);
        // The shown sprite is checked after half a second so that the current-avatar image has
        // time to update.
        Assert.Equal("Avatar" + other, Player.Find("CurrentAvatar").GetComponent<Image>().sprite.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 18
    public void EscapeKey_ClosesTopWindow()
    {
        Play.Boot();
        Open("SettingsButton", "SettingsWindow");
        // Opening About over Settings stacks two windows; each Escape must close only the top one.
        Open("AboutButton", "AboutWindow");
        Player.Key(KeyCode.Escape);
        Assert.True(Player.Until(() => Player.Find("AboutWindow") == null, 1));
        Assert.NotNull(Player.Find("SettingsWindow"));
        Player.Key(KeyCode.Escape);
        Assert.True(Player.Until(() => Player.Find("SettingsWindow") == null, 1));
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 19
    public void Interstitial_FirstAdAfterThresholds_ThenCountersResetSoReplayShowsNone()
    {
        Play.Boot();
        Play.Start();
        // No ad has been shown before the first crash.
        Assert.Equal(0, SdkMgr.ShownCount);
        Play.Crash();   // > 5 s played, 1 death: the first-ad thresholds are met
        Assert.Equal(AdPlacement.Death, SdkMgr.LastShown);
        Assert.Equal(1, SdkMgr.ShownCount);
        Assert.True(Player.Until(() => Player.Ready("SkipContinueButton"), 6));
        Player.Click("SkipContinueButton");
        Assert.True(Player.Until(() => Player.Ready("ReplayButton"), 4));
        // The shown interstitial is also counted in the stored statistics.
        Assert.Equal(1, PlayerPrefs.GetInt("CalsaLio.Statistics.adsDisplayedCount"));
        Player.Click("ReplayButton");
        Assert.True(Player.Until(() => Player.Ready("PlayButton"), 3));
        Assert.Equal(1, SdkMgr.ShownCount);   // later ads need 20 s and 2 deaths since the last one
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 20
    public void AdShowing_AsyncLoaderCoversGameUntilAdCompletes()
    {
        Play.Boot();
        Play.Start();
        Play.Crash();
        // Waits until the continue offer is ready and no loader covers the screen, so any loader
        // seen after the click comes from the continue ad.
        Assert.True(Player.Until(() => Player.Ready("ContinueButton") && Player.Find("AsyncLoaderWindow") == null, 3));
        Player.Click("ContinueButton");
        Assert.NotNull(Player.Find("AsyncLoaderWindow"));
        // The loader must go within 1.5 s, and gameplay must have resumed once the ad completes.
        Assert.True(Player.Until(() => Player.Find("AsyncLoaderWindow") == null, 1.5f));
        Assert.True(Core.Instance.IsInGameplay);
        Assert.Empty(Engine.Errors);
    }

    [Fact] // job 24
    public void AdShowing_MutesMusic_ThenRestoresIt()
    {
        // Uses the same setup as job 13, so the currency bonus button appears after one lost game.
        Play.Boot(1, ("CalsaLio.Statistics.gamesPlayed", 1));
        Lose();
        Assert.True(Player.Until(() => Player.Ready("CurrencyBonusButton"), 2));
        Assert.Equal("Snapshot_Both", AudioMixerSnapshot.Active.name);
        Player.Click("CurrencyBonusButton");
        // Right after the click only the effects play (Snapshot_Sfx). Full audio must come back
        // within 2 s without the stored Music setting being changed.
        Assert.Equal("Snapshot_Sfx", AudioMixerSnapshot.Active.name);
        Assert.True(Player.Until(() => AudioMixerSnapshot.Active.name == "Snapshot_Both", 2));
        Assert.Equal(1, PlayerPrefs.GetInt("CalsaLio.Audio.Music", 1));
        Assert.Empty(Engine.Errors);
    }
}
