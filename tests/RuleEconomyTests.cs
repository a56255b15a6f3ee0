using System.Linq;
using CalsaLio.Ads.API.Data;
using CalsaLio.API;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Statistics.API;
using Host;
using UnityEngine;
using Xunit;
using static RuleKit;

public class RuleEconomyTests : RuleTest
{
    private static bool BonusShown() => Player.Until(() => Player.Ready("CurrencyBonusButton"), 1);

    private static string BonusText() => Player.Find("CurrencyBonusButton").GetComponentInChildren<UnityEngine.UI.Text>().text;

    // A game of the given length that ends at the crash (the caller switches continue offers off).
    private static void Game(float seconds, int coins = 0)
    {
        Play();
        for (int i = 0; i < coins; i++) HApi.Economy.AddSoftCurrency(1);   // what a collected coin does
        Player.Wait(seconds);
        Crash();
        Player.Wait(0.5f);
    }

    // Ready after more than 1 game since the last bonus and a last game of >= 3 s; the double mode pays the
    // level's coins when they beat the configured amount.
    [Fact]
    public void CurrencyBonus_ReadinessAndDoubleMode()
    {
        BootPastTutorial();
        Set(HApi.Utils.GetConfig<ContinueAdConfig>(), "isAdEnabled", false);
        Game(3.5f);                                 // 1 game played: too few
        Assert.False(BonusShown());
        Restart();
        Game(1);                                    // 2 games, but the last one too short
        Assert.False(BonusShown());
        Restart();
        Game(3.5f);
        Assert.True(BonusShown());
        Assert.Equal("10", BonusText());
        int coins = HApi.Economy.GetSoftCurrency();
        Assert.True(Player.Click("CurrencyBonusButton"));
        Assert.True(Player.Until(() => HApi.Economy.GetSoftCurrency() == coins + 10, 2));
        Assert.Equal(AdPlacement.Currency, SdkMgr.LastShown);
        Assert.Null(Player.Find("CurrencyBonusButton"));
        Restart();
        Game(3.5f);                                 // only 1 game since the bonus
        Assert.False(BonusShown());

        var cfg = HApi.Utils.GetConfig<CurrencyBonusConfig>();
        cfg.amount = 2;
        Restart();
        Game(3.5f, coins: 3);                       // 3 level coins > 2: the bonus pays the level's coins
        Assert.True(BonusShown());
        Assert.Equal("DOUBLE", BonusText());
        coins = HApi.Economy.GetSoftCurrency();
        Player.Click("CurrencyBonusButton");
        Assert.True(Player.Until(() => HApi.Economy.GetSoftCurrency() == coins + 3, 2));

        Set(cfg, "isDoubleModeEnabled", false);
        Restart();
        Game(1);
        Restart();
        Game(3.5f, coins: 3);                       // without the double mode: the configured amount
        Assert.True(BonusShown());
        coins = HApi.Economy.GetSoftCurrency();
        Player.Click("CurrencyBonusButton");
        Assert.True(Player.Until(() => HApi.Economy.GetSoftCurrency() == coins + 2, 2));
    }

    // The first gift is an item; it is collected only when its time is up, then the next gift (coins) starts.
    [Fact]
    public void RetentionBonus_ReadyCollectRefresh()
    {
        Player.Boot();
        var model = Get<IRetentionBonusModel>();
        var economy = Get<IEconomyModel>();
        var cfg = HApi.Utils.GetConfig<RetentionBonusConfig>();
        var gift = new CustomizationID("PlaneSmall", "PlaneSmall_2");
        Assert.True(Player.Until(() => Player.Ready("CustomizationButton"), 3));
        Player.Click("CustomizationButton");
        Assert.True(Player.Until(() => Player.Ready("RetentionBonusButton"), 2));
        Assert.Equal("PlaneSmall.PlaneSmall_2", model.GetBonusData().ID);
        Assert.InRange(model.SecondsToCollect, 1, 5);
        Player.Click("RetentionBonusButton");       // not yet
        Assert.False(economy.IsCustomizationItemUnlocked(gift));

        Set(cfg.itemsBonuses[0], "secondsToClaim", 0);
        cfg.ValidateConfig();                       // a changed config moves the deadline by the difference
        Assert.Equal(0, model.SecondsToCollect);
        Player.Click("RetentionBonusButton");
        Assert.True(economy.IsCustomizationItemUnlocked(gift));
        Assert.Equal("PlaneSmall_2", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));
        Assert.True(Player.Until(() => Player.Find("RetentionBonusWindow") != null, 1));
        Assert.Equal(1, Get<IEconomyStatistics>().RetentionBonusesClaimed);

        Assert.Equal(SoftCurrencyBonusData.CURRENCY_BONUS_ID, model.GetBonusData().ID);
        Assert.InRange(model.SecondsToCollect, 9, 10);
        model.CollectItem();
        Assert.Equal(0, HApi.Economy.GetSoftCurrency());
        Set(cfg.softCurrencyBonus, "secondsToClaim", 0);
        cfg.ValidateConfig();
        model.CollectItem();
        Assert.Equal(10, HApi.Economy.GetSoftCurrency());
        Assert.Equal(2, Get<IEconomyStatistics>().RetentionBonusesClaimed);
    }

    // Each category starts with its default item owned and active; buying takes the price or plays the locked
    // sound; owned items switch for free; a gift item is not for sale.
    [Fact]
    public void Customization_BuyAndActivate()
    {
        Player.Boot();
        foreach (string cat in new[] { "PlaneBig", "PlaneSmall", "Hellicopter" })
            Assert.Equal(cat + "_0", HApi.Economy.GetActiveCustomizationItemID(cat));
        var economy = Get<IEconomyModel>();
        var item1 = new CustomizationID("PlaneSmall", "PlaneSmall_1");
        Assert.True(Player.Until(() => Player.Ready("CustomizationButton"), 3));
        Player.Click("CustomizationButton");
        Assert.True(Player.Until(() => Player.Ready("Hellicopter_2"), 2));   // the window builds its items one a frame

        HApi.Economy.AddSoftCurrency(4);
        AudioSource.Played.Clear();
        Player.Click("PlaneSmall_1");               // 4 < 5
        Assert.Contains(AudioSource.Played, c => c.name == "sfx_locked");
        Assert.False(economy.IsCustomizationItemUnlocked(item1));
        Assert.Equal(4, HApi.Economy.GetSoftCurrency());

        HApi.Economy.AddSoftCurrency(1);
        Player.Click("PlaneSmall_1");               // exactly the price
        Assert.True(economy.IsCustomizationItemUnlocked(item1));
        Assert.Equal(0, HApi.Economy.GetSoftCurrency());
        Assert.Equal("PlaneSmall_1", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));

        Player.Click("PlaneSmall_0");               // owned: switches back for free
        Assert.Equal("PlaneSmall_0", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));
        Assert.Equal(0, HApi.Economy.GetSoftCurrency());

        HApi.Economy.AddSoftCurrency(20);
        Player.Click("PlaneSmall_2");               // the retention gift
        Assert.False(economy.IsCustomizationItemUnlocked(new CustomizationID("PlaneSmall", "PlaneSmall_2")));
        Assert.Equal(20, HApi.Economy.GetSoftCurrency());
        Assert.Equal("PlaneSmall_0", HApi.Economy.GetActiveCustomizationItemID("PlaneSmall"));
    }
}
