/*
 * Checks three profile rules on a booted game through HApi and injected models: best score and
 * leaderboard entry move only on a higher score, a typed nickname is trimmed or ignored when
 * blank, and stored state survives a second boot on the same save file. Each test boots its own
 * game with Player.Boot, and xUnit disposes the instance after each test, so RuleTest's
 * engine-error check runs once per test.
 */
using System.IO;
using CalsaLio.Ads.API.Models;
using CalsaLio.API;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Profile;
using CalsaLio.Statistics.API;
using Host;
using Planes.Save;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RuleKit;

public class RuleProfileTests : RuleTest
{
    // Best score and the leaderboard entry change only on a strictly higher score.
    [Fact]
    public void BestScore_OnlyOnAHigherScore()
    {
        Player.Boot();
        var board = Get<ILeaderboardModel>();
        var profile = Get<IProfileModel>();
        // A fresh boot has no leaderboard entry until the first UpdateBestScore submits one.
        Assert.Null(board.MyBestEntry);
        HApi.Gameplay.SetCurrentScore(5);
        HApi.Gameplay.UpdateBestScore();
        Assert.Equal(5, HApi.Gameplay.GetBestScore());
        Assert.Equal(5, board.MyBestEntry.score);
        string first = board.MyBestEntry.nickname;
        Assert.Equal(profile.Nickname, first);

        // The nickname changes before two scores that are not strictly higher (3 below 5, then 5
        // equal to 5), so the entry keeping the first nickname proves neither score was submitted.
        profile.Nickname = "Later";
        HApi.Gameplay.SetCurrentScore(3);
        HApi.Gameplay.UpdateBestScore();
        HApi.Gameplay.SetCurrentScore(5);
        HApi.Gameplay.UpdateBestScore();
        Assert.Equal(5, HApi.Gameplay.GetBestScore());
        Assert.Equal(first, board.MyBestEntry.nickname);          // not submitted again

        // 6 beats 5, so the entry is submitted again and carries the nickname current at that
        // moment, "Later", and the BestScore label shows the new value.
        HApi.Gameplay.SetCurrentScore(6);
        HApi.Gameplay.UpdateBestScore();
        Assert.Equal(6, board.MyBestEntry.score);
        Assert.Equal("Later", board.MyBestEntry.nickname);
        Assert.Contains("6", Player.Find("BestScore").GetComponent<Text>().text);
    }

    // A typed nickname is trimmed; a blank one keeps the old name, and the field shows the name kept.
    [Fact]
    public void Nickname_TrimmedAndBlankKeepsTheOld()
    {
        Player.Boot();
        var profile = Get<IProfileModel>();
        Assert.True(Player.Until(() => Player.Ready("LeaderboardButton"), 3));
        Player.Click("LeaderboardButton");
        // The result of the click is not asserted; this wait on the Nickname field is what fails
        // if the screen did not open.
        Assert.True(Player.Until(() => Player.Find("Nickname") != null, 2));
        var field = Player.Find("Nickname").GetComponent<InputField>();
        Assert.Equal(profile.Nickname, field.text);

        // "  Ace  " trims to "Ace"; "   " trims to empty, so both the model and the field keep
        // "Ace" rather than showing the blank input.
        Player.Type("Nickname", "  Ace  ");
        Assert.Equal("Ace", profile.Nickname);
        Assert.Equal("Ace", field.text);
        Player.Type("Nickname", "   ");
        Assert.Equal("Ace", profile.Nickname);
        Assert.Equal("Ace", field.text);
    }

    // What one run stores comes back on the next start: custom save, coins and items, profile, ads choice,
    // best score and leaderboard entry, statistics, the retention gift's deadline.
    [Fact]
    public void Save_RoundTripsAcrossRuns()
    {
        // A fresh file per run keeps leftovers of other runs out of this save, lets both boots
        // share it, and is deleted in finally even when an assertion fails.
        string path = Path.Combine(Path.GetTempPath(), "rule-save-" + System.Guid.NewGuid() + ".json");
        try
        {
            Player.Boot(path);
            var save = new PlanesSave { IsFirstGameStart = false, IsTutorialCompleted = true, CurrentLevelIndex = 2, CurrentMapPinIndex = 1, OverallScore = 42 };
            HApi.Gameplay.SetCustomSave(save);
            HApi.Economy.AddSoftCurrency(7);
            Get<IEconomyModel>().SetActiveCustomizationItem(new CustomizationID("PlaneBig", "PlaneBig_1"));
            Get<IProfileModel>().Nickname = "Saver";
            Get<IProfileModel>().Avatar = 3;
            Get<IAdsEnabledModel>().EnableAds(false);
            HApi.Gameplay.SetCurrentScore(42);
            HApi.Gameplay.UpdateBestScore();
            // Read before the first run ends; the deadline keeps counting down across the reload,
            // so the later check allows up to two seconds less.
            int gift = Get<IRetentionBonusModel>().SecondsToCollect;
            PlayerPrefs.Save();                                   // as the player does on quit

            // A second boot on the same path stands for the player's next start of the game.
            Player.Boot(path);
            var back = HApi.Gameplay.GetCustomSave<PlanesSave>();
            Assert.Equal((false, true, 2, 1, 42), (back.IsFirstGameStart, back.IsTutorialCompleted, back.CurrentLevelIndex, back.CurrentMapPinIndex, back.OverallScore));
            Assert.StartsWith("-- ", Player.Screen());
            // CurrentLevelIndex 2 is laid out as "level 3".
            Assert.Contains("| level 3 |", Player.Screen());     // no tutorial: the saved level is laid out
            Assert.Equal(2, HApi.Economy.GetSoftCurrency());
            Assert.True(Get<IEconomyModel>().IsCustomizationItemUnlocked(new CustomizationID("PlaneBig", "PlaneBig_1")));
            Assert.Equal("PlaneBig_1", HApi.Economy.GetActiveCustomizationItemID("PlaneBig"));
            Assert.Equal(("Saver", 3), (Get<IProfileModel>().Nickname, Get<IProfileModel>().Avatar));
            Assert.False(Get<IAdsEnabledModel>().AreAdsEnabled);
            Assert.Equal(42, HApi.Gameplay.GetBestScore());
            Assert.Equal((42, "Saver", 3), (Get<ILeaderboardModel>().MyBestEntry.score, Get<ILeaderboardModel>().MyBestEntry.nickname, Get<ILeaderboardModel>().MyBestEntry.avatar));
            // Each of the two boots on this save counts as one session.
            Assert.Equal(2, Get<ILifetimeStatistics>().SessionsCount);
            Assert.InRange(Get<IRetentionBonusModel>().SecondsToCollect, gift - 2, gift);
            Assert.Equal("PlaneSmall.PlaneSmall_2", Get<IRetentionBonusModel>().GetBonusData().ID);
        }
        finally { File.Delete(path); }
    }
}
