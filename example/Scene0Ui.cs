// Scene 0's canvas: the Title, Game, Result and Debug panels with their sub panels, wired as the inspector would.
using System;
using DSSLocalize;
using Picker;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using B = global::Build;
using Sub = TitlePanel.SubPanelEmum;

public static partial class Scene0
{
    static Sprite[] digits;
    static AchieveText achieveText;

    // The canvas is under the GUI manager, which finds its panels among its children.
    static void BuildCanvas()
    {
        digits = new Sprite[10];
        for (int i = 0; i < 10; i++) digits[i] = new Sprite { name = "Digit" + i };
        achieveText = UiPrefab("AchieveText", new[] { typeof(AchieveText) },
            go => B.Set(go.GetComponent<AchieveText>(), "text", B.Text(go.transform, "AchieveName"))).GetComponent<AchieveText>();
        GUIManagerEx gui = Mgr<GUIManagerEx>();
        GameObject canvas = B.Ui("Canvas", gui.transform, typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1137, 640);
        TitleUi(canvas.transform);
        GameUi(canvas.transform);
        ResultUi(canvas.transform);
        DebugUi(canvas.transform);
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        return B.Ui(name, parent, typeof(T)).GetComponent<T>();
    }

    static T Panel<T>(Transform canvas) where T : Component
    {
        T panel = Add<T>(canvas, typeof(T).Name);
        panel.gameObject.SetActive(false);
        return panel;
    }

    static Text Word(Transform parent, string name, LocalizeKey key)
    {
        Text t = B.Text(parent, name);
        LocalizeItem item = t.gameObject.AddComponent<LocalizeItem>();
        B.Set(item, "key", key);
        B.Set(item, "text", t);
        return t;
    }

    static Button Btn(Transform parent, string name, UnityAction onClick, string label = null)
    {
        Button b = B.Button(parent, name, onClick);
        if (label != null) B.Text(b.transform, "Label", label);
        return b;
    }

    static Button Btn(Transform parent, string name, UnityAction onClick, LocalizeKey key)
    {
        Button b = B.Button(parent, name, onClick);
        Word(b.transform, "Label", key);
        return b;
    }

    static RectTransform Area(Transform parent, string name)
    {
        return (RectTransform)B.Ui(name, parent).transform;
    }

    static NumericToImageUGUI Number(Transform parent, string name, int count)
    {
        NumericToImageUGUI num = Add<NumericToImageUGUI>(parent, name);
        var images = new Image[count];
        for (int i = 0; i < count; i++) images[i] = Add<Image>(num.transform, "Digit" + i);
        B.Set(num, "digitImages", images);
        B.Set(num, "numberSprites", digits);
        return num;
    }

    // A UI prefab: a RectTransform root (the child of the asset holder) filled while still an asset.
    static GameObject UiPrefab(string name, Type[] comps, Action<GameObject> fill)
    {
        GameObject made = null;
        Engine.Prefab(name + "Asset", root =>
        {
            made = B.Ui(name, root.transform, comps);
            fill(made);
        });
        return made;
    }

    static AnimationCurve FlashCurve()
    {
        return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(1f, 0f));
    }

    // A picker on the panel, set as its <field>ScrollRect, with its content as <field>LayoutGroup.
    static void MakePicker(Component panel, string name, string field, Action<GameObject> onSelect)
    {
        PickerScrollRect picker = Add<PickerScrollRect>(panel.transform, name);
        picker.onSelectItem = onSelect;
        B.Set(panel, field + "ScrollRect", picker);
        B.Set(panel, field + "LayoutGroup", Add<PickerLayoutGroup>(picker.transform, name.Replace("Picker", "Content")));
    }

    static UnityAction Open(TitlePanel title, Sub id)
    {
        return () => title.OnPressSubPanelOpenButton((int)id);
    }

    static UnityAction Close(TitlePanel title, Sub id)
    {
        return () => title.OnPressCloseSubPanelButton((int)id);
    }

    static void TitleUi(Transform canvas)
    {
        TitlePanel title = Panel<TitlePanel>(canvas);
        Transform t = title.transform;
        var subs = new SubPanelBase[9];

        Transform main = (subs[(int)Sub.Main] = Add<SubPanelBase>(t, "TitleMain")).transform;
        Btn(main, "TapToStart", title.OnTapTitlePanel, LocalizeKey.TITLE_TAP_START);
        Btn(main, "AchieveButton", Open(title, Sub.Achieve), LocalizeKey.TITLE_ACHIEVE);
        Btn(main, "CreditButton", Open(title, Sub.Credit), LocalizeKey.TITLE_CREDIT);
        Btn(main, "OptionButton", Open(title, Sub.Option), LocalizeKey.TITLE_OPTION);
        Btn(main, "DriverButton", Open(title, Sub.Driver), LocalizeKey.TITLE_DRIVER);
        Btn(main, "StageButton", Open(title, Sub.StageSelect), LocalizeKey.TITLE_STAGE);
        B.Set(title, "everyPlayButton", Btn(main, "EveryPlayButton", Open(title, Sub.EveryPlay), "Everyplay").gameObject);
        B.Set(title, "quitGameButton", Btn(main, "QuitButton", title.OnPressQuitGame, "Quit").gameObject);

        Transform achieve = (subs[(int)Sub.Achieve] = Add<AchieveSubPanel>(t, "AchieveSubPanel")).transform;
        Word(achieve, "AchieveTitle", LocalizeKey.TITLE_ACHIEVE);
        B.Set(title, "achievementButton", Btn(achieve, "AchieveListButton", title.OnPressAchieveButton, "Show achievements").gameObject);
        Btn(achieve, "AchieveCloseButton", Close(title, Sub.Achieve), "Close");

        Transform credit = (subs[(int)Sub.Credit] = Add<CreditSubPanel>(t, "CreditSubPanel")).transform;
        Word(credit, "CreditTitle", LocalizeKey.TITLE_CREDIT);
        Btn(credit, "CreditCloseButton", Close(title, Sub.Credit), "Close");

        subs[(int)Sub.Option] = Option(t, title);
        subs[(int)Sub.Driver] = Driver(t, title);

        Transform every = (subs[(int)Sub.EveryPlay] = Add<SubPanelBase>(t, "EveryPlaySubPanel")).transform;
        every.gameObject.AddComponent<EveryplayPanel>();
        Btn(every, "AutoRecordOnButton", () => EveryPlayMgr.Instance.AutoRecord = true, "Auto record on");
        Btn(every, "AutoRecordOffButton", () => EveryPlayMgr.Instance.AutoRecord = false, "Auto record off");
        Btn(every, "EveryplayPageButton", () => UtilityMgr.Instance.NavigateEveryplayPage(), "Everyplay page");
        Btn(every, "EveryPlayCloseButton", Close(title, Sub.EveryPlay), "Close");

        VersionUpSubPanel up = Add<VersionUpSubPanel>(t, "VersionUpSubPanel");
        subs[(int)Sub.VersionUp] = up;
        B.Text(up.transform, "VersionUpText", "A new version is out");
        Btn(up.transform, "VersionUpYesButton", up.OnPressYES, "Update");
        Btn(up.transform, "VersionUpNoButton", up.OnPressNo, "Later");

        subs[(int)Sub.StageSelect] = Stage(t, title);

        FadeSubPanel fade = Add<FadeSubPanel>(t, "FadeSubPanel");
        subs[(int)Sub.Fade] = fade;
        B.Text(fade.transform, "FadeText", "Loading");
        Image gauge = Add<Image>(fade.transform, "FadeGauge");
        gauge.fillAmount = 0f;
        B.Set(fade, "gauge", gauge);

        B.Set(title, "subPanels", subs);
    }

    static SubPanelBase Option(Transform t, TitlePanel title)
    {
        OptionSubPanel option = Add<OptionSubPanel>(t, "OptionSubPanel");
        Transform o = option.transform;
        const int main = (int)OptionSubPanel.OptionSubPanelEnum.Main;
        const int serialId = (int)OptionSubPanel.OptionSubPanelEnum.SerialID;
        const int credit = (int)OptionSubPanel.OptionSubPanelEnum.Credit;

        Transform m = Add<SubPanelBase>(o, "OptionMain").transform;
        Word(m, "OptionTitle", LocalizeKey.TITLE_OPTION);
        Btn(m, "SerialButton", () => { option.CloseSubPanel(main); option.OpenSubPanel(serialId); }, "Serial code");
        Btn(m, "OptionCreditButton", () => { option.CloseSubPanel(main); option.OpenSubPanel(credit); }, LocalizeKey.TITLE_CREDIT);
        foreach (LanguageType lang in Enum.GetValues(typeof(LanguageType)))
        {
            Btn(m, lang + "Button", () => LocalizeMgr.Instance.SetAndSaveLanguageType(lang), lang.ToString());
        }
        Btn(m, "SoundOnButton", () => { SoundEffectMgr.Instance.SetMute(false); SoundEffect3DMgr.Instance.SetMute(false); }, "Sound on");
        Btn(m, "SoundOffButton", () => { SoundEffectMgr.Instance.SetMute(true); SoundEffect3DMgr.Instance.SetMute(true); }, "Sound off");
        Btn(m, "OptionCloseButton", Close(title, Sub.Option), "Close");

        SerialIDSubPanel serial = Add<SerialIDSubPanel>(o, "SerialIDSubPanel");
        Transform s = serial.transform;
        B.Set(serial, "serialIDInput", Add<InputField>(s, "SerialInput"));
        Btn(s, "SerialSendButton", serial.OnPressSendButton, "Send");
        Btn(s, "SerialBackButton", serial.CloseSelf, "Back");
        GameObject dialog = Add<Image>(s, "SerialDialog").gameObject;
        B.Set(serial, "Dialog", dialog);
        B.Set(serial, "DialogText", B.Text(dialog.transform, "SerialDialogText"));
        Btn(dialog.transform, "SerialDialogOKButton", serial.OnPressDialogOKButton, "OK");

        CreditSubPanel optionCredit = Add<CreditSubPanel>(o, "OptionCreditSubPanel");
        Word(optionCredit.transform, "OptionCreditTitle", LocalizeKey.TITLE_CREDIT);
        Btn(optionCredit.transform, "OptionCreditBackButton", () => { option.CloseSubPanel(credit); option.OpenSubPanel(main); }, "Back");

        B.Set(option, "subPanels", new SubPanelBase[] { m.GetComponent<SubPanelBase>(), serial, optionCredit });
        return option;
    }

    static SubPanelBase Driver(Transform t, TitlePanel title)
    {
        DriverSubPanel driver = Add<DriverSubPanel>(t, "DriverSubPanel");
        Transform d = driver.transform;
        Word(d, "DriverTitle", LocalizeKey.TITLE_DRIVER);
        MakePicker(driver, "BikePicker", "Player", driver.OnSelectPlayerItem);
        B.Set(driver, "PlayerDecideBtn", DecideButton(d, "BikeDecideButton", driver.OnPressDecidePlayer));
        MakePicker(driver, "DriverPicker", "Human", driver.OnSelectHumanItem);
        B.Set(driver, "HumanDecideBtn", DecideButton(d, "DriverDecideButton", driver.OnPressDecideHuman));
        Btn(d, "DriverCloseButton", Close(title, Sub.Driver), "Close");

        GameObject card = UiPrefab("PlayerCard", new[] { typeof(Image), typeof(PickerItem), typeof(PlayerParamItem) }, go =>
        {
            PlayerParamItem item = go.GetComponent<PlayerParamItem>();
            B.Set(item, "thumbnail", Add<Image>(go.transform, "Thumbnail"));
            B.Set(item, "nameText", B.Text(go.transform, "CardName"));
            foreach (string light in new[] { "speedLight", "handlingLight", "ridingLight" })
            {
                ParamRedLight lights = Add<ParamRedLight>(go.transform, light);
                lights.Lights = new GameObject[5];
                for (int i = 0; i < 5; i++) lights.Lights[i] = Add<Image>(lights.transform, "Light" + i).gameObject;
                B.Set(item, light, lights);
            }
            B.Set(item, "flashImage", Add<Image>(go.transform, "Flash"));
            B.Set(item, "flashAlphaCurve", FlashCurve());
        });
        B.Set(driver, "ItemPrefab", card.GetComponent<PlayerParamItem>());
        return driver;
    }

    static PlayerDecideButton DecideButton(Transform parent, string name, UnityAction onClick)
    {
        Button b = Btn(parent, name, onClick, LocalizeKey.DRIVER_DECIDE);
        PlayerDecideButton decide = b.gameObject.AddComponent<PlayerDecideButton>();
        B.Set(decide, "buttonText", B.Text(b.transform, "PriceText"));
        B.Set(decide, "lockedCannotBuy", StateImage(b.transform, "LockedCannotBuy", "Locked").gameObject);
        B.Set(decide, "SelectableImage", StateImage(b.transform, "Selectable", "Can ride"));
        B.Set(decide, "DecidedImage", StateImage(b.transform, "Decided", "Riding"));
        return decide;
    }

    // An overlay image with a word on it, so the printed screen shows the button's state.
    static Image StateImage(Transform parent, string name, string word)
    {
        Image image = Add<Image>(parent, name);
        B.Text(image.transform, name + "Text", word);
        return image;
    }

    static SubPanelBase Stage(Transform t, TitlePanel title)
    {
        StageSubPanel stage = Add<StageSubPanel>(t, "StageSubPanel");
        Transform s = stage.transform;
        Word(s, "StageTitle", LocalizeKey.TITLE_STAGE);
        MakePicker(stage, "StagePicker", "Stage", stage.OnSelectStageItem);
        GameObject item = UiPrefab("StageItem", new[] { typeof(Image), typeof(PickerItem), typeof(StageItem) }, go =>
        {
            StageItem si = go.GetComponent<StageItem>();
            B.Set(si, "Thumbnail", Add<Image>(go.transform, "Thumbnail"));
            B.Set(si, "flashImage", Add<Image>(go.transform, "Flash"));
            B.Set(si, "flashAlphaCurve", FlashCurve());
        });
        B.Set(stage, "StageItemPrefab", item.GetComponent<StageItem>());
        B.Set(stage, "StageNameText", B.Text(s, "StageNameText"));
        Image gauge = Add<Image>(s, "StageGauge");
        gauge.fillAmount = 0f;
        B.Set(stage, "Gauge", gauge);
        B.Set(stage, "CompleteText", Word(s, "CompleteText", LocalizeKey.STAGE_COMPLETE).gameObject);
        B.Set(stage, "MyLPText", B.Text(s, "MyLPText"));
        Button decide = B.Button(s, "StageDecideButton", stage.OnPressStageChange);
        StageDecideButton sdb = decide.gameObject.AddComponent<StageDecideButton>();
        B.Set(sdb, "PriceText", B.Text(decide.transform, "PriceText"));
        B.Set(sdb, "DecideImage", StateImage(decide.transform, "StageDecided", "Playing"));
        B.Set(sdb, "SelectableImage", StateImage(decide.transform, "StageSelectable", "Change stage"));
        B.Set(stage, "StageDecideBtn", sdb);
        Btn(s, "StageCloseButton", Close(title, Sub.StageSelect), "Close");
        return stage;
    }

    static void GameUi(Transform canvas)
    {
        GamePanel game = Panel<GamePanel>(canvas);
        Transform t = game.transform;
        B.Set(game, "distanceImageNum", Number(t, "GameDistance", 7));
        B.Set(game, "bestScoreText", Number(t, "GameBestScore", 7));
        B.Set(game, "lovePointText", Number(t, "GameLovePoint", 6));
        B.Set(game, "SpeedNeedle", Add<Image>(t, "SpeedNeedle").gameObject);
        GameObject pad = B.Ui("VirtualPad", t);
        B.Hold(pad.transform, "LeftControl", game.LeftButtonDown, game.LeftButtonUp);
        B.Hold(pad.transform, "RightControl", game.RightButtonDown, game.RightButtonUp);
        B.Hold(pad.transform, "DriftControl", game.DriftButtonDown, game.DriftButtonUp);
        B.Set(game, "VirtualPad", pad);
        foreach (string arrow in new[] { "leftArrow", "rightArrow" })
        {
            GameObject a = Add<Image>(pad.transform, arrow).gameObject;
            a.SetActive(false);
            B.Set(game, arrow, a);
        }
        GameObject find = Add<Image>(t, "FindQuery").gameObject;
        find.SetActive(false);
        B.Set(game, "findQuery", find);
        B.Set(game, "achieveTextPrefab", achieveText);
        Btn(t, "PauseButton", game.OnPressPauseButton, "Pause");
        Btn(t, "GameRetryButton", game.OnPressRetryButton, "Retry");

        PauseSubPanel pause = Add<PauseSubPanel>(t, "PauseSubPanel");
        GameObject menu = B.Ui("PauseParent", pause.transform);
        Btn(menu.transform, "ResumeButton", pause.OnPressResumeButton, "Resume");
        Btn(menu.transform, "PauseRetryButton", pause.OnPressRetry, "Retry");
        Btn(menu.transform, "GiveUpButton", pause.OnPressGiveUP, "Give up");
        GameObject count = B.Ui("CountDownParent", pause.transform);
        string[] words = { "GO!", "1", "2", "3" };
        var texts = new GameObject[words.Length];
        for (int i = 0; i < words.Length; i++) texts[i] = B.Text(count.transform, "Count" + i, words[i]).gameObject;
        B.Set(pause, "PauseParent", menu);
        B.Set(pause, "CountDownParent", count);
        B.Set(pause, "CountText", texts);
        B.Set(game, "pausePanel", pause);
    }

    static void ResultUi(Transform canvas)
    {
        ResultPanel result = Panel<ResultPanel>(canvas);
        Transform t = result.transform;
        B.Set(result, "distanceImageNum", Number(t, "ResultDistance", 7));
        B.Set(result, "bestDistanceText", Number(t, "ResultBestDistance", 7));
        B.Set(result, "lovePointText", Number(t, "ResultLovePoint", 6));
        B.Set(result, "garekiRemainText", Number(t, "GarekiRemain", 7));
        B.Set(result, "letterBox", new[] { Add<Image>(t, "LetterBoxTop").gameObject, Add<Image>(t, "LetterBoxBottom").gameObject });
        B.Set(result, "centeringIimages", new[] { B.Ui("CenteringImages", t) });
        RectTransform shot = Area(t, "ScreenShotParent");
        shot.sizeDelta = new Vector2(300, 300);
        B.Set(result, "screenshotParent", shot);
        B.Set(result, "screenShotImage", Add<RawImage>(shot, "ScreenShot"));
        B.Set(result, "PCDisableObjects", new GameObject[0]);
        B.Set(result, "PCScreenShotPosition", Area(t, "PCScreenShotPosition"));
        B.Set(result, "PCFreeGiftPos", Area(t, "PCFreeGiftPos"));
        B.Set(result, "PCGatyaGiftPos", Area(t, "PCGatyaGiftPos"));
        B.Set(result, "lovePointAnimParent", Area(t, "LovePointAnimParent"));
        GameObject heart = UiPrefab("LovePointAnimItem", new[] { typeof(ResultLovePointAnimItem) }, go =>
        {
            var images = new Image[3];
            for (int i = 0; i < images.Length; i++) images[i] = Add<Image>(go.transform, "Heart" + i);
            B.Set(go.GetComponent<ResultLovePointAnimItem>(), "images", images);
        });
        B.Set(result, "lovePointPrefab", heart.GetComponent<ResultLovePointAnimItem>());

        Transform main = Add<ResultMainSubPanel>(t, "ResultMain").transform;
        RectTransform free = Area(main, "FreeGiftParent");
        Button freeButton = B.Button(free, "FreeGiftButton", result.OnPressFreeGift);
        B.Set(result, "freeGiftParent", free);
        B.Set(result, "freeGiftButton", freeButton);
        B.Set(result, "freeGiftText", B.Text(freeButton.transform, "FreeGiftText"));
        GameObject movie = B.Ui("MovieGiftParent", main);
        B.Set(result, "movieGiftParent", movie);
        B.Set(result, "movieGiftButton", Btn(movie.transform, "MovieGiftButton", result.OnPressMovieGiftButton, "Watch a movie for a gift"));
        RectTransform gatya = Area(main, "GatyaParent");
        Button gatyaButton = B.Button(gatya, "GatyaButton", result.OnPressGatya);
        B.Set(result, "gatyaParent", gatya);
        B.Set(result, "gatyaButton", gatyaButton);
        B.Set(result, "gatyaText", B.Text(gatyaButton.transform, "GatyaText"));
        Btn(main, "BackTitleButton", result.OnPressBackTitle, "Title");
        Btn(main, "RetryButton", result.OnPressRetry, "Retry");
        Btn(main, "ShareSNSButton", result.OnPressShareSNS, "Share");
        Btn(main, "ShareVideoButton", result.OnPressShareVideoButton, "Share video");

        GatyaSubPanel gift = Add<GatyaSubPanel>(t, "GatyaSubPanel");
        Animator giftAnim = Add<Animator>(gift.transform, "GatyaAnim");
        B.Set(giftAnim.gameObject.AddComponent<GatyaUIEventTrigger>(), "director", gift);
        giftAnim.Bind("State", (int)DirectionState.FadeIn, 0.8f, "OnEndFadeIn");
        giftAnim.Bind("State", (int)DirectionState.FadeOut, 0.5f, "OnEndFadeOut");
        B.Set(gift, "anim", giftAnim);
        Transform spot = B.Go("GatyaViewSpot", gift.transform).transform;
        B.Set(gift, "viewSpot", spot);
        Rigidbody chair = B.Go("GatyaChair", gift.transform, typeof(Rigidbody)).GetComponent<Rigidbody>();
        chair.isKinematic = true;
        chair.useGravity = false;
        B.Set(gift, "chair", chair);
        Btn(gift.transform, "GatyaTap", gift.OnPressGatyaPanel, "Tap");

        ResultDirection direction = Add<ResultDirection>(t, "ResultDirection");
        Btn(direction.transform, "ResultDirectionTap", direction.OnPressResultDirection, "Tap");
        ResultDirectionBase gareki = Direction<ResultDirectionGareki>(direction, "DirectionGareki", "Debris cleared!", "GogogoSound", "BombSound");
        ResultDirectionAchieve achieve = Direction<ResultDirectionAchieve>(direction, "DirectionAchieve", "Achievements", "ShuryuuDanSound", null);
        B.Set(achieve, "achievePos", B.Ui("AchievePos", achieve.transform));
        B.Set(achieve, "achieveTextPrefab", achieveText);
        ResultDirectionBestScore best = Direction<ResultDirectionBestScore>(direction, "DirectionBestScore", "Best score!", "BanSound", null);
        B.Set(best, "scoreText", Number(best.transform, "BestScoreNumber", 7));
        B.Set(direction, "resultDirections", new ResultDirectionBase[] { gareki, achieve, best });

        ReviewSubPanel review = Add<ReviewSubPanel>(t, "ReviewSubPanel");
        B.Text(review.transform, "ReviewText", "Enjoying the ride? Please rate the game!");
        Btn(review.transform, "ReviewButton", review.OnPressDoReview, "Review");
        Btn(review.transform, "ReviewLaterButton", review.OnPressAskMeLator, "Later");
        Btn(review.transform, "ReviewNeverButton", review.OnPressNeverAsk, "Never");

        B.Set(result, "subPanels", new SubPanelBase[] { main.GetComponent<SubPanelBase>(), gift, direction, review });
    }

    // A result direction: its Animator's "State" (the fade-in, fixed, fade-out ordinal) plays clips whose events reach
    // AnimEventTrigger on the same child.
    static T Direction<T>(ResultDirection director, string name, string caption, string sound1, string sound2) where T : ResultDirectionBase
    {
        T d = Add<T>(director.transform, name);
        B.Text(d.transform, name + "Caption", caption);
        Animator anim = Add<Animator>(d.transform, name + "Anim");
        B.Set(anim.gameObject.AddComponent<AnimEventTrigger>(), "directionBase", d);
        anim.Bind("State", 0, 0.2f, sound1);
        if (sound2 != null) anim.Bind("State", 0, 0.4f, sound2);
        anim.Bind("State", 0, 0.6f, "OnEndFadeInComplete");
        anim.Bind("State", 2, 0.5f, "OnFadeOutComplete");
        B.Set(d, "anim", anim);
        B.Set(d, "director", director);
        return d;
    }

    // Left active in the scene, so the GUI manager opens it at the start.
    static void DebugUi(Transform canvas)
    {
        DebugPanel debug = Add<DebugPanel>(canvas, "DebugPanel");
        Transform t = debug.transform;
        Btn(t, "DebugShow", debug.OnPressShowButton);
        Transform p = B.Ui("DebugParent", t).transform;
        B.Set(debug, "DebugParent", p.gameObject);
        Btn(p, "DebugHide", debug.OnPressHideButton);
        Btn(p, "DebugDelSave", debug.OnPressDelSaveButton);
        Btn(p, "DebugAddLP500", debug.OnPressAddLP500);
        Btn(p, "DebugDead", debug.OnPressDead);
        Btn(p, "DebugUnlockBikeAndDriver", debug.OnPressUnlockBikeAndDriverk);
        Btn(p, "DebugFreeGift", debug.OnPressFreeGiftButton);
        Btn(p, "DebugUnlockFreeGift", debug.OnPressUnlockFreeGiftButton);
        Btn(p, "DebugMovieGift", debug.OnPressMovieGiftButton);
        Btn(p, "DebugUnlockMovieGift", debug.OnPressUnLockMovieGiftButton);
        for (int i = 0; i < 4; i++)
        {
            int lang = i;
            Btn(p, "DebugLanguage" + i, () => debug.OnPressSetLanguage(lang));
        }
        Btn(p, "DebugMove1000m", debug.OnPressMove1000m);
        Btn(p, "DebugDistance5000", debug.OnPressPathedDistance5000);
        for (int i = 0; i < Stages.Count; i++)
        {
            int stage = i;
            Btn(p, "DebugStage" + i, () => debug.OnPressStageChange(stage));
        }
    }
}
