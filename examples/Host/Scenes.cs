// The stand-in for the game's scene files: builders for "Core", "GameplayUI" and "Gameplay" and the prefabs
// they reference, holding what the game's code looks up, binds or calls. Art is blank placeholders.
using System;
using System.Linq;
using CalsaLio.AsyncLoader;
using CalsaLio.Back;
using CalsaLio.Core;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.GameplayUI;
using CalsaLio.GameplayUI.BottomMenu;
using CalsaLio.GameplayUI.Config;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.GameplayUI.Currency;
using CalsaLio.GameplayUI.Leaderboards;
using CalsaLio.GameplayUI.RedirectLinks;
using CalsaLio.GameplayUI.Score;
using CalsaLio.GameplayUI.TopBar;
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Loader;
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Quit;
using CalsaLio.Score;
using CalsaLio.Settings;
using CalsaLio.Settings.About;
using CalsaLio.Settings.ClearData;
using CalsaLio.Strange;
using CalsaLio.Utils.UI;
using CalsaLio.Windows;
using DG.Tweening;
using Planes.Animations;
using Planes.CoreModules;
using Planes.Game;
using Planes.Game.Aircrafts;
using Planes.Game.Aircrafts.Collisions;
using Planes.Game.Bounduary;
using Planes.Game.Customisation;
using Planes.Game.Landing;
using Planes.Game.Landing.Indicator;
using Planes.Game.Map;
using Planes.Game.SoftCurrency;
using Planes.GameInput;
using Planes.Levels;
using Planes.ObjectPool;
using Planes.Sound;
using Planes.Trajectory;
using Planes.Tutorial;
using Planes.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.B;

namespace Host
{
    public static class Scenes
    {
        // Physics layers (the project's collision matrix): planes touch planes and coins; bounds stop only the
        // planes' bouncers; warning circles meet warning circles; the finger meets the strips' snappers.
        public const int Touchable = 8, BoundLayer = 9, BouncerLayer = 10, WarnLayer = 11, CoinLayer = 12, FingerLayer = 13, SnapLayer = 14;

        public static void Register()
        {
            int[] all = { 0, Touchable, BoundLayer, BouncerLayer, WarnLayer, CoinLayer, FingerLayer, SnapLayer };
            foreach (int a in all)
                foreach (int b in all)
                    Physics2D.IgnoreLayerCollision(a, b, true);
            foreach (var (a, b) in new[] { (0, 0), (Touchable, Touchable), (Touchable, CoinLayer), (BoundLayer, BouncerLayer), (WarnLayer, WarnLayer), (FingerLayer, SnapLayer) })
                Physics2D.IgnoreLayerCollision(a, b, false);
            Engine.RegisterScene("Core", Core);
            Engine.RegisterScene("GameplayUI", GameplayUI);
            Engine.RegisterScene("Gameplay", Gameplay);
        }

        // ---------------- Core: the core context, the avatars, the window context with its window prefabs, the splash.
        private static void Core()
        {
            Go("CoreContext", null, typeof(CoreContextView));
            Go("AvatarsFactory", null, typeof(AvatarsFactory)).Set<AvatarsFactory>("avatars", Enumerable.Range(0, 6).Select(i => Spr("Avatar" + i)));
            var windows = Ui("Windows", null, typeof(Canvas));
            windows.GetComponent<Canvas>().sortingOrder = 10;
            windows.C<WindowContextView>().Set("autoStartContext", false).Set("windows", new[]
            {
                Settings(), Win<AboutWindow>("About", "Planes: draw each plane a path to its runway."), ClearData(), Quit(),
                Avatars(), Customization(), CurrencyBonus(), RetentionBonus(), Win<AsyncLoaderWindow>("Loading...", null, false), Leaderboard()
            });
            var splash = Ui("SplashScreen", null, typeof(Canvas), typeof(SplashScreen));
            splash.GetComponent<Canvas>().sortingOrder = 100;
            Txt("Logo", splash, "PLANES");
        }

        private static GameObject Win<T>(string title, string text = null, bool close = true) where T : Window
        {
            var w = Prefab(typeof(T).Name, true, typeof(T));
            w.Set<T>("backdrop", Ui("Backdrop", w, typeof(Image)));
            Txt("Title", w, title);
            if (text != null) Txt("Text", w, text);
            if (close) w.Set<T>("closeButton", Btn("CloseButton", w, "Close", typeof(HButton), typeof(BackHandler)));
            return w;
        }

        private static GameObject Settings()
        {
            var w = Win<SettingsWindow>("Settings");
            var option = Prefab("ToggleOption", true, typeof(ToggleOption));
            option.Set<ToggleOption>("toggleTransform", Ui("Toggle", option, typeof(Image), typeof(Toggle)))
                .Set("image", Ui("Icon", option, typeof(Image))).Set("text", Txt("Label", option, ""));
            Ui("Options", w, typeof(SettingsOptionsContentSpawner)).Set<SettingsOptionsContentSpawner>("toggleOptionPrefab", option)
                .Set("separator", Prefab("Separator", true, typeof(SettingOptionBase))).Set("soundSprite", Spr("IconSound")).Set("musicSprite", Spr("IconMusic"));
            Ui("Buttons", w, typeof(SettingsButtonsCreator)).Set<SettingsButtonsCreator>("buttonsPrefabs",
                new[] { PBtn("AboutButton", "About", typeof(AboutButton)), PBtn("ClearDataButton", "Clear data", typeof(ClearDataButton)) });
            return w;
        }

        private static GameObject ClearData()
        {
            var w = Win<ClearDataWindow>("Clear data", null);
            return w.Set<ClearDataWindow>("topText", Txt("TopText", w, "All progress will be deleted."))
                .Set("bottomText", Txt("BottomText", w, "Delete your data?"))
                .Set("confirmButton", Btn("ConfirmClearDataButton", w, "Delete", typeof(ConfirmClearDataButton)))
                .Set("closeButtonText", w.Kid("CloseButton/Label")).Set("topTextReplacement", "No internet connection.")
                .Set("bottomTextReplacement", "Try again when online.").gameObject;
        }

        private static GameObject Quit()
        {
            var w = Win<QuitWindow>("Quit the game?");
            Btn("CloseApplicationButton", w, "Quit", typeof(CloseApplicationButton));
            return w;
        }

        private static GameObject Avatars()
        {
            var w = Win<AvatarsWindow>("Choose an avatar");
            var button = PBtn("ChooseAvatarButton", null, typeof(ChooseAvatarButton));
            button.Set<ChooseAvatarButton>("frameObject", Txt("Chosen", button, "chosen")).Set("avatarImage", Ui("Avatar", button, typeof(Image)));
            return w.Set<AvatarsWindow>("buttonPrefab", button).Set("buttonsContainer", Ui("Grid", w)).gameObject;
        }

        private static GameObject Customization()
        {
            var w = Win<CustomizationWindow>("Customization");
            var item = PBtn("CustomizationItemButton", null, typeof(CustomizationItemButton));
            var description = Ui("Description", item);
            var price = Ui("Price", description);
            item.Set<CustomizationItemButton>("itemDescriptionParent", description).Set("itemIcon", Ui("Icon", description, typeof(Image)))
                .Set("priceGroup", price).Set("priceField", Txt("PriceText", price, "0"))
                .Set("currentlyActiveSign", Ui("ActiveSign", description)).Set("retentionBonusParent", Ui("GiftSign", item));
            var category = Prefab("Category", true, typeof(CustomizationCategoryView));
            category.GetComponent<CustomizationCategoryView>().itemButtonPrefab = item.GetComponent<CustomizationItemButton>();
            w.Set<CustomizationWindow>("breakingLinePrefab", Prefab("BreakingLine", true)).Set("itemsCategoryPrefab", category).Set("listTransform", Ui("List", w));
            Ui("CoinIcon", w, typeof(Image), typeof(SoftCurrencyIcon));
            var gift = Btn("RetentionBonusButton", w, null, typeof(RetentionBonusButton));
            var amount = Ui("AmountInfo", gift);
            gift.Set<RetentionBonusButton>("bonusIcon", Ui("Icon", gift, typeof(Image))).Set("headerField", Txt("Header", gift, ""))
                .Set("timerField", Txt("Timer", gift, "", typeof(TimerField))).Set("amountInfoGroup", amount).Set("amountInfoField", Txt("Amount", amount, ""));
            return w;
        }

        private static GameObject CurrencyBonus()
        {
            var w = Win<CurrencyBonusWindow>("Bonus!", null, false);
            var icon = Ui("InfoIcon", w, typeof(Image));
            var amount = Txt("Amount", w, "");
            return w.Set<CurrencyBonusWindow>("infoGraphics", new[] { icon, amount }).Set("infoIcon", icon).Set("amountField", amount)
                .Set("explosionEffectPrefab", Prefab("Explosion", true)).Set("explosionObjectPrefab", Prefab("FlyingCoin", true, typeof(Image))).gameObject;
        }

        private static GameObject RetentionBonus()
        {
            var w = Win<RetentionBonusWindow>("Your gift!");
            return w.Set<RetentionBonusWindow>("itemIcon", Ui("ItemIcon", w, typeof(Image)))
                .Set("rightRosetteTransform", Ui("RosetteRight", w)).Set("leftRosetteTransform", Ui("RosetteLeft", w)).gameObject;
        }

        private static GameObject Leaderboard()
        {
            var w = Win<LeaderboardWindow>("Leaderboard");
            w.Set<LeaderboardWindow>("entryText", Txt("Entry", w, "")).Set("entryAvatar", Ui("EntryAvatar", w, typeof(Image)));
            Ui("Nickname", w, typeof(InputField), typeof(NicknameView));
            Ui("CurrentAvatar", w, typeof(Image), typeof(CurrentAvatarView));
            Btn("AvatarsWindowButton", w, "Change avatar", typeof(AvatarsWindowButton));
            return w;
        }

        // ---------------- GameplayUI: the gameplay UI context and every view its bind commands mediate.
        private static void GameplayUI()
        {
            var root = Ui("GameplayUI", null, typeof(Canvas), typeof(GameplayUIContextView));
            var top = Ui("TopBar", root, typeof(Image), typeof(TopBarView), typeof(UIColor)).Set<UIColor>("colorType", GameplayUIColorType.TopBar).gameObject;
            Ui("CoinIcon", top, typeof(Image), typeof(SoftCurrencyIcon));
            Txt("SoftCurrencyText", top, "0", typeof(SoftCurrencyView), typeof(UIFont));
            Txt("Score", top, "0", typeof(ScoreView), typeof(UIFont));
            Txt("BestScore", top, "", typeof(BestScoreView), typeof(UIFont));
            Btn("LeaderboardButton", top, "Leaderboard", typeof(LeaderboardButton));
            Btn("PauseButton", top, "Pause", typeof(PauseButton), typeof(UIColor));
            Btn("QuitButton", top, "Quit", typeof(QuitButton), typeof(BackHandler));
            Btn("MoreGamesLink", root, "More games", typeof(RedirectLinksView)).Set<RedirectLinksView>("url", "https://example.com/more-games");
            var bonus = Btn("CurrencyBonusButton", root, null, typeof(CurrencyBonusButton));
            bonus.Set<CurrencyBonusButton>("amountField", Txt("Amount", bonus, ""));
            var cont = Btn("ContinueButton", root, "Continue", typeof(ContinueButton), typeof(UIColor));
            cont.Set<UIColor>("colorType", GameplayUIColorType.ContinueBackground);
            Ui("AdIcon", cont, typeof(Image), typeof(HideAdSprite));
            Btn("SkipContinueButton", root, "No thanks", typeof(SkipContinueButton));

            var menu = Ui("BottomMenu", root, typeof(BottomMenuView));
            F Slot(string name, string label, Type type, string states)
            {
                var button = Btn(name, Ui(name + "Anchor", menu), label, type, typeof(UIColor));
                return new F { ["button"] = button, ["startState"] = states.Contains('s'), ["gameplayState"] = states.Contains('g'),
                    ["pauseState"] = states.Contains('p'), ["continueState"] = states.Contains('c'), ["resultState"] = states.Contains('r') };
            }
            var data = new[]
            {
                Slot("ResumeButton", "Resume", typeof(ResumeButton), "p"), Slot("RestartButton", "Restart", typeof(RestartButton), "p"),
                Slot("ReplayButton", "Replay", typeof(ReplayButton), "r"), Slot("SettingsButton", "Settings", typeof(SettingsButton), "spr"),
                Slot("CustomizationButton", "Customize", typeof(CustomizationButton), "sr")
            };
            var custom = (GameObject)data[4]["button"];
            custom.Set<CustomizationButton>("customizationIcon", Ui("Icon", custom, typeof(Image)))
                .Set("retentionBonusIcon", Spr("GiftIcon")).Set("retentionBonusColor", new Color(1f, 0.8f, 0.2f, 1f));
            var timer = Txt("GiftTimer", custom, "", typeof(TimerField), typeof(RetentionBonusTimerView));
            timer.Set<RetentionBonusTimerView>("timerField", timer);
            ((GameObject)data[0]["button"]).Set<UIColor>("colorType", GameplayUIColorType.ResumeButton);
            menu.Set<BottomMenuView>("buttonsData", data);
        }

        // ---------------- Gameplay: camera, core modules, spawners, pool, sounds, skins, map, bounds, tutorial, HUD.
        private static void Gameplay()
        {
            var cam = Go("Main Camera", null, typeof(Camera));
            cam.transform.position = new Vector3(0, 0, -10);
            Go("EventSystem", null, typeof(EventSystem));
            var core = Go("Core", null, typeof(Core));
            var master = Go("GameMaster", null, typeof(GameMaster));
            var levels = Go("LevelSpawner", null, typeof(LevelSpawner));
            var spawner = Go("PlanesSpawner", null, typeof(PlanesSpawner));
            Go("ObjectPool", null, typeof(ObjectPool));
            Go("SoundController", null, typeof(SoundController)).Set<SoundController>("sounds", Enum.GetValues(typeof(SoundType)).Cast<SoundType>()
                .Select(t => new F { ["type"] = t, ["poolType"] = 0, ["clips"] = new[] { Ph<AudioClip>("snd_" + t) } }));

            var boom = Prefab("PlaneExplosion", false, typeof(ParticleSystem));
            var types = new[] { LandStripType.Hellicopter, LandStripType.PlaneSmall, LandStripType.PlaneBig };
            var planes = types.ToDictionary(t => t, t => Enumerable.Range(0, 3).Select(i => Plane(t, i, boom)).ToArray());
            Go("CustomisationController", null, typeof(CustomisationController)).Set<CustomisationController>("categories", types.Select(t => new F
            {
                ["categoryId"] = t.ToString(), ["stripType"] = t,
                ["items"] = Enumerable.Range(0, 3).Select(i => new F { ["itemId"] = $"{t}_{i}", ["aircraft"] = planes[t][i], ["icon"] = Spr($"Icon_{t}_{i}") })
            }));
            spawner.Set<PlanesSpawner>("spawnAreas", types.Select(t => new F
                { ["landstripType"] = t, ["distanceFromScreen"] = 0.8f, ["spawnSize"] = 0.4f, ["Color"] = Color.red }));
            levels.Set<LevelSpawner>("levelPrefabs", Enum.GetValues(typeof(EnvironmentType)).Cast<EnvironmentType>().Select(Env));

            var finger = Go("Finger", null, typeof(Finger), typeof(Rigidbody2D)).Layer(FingerLayer);
            finger.Circle(0.15f, true);
            finger.GetComponent<Rigidbody2D>().isKinematic = true;
            foreach (var (name, type, w, h) in new[] { ("BoundRight", 0, 0.4f, 12f), ("BoundLeft", 1, 0.4f, 12f), ("BoundTop", 2, 7f, 0.4f), ("BoundBottom", 3, 7f, 0.4f) })
                Go(name, null, typeof(Bound)).Layer(BoundLayer).Set<Bound>("boundType", type).gameObject.Box(w, h, false);
            var coin = Prefab("Coin", false, typeof(SpriteRenderer), typeof(Collectible)).Layer(CoinLayer);
            coin.Circle(0.3f, true);
            Go("SoftCurrencySpawner", null, typeof(SoftCurrencySpawner)).Set<SoftCurrencySpawner>("collectible", coin).Set("boundsOffset", 0.8f);

            var tutorial = Go("Tutorial", null, typeof(Tutorial));
            var line = new[] { (1.2f, -0.6f), (0.2f, 0.2f), (-1.5f, 0.6f), (-1.5f, 1.8f) }.Select((p, i) => Go("LinePoint" + i, tutorial).At(p.Item1, p.Item2)).ToArray();
            tutorial.Set<Tutorial>("tutorialLevelsAsset", Resources.Load<LevelsAsset>("Levels/TutorialLevels")).Set("linePoints", line)
                .Set("secondSpawnPoints", new[] { Go("SecondSpawn0", tutorial).At(-3.4f, -1f), Go("SecondSpawn1", tutorial).At(3.4f, 0.5f) })
                .Set("segments", 400).Set("aircraftPrefab", planes[LandStripType.PlaneSmall][0]).Set("spawnPoint", line[0]);
            var hint = Ui("TutorialHint", tutorial, typeof(Animation));
            hint.GetComponent<Animation>().clip = Ph<AnimationClip>("HandSwipe");
            hint.GetComponent<Animation>().wrapMode = WrapMode.Loop;
            hint.C<TutorialBehaviour>().Set("tutorialComponents", new[] { Txt("Hint", hint, "Drag the plane to its runway") });

            var hud = Ui("GameCanvas", null, typeof(Canvas), typeof(CountCoinsText));
            var touch = Ui("TouchArea", hud, typeof(Image), typeof(InputController));
            touch.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            var indicators = Ui("Indicators", hud, typeof(IndicatorsController));
            var arrow = Prefab("OffscreenIndicator", true, typeof(OffscreenIndicator));
            arrow.Set<OffscreenIndicator>("background", Ui("Arrow", arrow, typeof(Image))).Set("foreground", Ui("Icon", arrow, typeof(Image)));
            indicators.Set<IndicatorsController>("indicatorPrefab", arrow).Set("indicatorSetList", types.Select(t => new F
                { ["landstripType"] = t, ["backgroundColor"] = Color.white, ["foreground"] = Spr("Indicator_" + t) }));
            var play = Btn("PlayButton", hud, "Play");
            play.GetComponent<Button>().onClick.AddListener(core.GetComponent<Core>().StartGame);
            play.GetComponent<Button>().onClick.AddListener(() => play.SetActive(false));
            Txt("LevelText", hud, "", typeof(LevelText));
            var speed = Btn("SpeedButton", hud, null, typeof(SpeedChanger));
            speed.Set<SpeedChanger>("speedTiers", Enumerable.Range(1, 3).Select(i => new F { ["graphic"] = Spr("Speed" + i) }))
                .Set("buttonImg", Ui("SpeedIcon", speed, typeof(Image)));

            var map = Ui("TravelMap", hud, typeof(TravelMap));
            var panel = Ui("Map", map, typeof(Image));
            map.Set<TravelMap>("map", panel).Set("marker", Txt("Marker", panel, "you are here")).Set("pins",
                new[] { EnvironmentType.Meadow, EnvironmentType.Desert, EnvironmentType.Snow, EnvironmentType.Meadow }
                    .Select((e, i) => new F { ["environment"] = e, ["pin"] = Txt("Pin" + i, panel, e.ToString()).At(-300 + 200 * i, 0) }));
            panel.Off();

            var finished = Ui("LevelFinishedView", hud, typeof(Image), typeof(LevelFinishedView));
            Txt("Title", finished, "Level complete!");
            var (landed, bonus, total) = (Txt("Planes", finished, "", typeof(TextAnimation)), Txt("Bonus", finished, "", typeof(TextAnimation)), Txt("Total", finished, "", typeof(TextAnimation)));
            finished.Set<LevelFinishedView>("levelText", Txt("Level", finished, "")).Set("planesCountText", landed).Set("levelBonusText", bonus)
                .Set("totalScoreText", total).Set("overallUpdatedelay", 0.5f).Set("animations", Anims(landed, bonus, total))
                .Set("countCoinsText", hud).Set("getCoinText", Txt("Coins", finished, "0"));
            var next = Btn("NextLevelButton", finished, "Next", typeof(NextLevelButton));
            next.GetComponent<Button>().onClick.AddListener(next.GetComponent<NextLevelButton>().OnNextLevelClicked);
            finished.Off();

            var failed = Ui("LevelFailedView", hud, typeof(Image), typeof(LevelFailedView));
            var (failedLanded, failedTotal) = (Txt("Planes", failed, "", typeof(TextAnimation)), Txt("Total", failed, "", typeof(TextAnimation)));
            failed.Set<LevelFailedView>("headerText", Txt("Header", failed, "")).Set("planesCountText", failedLanded).Set("totalScoreText", failedTotal)
                .Set("overallUpdatedelay", 0.5f).Set("almostTextsList", new[] { "So close!", "Almost there!" }).Set("standardTextsList", new[] { "Crash!", "Mayday!" })
                .Set("animations", Anims(failedLanded, failedTotal)).Set("countCoinsText", hud).Set("getCoinText", Txt("Coins", failed, "0"));
            failed.Off();

            core.Set<Core>("inputController", touch).Set("gameMaster", master).Set("levelSpawner", levels)
                .Set("pathData", Resources.Load<PathData>("PathData")).Set("levelsAsset", Resources.Load<LevelsAsset>("Levels/Levels")).Set("tutorial", tutorial);
            master.Set<GameMaster>("spawner", spawner).Set("levelFinishedView", finished).Set("levelFailedView", failed);
        }

        private static F Anims(params GameObject[] texts) =>
            new F { ["animations"] = texts.Select(t => new F { ["delay"] = 0.2f, ["animation"] = t }) };

        // An aircraft: touch/collision body, path follower, skin, collision warning, screen-edge bouncer.
        private static GameObject Plane(LandStripType type, int skin, GameObject boom)
        {
            string name = $"{type}_{skin}";
            var plane = Prefab(name, false, typeof(Rigidbody2D)).Layer(Touchable);
            plane.Circle(type == LandStripType.PlaneBig ? 0.35f : 0.28f, false);
            var path = plane.C<AirPath>().Set("customLineGraphicData", new F { ["lineTexture"] = Ph<Texture2D>("PathLine") });
            plane.C<AutoPilot>().Set("airPath", path).Set("landingDistance", 1f);
            plane.C<Aircraft>().Set("targetLandstrip", type).Set("destroyParticles", boom);
            var look = Go("Skin", plane, typeof(SpriteRenderer), typeof(OnLandAlphaFade), typeof(SkinOrderChanger), typeof(SkinChanger));
            look.GetComponent<SpriteRenderer>().sprite = Spr(name);
            look.Set<SkinChanger>("directPathSkin", Spr(name + "_direct")).Set("indirectPathSkin", Spr(name));
            look.Set<SkinOrderChanger>("defaultOrder", 10);
            var warn = Go("Warning", plane, typeof(CollisionIncidator)).Layer(WarnLayer);
            warn.Circle(0.8f, true);
            warn.Set<CollisionIncidator>("indicator", Go("WarningGraphic", warn, typeof(SpriteRenderer), typeof(CollisionIndicatorGraphic)));
            Go("Bouncer", plane, typeof(BounduaryBouncer)).Layer(BouncerLayer).Circle(0.3f, true);
            return plane;
        }

        private static F Env(EnvironmentType env)
        {
            GameObject Piece(string name)
            {
                var piece = Prefab(name, false, typeof(EnvironmentObject));
                Go("Sprite", piece, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Spr($"{env}_{name}");
                return piece;
            }
            var tower = Piece("Tower");
            Go("Radar", tower, typeof(SpriteRenderer), typeof(DoTweenRotation), typeof(DoTweenPauser)).Set<DoTweenRotation>("animationData", new F
                { ["endValue"] = new Vector3(0, 0, -360), ["duration"] = 4f, ["mode"] = RotateMode.FastBeyond360, ["loops"] = -1 });
            var planeIndicator = Prefab("StripIndicator", true, typeof(PlaneStripIndicator));
            planeIndicator.Set<PlaneStripIndicator>("indicatorGraphic", Ui("Arrow", planeIndicator, typeof(Image))).Set("insideGraphic", Ui("Plane", planeIndicator, typeof(Image)));
            var heliIndicator = Prefab("HelipadIndicator", true, typeof(HelipadIndicator));
            heliIndicator.Set<HelipadIndicator>("indicatorGraphics", new[] { (0, 1), (1, 0), (0, -1), (-1, 0) }
                .Select(p => Ui("Arrow", heliIndicator, typeof(Image)).At(p.Item1 * 0.6f, p.Item2 * 0.6f)));
            GameObject Strip(string name, LandStripType type, float length, GameObject indicator, float maxSnapAngle = 90f)
            {
                var strip = Piece(name);
                strip.C<LandingStrip>().Set("type", type).Set("indicatorPrefab", indicator).Set("indicatorLocalPos", new Vector3(0, length / 2 + 0.6f, 0))
                    .Set("landingStart", new[] { Go("Start", strip).At(0, -length / 2), Go("End", strip).At(0, length / 2) });
                // the snapper's up points out of the approach end (Start): a finger entering a runway from the far end does not snap
                Go("Snapper", strip, typeof(Snapper)).At(0, 0, 180).Layer(SnapLayer).Set<Snapper>("maxSnapAngle", maxSnapAngle).gameObject.Box(0.9f, length + 0.3f, true);
                var lights = Go("Lights", strip, typeof(Lights));
                lights.Set<Lights>("lights", Enumerable.Range(0, 4).Select(i =>
                {
                    var light = Go("Light" + i, lights, typeof(LandingLight)).At(0, -length / 2 + i * length / 3);
                    Go("Bulb", light, typeof(SpriteRenderer));
                    return light;
                }));
                return strip;
            }
            return new F
            {
                ["environmentType"] = env, ["background"] = Piece("Background"), ["tower"] = tower, ["trees"] = new[] { Piece("Tree"), Piece("Bush") },
                ["bigLanding"] = Strip("BigStrip", LandStripType.PlaneBig, 1.6f, planeIndicator),
                ["smallLanding"] = Strip("SmallStrip", LandStripType.PlaneSmall, 1.2f, planeIndicator),
                ["heliPad"] = Strip("Helipad", LandStripType.Hellicopter, 0.4f, heliIndicator, 180f)
            };
        }
    }
}
