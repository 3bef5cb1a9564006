using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The canvas: UI.PanelsParrent's panels under the names UI maps them by, their texts and
/// buttons with the listeners the Inspector would hold, the pop-ups, and last the managers that
/// point into it. UI and then ChallengeController come after the other managers, so every
/// DataWasInitializedEvent subscriber has started before the last classes report in.
/// ChallengeController comes after UI so that on a challenge win UI shows the challenge panel
/// first and the gift panel then opens over it.
/// </summary>
static partial class Scene
{
    /// <summary>
    /// This order is the order of Panels and of the panels under PanelsParrent. Each name is also
    /// its key in p below, so a repeated name would put two panels in Panels but leave only the
    /// later one in p.
    /// </summary>
    static readonly string[] PanelNames =
    {
        "EndPanel", "GamePanel", "GAME MODES", "CHALLENGE", "PRACTICE", "AVOID RED", "STAY IN WHITE",
        "FOLLOW GREEN", "DiamondPanel", "BackPanel", "HATS", "NEW HAT", "SHARE", "SETTINGS", "FREE GIFT",
        "StartPanel", "PausePanel", "BoostPanel", "SaveMePanel"
    };

    /// <summary>
    /// ModeController's panels, in PLAY_MODE order from practice (4).
    /// </summary>
    static readonly string[] ModePanelNames = { "PRACTICE", "AVOID RED", "STAY IN WHITE", "FOLLOW GREEN" };

    static void BuildCanvas(Transform r, World world, GameStateManager gameState)
    {
        // Scripts made after the canvas; the listeners below reach them when tapped.
        UI ui = null;
        ChallengeController challenge = null;
        GiftController gift = null;

        GameObject canvas = Kit.Ui("Canvas", r);
        // Popup parents every pop-up to this field, so it has to be set before the first Popup
        // call.
        Canvas = canvas.transform;
        Kit.Add<WatchdogCanvas>(canvas);
        Kit.Add<TwoButtonsControl>(canvas);

        // Made as the canvas's first child, before any pop-up, so every pop-up added to Canvas
        // later draws over all the panels.
        PanelsParrent = Kit.Ui("Panels", Canvas).transform;
        Dictionary<string, Transform> p = new Dictionary<string, Transform>();
        foreach (string name in PanelNames)
        {
            CanvasGroup panel = Kit.Panel(name, PanelsParrent);
            Panels.Add(panel);
            p[name] = panel.transform;
        }

        // EndPanel, the main menu.
        Transform end = p["EndPanel"];
        EndPanelController endPanel = Kit.Add<EndPanelController>(end.gameObject);
        GameObject logo = Kit.Ui("Logo", end);
        GameObject scoreElement, highScoreElement;
        Text[] scoreTexts = ScoreElement("ScoreElement", end, out scoreElement);
        Text[] highScoreTexts = ScoreElement("HighScoreElement", end, out highScoreElement);
        // Both score blocks come from ScoreElement with the same placement; this moves the high
        // score block 50 units up from the score block.
        highScoreElement.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
        Animator highScoreAnimator = highScoreElement.AddComponent<Animator>();
        // HighScoreAnimationEventsScript sits on the same object as the Animator, where animation
        // events are sent, so it receives the three events below: the sound at 0 s, the confetti
        // at 0.5 s and Evt_DisableAnimator at 1.5 s.
        Kit.Set(Kit.Add<HighScoreAnimationEventsScript>(highScoreElement), "_ParticleSystem", new[] { Kit.Ui("UIConfetti", highScoreElement.transform).AddComponent<ParticleSystem>() });
        highScoreAnimator.AddEvent("NewHighScoreAnim", 0f, "Evt_SoundStart");
        highScoreAnimator.AddEvent("NewHighScoreAnim", 0.5f, "Evt_ShootUIConfetti");
        highScoreAnimator.AddEvent("NewHighScoreAnim", 1.5f, "Evt_DisableAnimator");
        Kit.Btn(end, "score", false, () => endPanel.QuickChangeScore());
        Button play = Kit.Btn(end, "play", false, () => ui.Evt_PlayGame());
        Button gameModes = Kit.Btn(end, "game modes", false, () => ui.Evt_ShowGameModesPanel());
        // Evt_ShowGiftPanel takes an int, so the GIFT value is cast. The free and ad gift buttons
        // share this one handler.
        Button freeGift = Kit.Btn(end, "free gift", false, () => ui.Evt_ShowGiftPanel((int)GIFT.free));
        Text timeToNextGift = Kit.Label("TimeToNextGift", end);
        Button adGift = Kit.Btn(end, "ad gift", false, () => ui.Evt_ShowGiftPanel((int)GIFT.ad));
        Kit.Btn(end, "hats", false, () => ui.Evt_ShowShopPanel(true));
        Kit.Btn(end, "share", false, () => ui.Evt_ShowSharePanel());
        Kit.Btn(end, "settings", false, () => ui.Evt_ShowSettingsPanel());
        // SocialManager.instance is read on each tap, not here, so it only has to exist once the
        // button can be pressed. The same holds for ShareController.Instance and world.Player
        // below.
        Kit.Btn(end, "leaderboard", false, () => SocialManager.instance.Evt_SocialPlatformAction());
        Kit.Set(endPanel, "scoreElementTexts", scoreTexts);
        Kit.Set(endPanel, "highScoreElementTexts", highScoreTexts);
        Kit.Set(endPanel, "_ScoreElement", scoreElement);
        Kit.Set(endPanel, "_HighScoreElement", highScoreElement);
        Kit.Set(endPanel, "_MuerteLogo", logo);
        Kit.Set(endPanel, "_PlayButton", play.gameObject);
        Kit.Set(endPanel, "_GameModesButton", gameModes.gameObject);
        Kit.Set(endPanel, "_PulsingButtons", new[] { freeGift.gameObject, adGift.gameObject });
        Kit.Set(endPanel, "_HighScoreAnimator", highScoreAnimator);

        // GamePanel: score, level, the modes' extra line, tutorial hints and the pause button.
        Transform game = p["GamePanel"];
        Text scoreText = Kit.Label("ScoreText", game);
        Text lvlText = Kit.Label("LvlText", game);
        Text additionalText = Kit.Label("AdditionalText", game);
        Text tutorialText = Kit.Label("TutorialText", game);
        GameObject tapHint = Kit.Ui("TapHint", game);
        // Starts hidden; UI gets it below as _TutorialAnimationElement.
        tapHint.SetActive(false);
        GameObject[] arrows = { Kit.Ui("ArrowLeft", game), Kit.Ui("ArrowRight", game) };
        Text fps = Kit.Label("FPS", game);
        Kit.Set(Kit.Add<FPSDisplay>(fps.gameObject), "GUIText", fps);
        Kit.Btn(game, "pause", false, () => ui.Evt_Pause());
        Kit.Set(Kit.Add<GameModesTimerControler>(game.gameObject), "_AdditionalTextInGamePanel", additionalText);

        // GAME MODES, with the icons its animations move.
        Transform modes = p["GAME MODES"];
        Text total = Kit.Label("Total", modes);
        // This button has two listeners: UI opens the challenge panel, and ChallengeController
        // shows the daily challenge on it.
        Button daily = Kit.Btn(modes, "daily", false, () => ui.Evt_ShowChallengeModePanel(), () => challenge.Evt_ShowDailyChallengePanel());
        Button practice = Kit.Btn(modes, "practice", false, () => ui.Evt_ShowPracticeModePanel());
        Button avoidRed = Kit.Btn(modes, "avoid red", false, () => ui.Evt_ShowAvoidRedModePanel());
        Button stayInWhite = Kit.Btn(modes, "stay in white", false, () => ui.Evt_ShowStayInWhiteModePanel());
        Button followGreen = Kit.Btn(modes, "follow green", false, () => ui.Evt_ShowStayInGreenModePanel());
        GameObject dailyRewardIcon = Kit.Ui("DailyRewardIcon", daily.transform);
        GameModesAnimations modesAnimations = Kit.Add<GameModesAnimations>(modes.gameObject);
        Kit.Set(modesAnimations, "DailyCrown", Kit.Ui("Crown", daily.transform));
        Kit.Set(modesAnimations, "PracticeDumbbell", Kit.Ui("Dumbbell", practice.transform));
        Kit.Set(modesAnimations, "RedIcon", Kit.Ui("Icon", avoidRed.transform));
        Kit.Set(modesAnimations, "WhiteIcon", Kit.Ui("Icon", stayInWhite.transform));
        Kit.Set(modesAnimations, "GreenIcon", Kit.Ui("Icon", followGreen.transform));
        Kit.Set(modesAnimations, "TotalLevelsFinishedText", total);

        // CHALLENGE, the daily challenge.
        Transform challengePanel = p["CHALLENGE"];
        Text dailyDescription = Kit.Label("DailyDescription", challengePanel);
        Text dailyTimer = Kit.Label("DailyChallengeTimer", challengePanel);
        GameObject rewardStripe = Kit.Ui("DailyRewardStripe", challengePanel);
        Kit.Label("Text", rewardStripe.transform, "REWARD: GIFT");
        GameObject completedStripe = Kit.Ui("DailyCompletedStripe", challengePanel);
        Kit.Label("Text", completedStripe.transform, "COMPLETED");
        Kit.Btn(challengePanel, "start", false, () => challenge.Evt_StartChallenge());

        // The four level modes: a count, the reward picture and the grid ModeController fills.
        GameObject[] scrollPanels = new GameObject[4];
        GameObject[] rewardImages = new GameObject[4];
        Text[] countTexts = new Text[4];
        // The three arrays above hold four entries, one per name in ModePanelNames and in the same
        // order. A fifth name would run past them.
        for (int i = 0; i < ModePanelNames.Length; i++)
        {
            Transform panel = p[ModePanelNames[i]];
            countTexts[i] = Kit.Label("CountLvlsText", panel);
            rewardImages[i] = Kit.Ui("RewardImage", panel);
            Kit.Add<RewardsScript>(rewardImages[i]);
            scrollPanels[i] = Kit.Ui("ScrollPanel", panel);
            scrollPanels[i].AddComponent<GridLayoutGroup>();
        }
        // Built under Kit.Blanks rather than on a panel, because it serves only as the
        // ButtonPrefab handed to ModeController.
        GameObject levelButton = Kit.Ui("LevelButton", Kit.Blanks);
        levelButton.AddComponent<Image>();
        // Every copy made from this template starts not interactable and with its GreenCircle
        // hidden.
        levelButton.AddComponent<Button>().interactable = false;
        Kit.Ui("Mark", levelButton.transform).AddComponent<Image>();
        GameObject greenCircle = Kit.Ui("GreenCircle", levelButton.transform);
        greenCircle.AddComponent<Image>();
        greenCircle.SetActive(false);
        Kit.Label("Text", levelButton.transform);

        // DiamondPanel: the counter the collected diamonds fly to.
        Transform diamondPanel = p["DiamondPanel"];
        GameObject diamondImage = Kit.Ui("DiamondImage", diamondPanel);
        Text diamondCounter = Kit.Label("DiamondCounter", diamondPanel);
        GameObject pointForDiamonds = Kit.Ui("PointForDiamonds", diamondPanel);
        // Placed 100 px in from the left and 100 px down from the top, using the screen height at
        // build time. On a 1080-high screen that is (100, 980); a later resize does not move it.
        pointForDiamonds.transform.position = new Vector3(100, Screen.height - 100, 0);

        // BackPanel: the title of the panel shown and the back button.
        Transform backPanel = p["BackPanel"];
        Text description = Kit.Label("DescriptionPanelText", backPanel);
        Kit.Btn(backPanel, "back", true, () => ui.Evt_Back());

        // HATS, the shop, and NEW HAT, the dressing room.
        Transform shop = p["HATS"];
        ShopController shopController = Kit.Add<ShopController>(shop.gameObject);
        Kit.Set(shopController, "_NoAdsPriceText", Kit.Label("NoAdsPrice", shop));
        Kit.Set(shopController, "_SkullRenderer", world.SkullRenderer);
        Kit.Btn(shop, "new hat", false, () => ui.Evt_ShowCurtainPanel());

        Kit.Btn(p["SHARE"], "share", false, () => ShareController.Instance.SendTextInSocialMedia());

        // SETTINGS: the toggles as the scene sets them on a first launch.
        Transform settingsPanel = p["SETTINGS"];
        SettingsController settings = Kit.Add<SettingsController>(settingsPanel.gameObject);
        Kit.Set(settings, "SoundsToggle", Kit.Tgl(settingsPanel, "sounds", true, settings.SoundsToggleMute));
        Kit.Set(settings, "MusicToggle", Kit.Tgl(settingsPanel, "music", true, settings.MusicToggleMute));
        Kit.Set(settings, "ControlsToggle", Kit.Tgl(settingsPanel, "alternative controls", false, settings.Evt_ControlsToggle));
        Kit.Set(settings, "ArrowsToggle", Kit.Tgl(settingsPanel, "arrows", true, settings.Evt_ControlsArrows));
        Kit.Set(settings, "RestorePurchaseGO", Kit.Btn(settingsPanel, "restore purchase", false).gameObject);

        // FREE GIFT: the box, its open button, the reward and the big back button.
        Transform giftPanel = p["FREE GIFT"];
        GameObject glowAndBackground = Kit.Ui("GiftGlowAndBlackBG", giftPanel);
        SpriteRenderer giftGlow = Kit.Ui("GiftGlow", glowAndBackground.transform).AddComponent<SpriteRenderer>();
        glowAndBackground.SetActive(false);
        GameObject giftBox = Kit.Ui("Gift", giftPanel);
        // The clip "clicked" fires Evt_PresentOpen at 0.8 s. ParticleDiamondEffect, added next, is
        // the only script on Gift to receive it.
        giftBox.AddComponent<Animator>().AddEvent("clicked", 0.8f, "Evt_PresentOpen");
        Kit.Add<ParticleDiamondEffect>(giftBox);
        Button open = Kit.Btn(giftPanel, "open", false, () => gift.Evt_OpenFreeGift());
        Text thankYou = Kit.Label("ThankYouForWatching", giftPanel);
        Text giftReward = Kit.Label("RewardFromGift", giftPanel);
        Button bigBack = Kit.Btn(giftPanel, "continue", true, () => ui.Evt_Back());
        GameObject giftDiamondsStart = Kit.Ui("StartPosForDiamonds", giftPanel);
        // Screen.width / 2 is integer division, so an odd width rounds down: a width of 1081 gives
        // 540.
        giftDiamondsStart.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        // The flow panels over the game.
        Kit.Btn(p["StartPanel"], "start", false, () => world.Player.Evt_StartEndlessWithoutBoost());
        Kit.Btn(p["PausePanel"], "resume", false, () => ui.Evt_UnPause());
        Transform boost = p["BoostPanel"];
        GameObject boostDiamonds = Kit.Ui("BoostDiamondsImage", boost);
        Kit.Label("Text", boostDiamonds.transform, "30 diamonds");
        GameObject boostAd = Kit.Ui("BoostAdImage", boost);
        Kit.Label("Text", boostAd.transform, "watch video");
        GameObject boostCircle = Kit.Ui("CircleBoostImage", boost);
        Kit.Btn(boost, "boost", false, () => ui.Evt_OnBoostButtonClicked());
        Transform saveMe = p["SaveMePanel"];
        Kit.Btn(saveMe, "save me", false, () => ui.Evt_OnSaveMeAdButtonClicked());
        Kit.Btn(saveMe, "no thanks", true, () => ui.Evt_DenySaveMe());

        // Pop-ups over the panels, lowest first.
        CanvasGroup newUpdateBackground = Popup("NewUpdatePanelBG", true);
        CanvasGroup newUpdate = Popup("NewUpdatePanel", true);
        NewUpdatePanelController newUpdateScript = Kit.Add<NewUpdatePanelController>(newUpdate.gameObject);
        // Children names these Glow0 and Glow1, and the stars Star0 to Star2.
        Kit.Set(newUpdateScript, "Glows", Children(newUpdate.transform, "Glow", 2));
        Kit.Set(newUpdateScript, "Stars", Children(newUpdate.transform, "Star", 3));
        Kit.Btn(newUpdate.transform, "ok", false, () => ui.Evt_OkButtonOnNewUpdatePopup());
        CanvasGroup loading = Popup("LoadingPanel", true);
        CanvasGroup message = Popup("CustomMessagePanel", true);
        Text messageText = Kit.Label("Text", message.transform);
        Button messageOk = Kit.Btn(message.transform, "ok", false);
        CanvasGroup confirmation = Popup("CustomConfirmationPanel", true);
        Text confirmationText = Kit.Label("Text", confirmation.transform);
        Button confirmationYes = Kit.Btn(confirmation.transform, "yes", false);
        Button confirmationNo = Kit.Btn(confirmation.transform, "no", true);
        CanvasGroup rateUs = Popup("CustomRateUsConfirmationPanel", true);
        RateUsAnimationpanelController rateUsScript = Kit.Add<RateUsAnimationpanelController>(rateUs.gameObject);
        Kit.Set(rateUsScript, "Glows", Children(rateUs.transform, "Glow", 2));
        Kit.Set(rateUsScript, "Hearts", Children(rateUs.transform, "Heart", 2));
        Text rateUsText = Kit.Label("Text", rateUs.transform);
        Button rateUsYes = Kit.Btn(rateUs.transform, "yes", false);
        Button rateUsNo = Kit.Btn(rateUs.transform, "no", true);
        // WhitePanel is the one pop-up left out of Modals, so taps still reach what lies under it.
        CanvasGroup white = Popup("WhitePanel", false);
        // SplashPanel is made last, so it draws over every panel and every other pop-up.
        Kit.Set(gameState, "SplashPanel", Popup("SplashPanel", true));

        // The managers that point into the canvas, then UI and ChallengeController.
        gift = Kit.Add<GiftController>(Kit.Obj("GiftController", r));
        Kit.Set(gift, "_Gift", giftBox);
        Kit.Set(gift, "_GiftButton", open.gameObject);
        Kit.Set(gift, "_BackBigButton", bigBack.gameObject);
        Kit.Set(gift, "_FreeGiftButtonInEndPanel", freeGift);
        Kit.Set(gift, "_RewardFromGiftText", giftReward);
        Kit.Set(gift, "_ThankYouForWatching", thankYou);
        Kit.Set(gift, "_TimeToNextGiftText", timeToNextGift);
        Kit.Set(gift, "_giftGlow", giftGlow);
        Kit.Set(gift, "_GiftGlowAndBlackBGElement", glowAndBackground);

        Kit.Set(world.Diamonds, "_PointForDiamonds", pointForDiamonds.GetComponent<RectTransform>());
        Kit.Set(world.Diamonds, "_DiamondImage", diamondImage);
        Kit.Set(world.Diamonds, "_DiamondCounterText", diamondCounter);
        Kit.Set(world.Diamonds, "_StartPosForDiamondsInGiftPanel", giftDiamondsStart.GetComponent<RectTransform>());

        ModeController modeController = Kit.Add<ModeController>(Kit.Obj("ModeController", r));
        Kit.Set(modeController, "ButtonPrefab", levelButton);
        Kit.Set(modeController, "ScrollPanel", scrollPanels);
        Kit.Set(modeController, "RewardImage", rewardImages);
        Kit.Set(modeController, "CountLvlsText", countTexts);
        // Both keys are at 1, so this curve gives 1 at any time; for example, Evaluate(0.5) is 1.
        // The same holds for _boostCurve below.
        modeController.greenCircleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));

        CustomPanelsController customPanels = Kit.Add<CustomPanelsController>(Kit.Obj("CustomPanelsController", r));
        Kit.Set(customPanels, "_LoadingPanel", loading);
        Kit.Set(customPanels, "_CustomMessagePanel", message);
        Kit.Set(customPanels, "_CustomMessagePanelText", messageText);
        Kit.Set(customPanels, "_CustomMessageButton", messageOk);
        Kit.Set(customPanels, "_CustomConfirmationPanel", confirmation);
        Kit.Set(customPanels, "_CustomConfirmationPanelText", confirmationText);
        Kit.Set(customPanels, "_CustomConfirmationYesButton", confirmationYes);
        Kit.Set(customPanels, "_CustomConfirmationNoButton", confirmationNo);
        Kit.Set(customPanels, "_CustomRateUsConfirmationPanel", rateUs);
        Kit.Set(customPanels, "_CustomRateUsConfirmationPanelText", rateUsText);
        Kit.Set(customPanels, "_CustomRateUsConfirmationYesButton", rateUsYes);
        Kit.Set(customPanels, "_CustomRateUsConfirmationNoButton", rateUsNo);

        // The listeners above read ui, challenge and gift when tapped, not when made. From this
        // assignment on, the ones that call ui reach this script.
        ui = Kit.Add<UI>(Kit.Obj("UI", r));
        Kit.Set(ui, "PanelsParrent", PanelsParrent.gameObject);
        Kit.Set(ui, "ScoreText", scoreText);
        Kit.Set(ui, "LvlText", lvlText);
        Kit.Set(ui, "AdditionalText", additionalText);
        Kit.Set(ui, "_boostDiamondsImage", boostDiamonds);
        Kit.Set(ui, "_boostAdImage", boostAd);
        Kit.Set(ui, "_circleBoostImage", boostCircle);
        ui._boostCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        Kit.Set(ui, "DescriptionPanelText", description);
        // Kit's button lists are copied here with ToArray, after every button above exists. A
        // button made after this line would be in neither array UI gets.
        Kit.Set(ui, "SoundDefaultSoundButtons", Kit.NormalButtons.ToArray());
        Kit.Set(ui, "SoundBackSoundButtons", Kit.BackButtons.ToArray());
        Kit.Set(ui, "_Arrows", arrows);
        Kit.Set(ui, "_WhitePanel", white);
        Kit.Set(ui, "_NewUpdatePanel", newUpdate);
        Kit.Set(ui, "_NewUpdatePanelBG", newUpdateBackground);
        Kit.Set(ui, "_TutorialText", tutorialText);
        Kit.Set(ui, "_TutorialAnimationElement", tapHint);

        challenge = Kit.Add<ChallengeController>(Kit.Obj("ChallengeController", r));
        Kit.Set(challenge, "_DailyDescription", dailyDescription);
        Kit.Set(challenge, "_DailyRewardStripe", rewardStripe);
        Kit.Set(challenge, "_DailyCompletedStripe", completedStripe);
        Kit.Set(challenge, "_DailyChallengePanel", challengePanel.gameObject);
        // The same AdditionalText label also goes to UI and to GameModesTimerControler.
        Kit.Set(challenge, "_AdditionalTextInGamePanel", additionalText);
        Kit.Set(challenge, "_DailyRewardIcon", dailyRewardIcon);
        Kit.Set(challenge, "_DailyChallengeTimer", dailyTimer);
    }

    /// <summary>
    /// A score block of the end panel: a title, a level and a number, over a CanvasGroup.
    /// </summary>
    static Text[] ScoreElement(string name, Transform parent, out GameObject element)
    {
        element = Kit.Ui(name, parent);
        element.AddComponent<CanvasGroup>();
        // The texts come back in the order Title, Level, Score, and EndPanelController gets them
        // in that order as one array.
        return new[] { Kit.Label("Title", element.transform), Kit.Label("Level", element.transform), Kit.Label("Score", element.transform) };
    }

    /// <summary>
    /// A pop-up on the canvas, hidden; a modal one takes every tap while it shows.
    /// </summary>
    static CanvasGroup Popup(string name, bool modal)
    {
        // Parented to Canvas, not PanelsParrent, so each pop-up comes after the panels and after
        // every earlier pop-up.
        CanvasGroup popup = Kit.Panel(name, Canvas, false);
        Panels.Add(popup);
        if (modal)
        {
            Modals.Add(popup);
        }
        return popup;
    }

    /// <summary>
    /// Names are numbered from 0: ("Star", 3) gives Star0, Star1 and Star2, and a count of 0 gives
    /// an empty array.
    /// </summary>
    static GameObject[] Children(Transform parent, string name, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            children[i] = Kit.Ui(name + i, parent);
        }
        return children;
    }
}
