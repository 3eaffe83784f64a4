/*
 * Ends rides on the result screen and checks what the result panel shows and pays. It covers
 * distance, love points, best score, debris and the screenshot, then the direction captions and
 * achievements paid at ten LP a point. Then come the free gift timer and payout, the reward movie
 * and a web setting that hides it, the gacha, the review prompt, sharing, and the ways back to a
 * ride or the title. Ride reaches the result by giving up from the pause menu. Num, Text and
 * IsOpen read the panel's digits, texts and sub-panels, and LP the ride's love points. Plays
 * raises the saved play count to a target before the next ride.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    static ResultPanel Result { get { return GUIManagerEx.Instance.GetPanel<ResultPanel>(); } }

    static bool IsOpen(ResultSubPanelEnum sub) { return Result.GetSubPanel(sub).IsOpen; }

    static string Num(string name) { return Host.Digits(Host.Find<NumericToImageUGUI>(name)); }

    static string Text(string name) { return Host.Find<Text>(name).text; }

    static int LP { get { return ScoreMgr.Instance.CurrentLovePoint; } }

    // A ride from the title (or a retry) through its opening, ended by giving up; the result's buttons are unlocked.
    static void Ride(World w, string start = "click TapToStart", params string[] during)
    {
        // 4.8 s takes the ride past its opening, where RideTests shows pause is ignored; the
        // commands in during run before giving up.
        w.Do(start, "wait 4.8");
        w.Do(during);
        w.Do("click PauseButton", "click GiveUpButton", "wait 1.5");
        Assert.Equal(GameState.Result, GameMgr.Instance.state);
    }

    /// <summary>
    /// Counts up one play at a time until the saved count reaches count and does nothing if it is
    /// already there, so Plays(14) from 6 adds 8.
    /// </summary>
    static void Plays(int count)
    {
        while (SaveMgr.Instance.LoadPlayCount() < count) SaveMgr.Instance.CountUpAndSavePlayCount();
    }

    [Fact]
    public void TheResultShowsDistanceLovePointsBestScoreDebrisScreenshotAndDirectionsInTurn()
    {
        using (var w = new World())
        {
            Ride(w, "click TapToStart", "click DebugShow", "click DebugDistance5000", "click DebugShow");
            float d = ScoreMgr.Instance.PathedDistance;
            // The digit widget shows the distance times 1000, truncated: 123.4567 becomes 123456.
            Assert.Equal(((int)(d * 1000f)).ToString(), Num("ResultDistance"));
            // One love point per 10 of distance, truncated: 123.4 gives 12.
            Assert.Equal((int)(d / 10), LP);
            Assert.Equal(LP.ToString(), Num("ResultLovePoint"));
            Assert.Equal(d, SaveMgr.Instance.LoadBestScore());
            // The remaining debris distance is shown the same way, times 1000.
            Assert.Equal(((int)(GarekiMgr.Instance.GetDistanceRemain() * 1000f)).ToString(), Num("GarekiRemain"));
            Assert.NotNull(Host.Find<RawImage>("ScreenShot").texture);
            // The saved screenshot must begin with the first four bytes of the PNG signature.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(ScreenShotMgr.Instance.GetDefaultTexturePath()).Take(4));

            // The three directions come in this order. Each appears 0.7 s after the previous tap,
            // only one is open at a time, and a tap plus 0.6 s moves on to the next.
            foreach (string caption in new[] { "DirectionGarekiCaption", "DirectionAchieveCaption", "DirectionBestScoreCaption" })
            {
                w.Do("wait 0.7");
                Assert.NotNull(Host.Find<Text>(caption));
                Assert.Single(Result.GetComponentsInChildren<ResultDirectionBase>());
                w.Do("click ResultDirectionTap", "wait 0.6");
            }
            // After the third direction that sub-panel closes and the main one opens.
            Assert.False(IsOpen(ResultSubPanelEnum.ResultDirection));
            Assert.True(IsOpen(ResultSubPanelEnum.Main));
        }
    }

    [Fact]
    public void AchievementsOfTheRideAreListedAndPaidTenLovePointsAPointEvenWhenSkipped()
    {
        using (var w = new World())
        {
            Ride(w, "click TapToStart", "click DebugShow", "click DebugDistance5000", "click DebugShow");
            int before = LP;
            // The tap ends the first direction; 1.3 s later the first achievement is named and
            // paid.
            w.Do("click ResultDirectionTap", "wait 1.3");
            Assert.Equal("Long rider", Text("AchieveName"));
            // At ten LP a point, +50 and then +150 in all mean 5 and 10 points.
            Assert.Equal(before + 50, LP);
            w.Do("wait 1.2");
            Assert.Equal("Distance master", Text("AchieveName"));
            Assert.Equal(before + 150, LP);
            // LP already holds the sum while the shown number still counts up; it matches only 4.5
            // s later.
            Assert.NotEqual((before + 150).ToString(), Num("ResultLovePoint"));
            w.Do("wait 4.5");
            Assert.Equal((before + 150).ToString(), Num("ResultLovePoint"));

            w.Do("click DebugShow", "click DebugDelSave");
            Ride(w, "click RetryButton", "click DebugDistance5000");
            before = LP;
            // These taps skip through the achievement list at once, yet LP still grows by the same
            // 150 as when it is watched.
            w.Do("click ResultDirectionTap", "wait 0.7", "click ResultDirectionTap", "click ResultDirectionTap", "wait 0.6");
            Assert.NotNull(Host.Find<Text>("DirectionBestScoreCaption"));
            Assert.Equal(before + 150, LP);
        }
    }

    [Fact]
    public void TheFreeGiftCountsDownAndOnceReadyPays200AfterItsAnimation()
    {
        using (var w = new World())
        {
            Ride(w);
            string text = Text("FreeGiftText");
            // The gift is not ready at first, so the button shows a countdown and is not
            // interactable.
            Assert.StartsWith("Free gift in ", text);
            Assert.False(Host.Find<Button>("FreeGiftButton").interactable);
            System.Threading.Thread.Sleep(1000); // the timer follows the clock, not game time
            w.Do("wait 0.1");
            // A real second later the countdown text must have changed.
            Assert.NotEqual(text, Text("FreeGiftText"));

            w.Do("click DebugShow", "click DebugUnlockFreeGift", "wait 1.05");
            int before = LP;
            w.Do("click FreeGiftButton");
            Assert.True(IsOpen(ResultSubPanelEnum.Gatya));
            Assert.False(IsOpen(ResultSubPanelEnum.Main));
            // Taking the gift moves the next free time more than 14 minutes ahead; it is saved as
            // ticks in a string and parsed back with long.Parse.
            Assert.True(new DateTime(long.Parse(SaveMgr.Instance.LoadNextFreeGiftTime())) > DateTime.Now.AddMinutes(14));
            w.Do("wait 0.5");
            // The 200 LP arrive between 0.5 s and 1 s after the click, not at the click itself.
            Assert.Equal(before, LP);
            w.Do("wait 0.5");
            Assert.Equal(before + 200, LP);
            w.Do("click GatyaTap", "wait 0.6");
            Assert.True(IsOpen(ResultSubPanelEnum.Main));
            Assert.False(IsOpen(ResultSubPanelEnum.Gatya));
            // Back on main the button is off again, with the next gift in the future.
            Assert.False(Host.Find<Button>("FreeGiftButton").interactable);
        }
    }

    [Fact]
    public void TheFreeGiftTimeIsSetAtFirstFoldsHoursIntoMinutesAndIsReadyOnceItHasPassed()
    {
        using (var w = new World())
        {
            // The next gift time exists from the first start. Its distance from now must fall in
            // (m - 1, m] minutes for m of 15, 30 or 60, e.g. 29.6 fits 30.
            double minutes = (new DateTime(long.Parse(SaveMgr.Instance.LoadNextFreeGiftTime())) - DateTime.Now).TotalMinutes;
            Assert.Contains(new[] { 15, 30, 60 }, m => minutes > m - 1 && minutes <= m);

            // 70.5 minutes ahead must read "70:" and more, so the minutes are not cut at 60; the
            // value is flushed before Boot.
            SaveMgr.Instance.SaveNextFreeGiftTime(DateTime.Now.AddMinutes(70.5).Ticks.ToString());
            SaveMgr.Instance.FlushSave();
            w.Boot();
            Ride(w);
            Assert.StartsWith("Free gift in 70:", Text("FreeGiftText"));
            Assert.False(Host.Find<Button>("FreeGiftButton").interactable);

            // A time one second past reads as ready: the text changes and the button becomes
            // interactable.
            SaveMgr.Instance.SaveNextFreeGiftTime(DateTime.Now.AddSeconds(-1).Ticks.ToString());
            SaveMgr.Instance.FlushSave();
            w.Boot();
            Ride(w);
            Assert.Equal("Get free gift", Text("FreeGiftText"));
            Assert.True(Host.Find<Button>("FreeGiftButton").interactable);
        }
    }

    [Fact]
    public void AFinishedRewardMoviePays200AndASkippedOneNothing()
    {
        using (var w = new World())
        {
            Ride(w);
            int before = LP;
            // Before Advertisement.NextResult is set, the movie pays 200 at once and disables the
            // button.
            w.Do("click DebugShow", "click DebugUnlockMovieGift", "click MovieGiftButton");
            Assert.Equal(before + 200, LP);
            Assert.False(Host.Find<Button>("MovieGiftButton").interactable);

            // NextResult chooses the outcome of the next movie; a skipped one must be logged and
            // pay nothing, in the ride's LP and in the save.
            Advertisement.NextResult = ShowResult.Skipped;
            w.Do("click DebugUnlockMovieGift", "click MovieGiftButton");
            Assert.True(w.Logged("-> Skipped"));
            Assert.Equal(before + 200, LP);
            Assert.Equal(before + 200, SaveMgr.Instance.LoadLovePoint());
        }
    }

    [Fact]
    public void AWebSettingOfZeroHidesTheMovieGift()
    {
        using (var w = new World())
        {
            // With MovieGiftSetting served as 0, the result holds no MovieGiftButton, so Host.Find
            // gives null.
            w.Serve("MovieGiftSetting", "0", 2.5f);
            Ride(w);
            Assert.Null(Host.Find<Button>("MovieGiftButton"));
        }
    }

    [Fact]
    public void AGatyaDrawNeeds1000LovePointsPaysThemAndUnlocksAndShowsABikeOrRider()
    {
        using (var w = new World())
        {
            // With 500 LP saved and booted, the ride starts at 500 and the gacha text names the
            // 500 still missing.
            SaveMgr.Instance.SaveLovePoint(500);
            SaveMgr.Instance.FlushSave();
            w.Boot();
            Ride(w);
            Assert.False(Host.Find<Button>("GatyaButton").interactable);
            Assert.Equal("500 LP more for the gacha", Text("GatyaText"));
            w.Do("click DebugShow", "click DebugAddLP500");
            // DebugAddLP500 reaches exactly 1000, the price, and the button turns on.
            Assert.Equal(1000, LP);
            Assert.True(Host.Find<Button>("GatyaButton").interactable);

            w.Do("click GatyaButton");
            // A draw takes all 1000, in the ride's LP and in the save alike.
            Assert.Equal(0, LP);
            Assert.Equal(0, SaveMgr.Instance.LoadLovePoint());
            Assert.True(IsOpen(ResultSubPanelEnum.Gatya));
            w.Do("wait 1");
            // One second after the draw one model stands under GatyaViewSpot. Its name is a prefab
            // name plus "(Clone)", matched against bikes and riders to find which unlock to check.
            Transform spot = GameObject.Find("GatyaViewSpot").transform;
            Assert.Equal(1, spot.childCount);
            string shown = spot.GetChild(0).name;
            int bike = Array.FindIndex(Prefabs.Bikes, b => b.name + "(Clone)" == shown);
            int rider = Array.FindIndex(Prefabs.Riders, r => r.name + "(Clone)" == shown);
            // A model that matches no bike is taken as a rider; the shown name is the failure
            // message.
            Assert.True(bike >= 0 ? SaveMgr.Instance.LoadPlayerUnlock(bike) : SaveMgr.Instance.LoadDriverUnlock(rider), shown);

            w.Do("click GatyaTap", "wait 0.6");
            // GatyaTap removes the model, and at 0 LP the text asks for the full 1000 again.
            Assert.Equal(0, spot.childCount);
            Assert.True(IsOpen(ResultSubPanelEnum.Main));
            Assert.False(Host.Find<Button>("GatyaButton").interactable);
            Assert.Equal("1000 LP more for the gacha", Text("GatyaText"));
        }
    }

    [Fact]
    public void TheReviewPromptShowsAtTheFifthPlayBeforeTheDirectionsAndReviewOpensTheStore()
    {
        using (var w = new World())
        {
            // The saved count is raised to 4, so this ride is the fifth play.
            Plays(4);
            Ride(w);
            // The review sub-panel opens and the directions wait behind it.
            Assert.True(IsOpen(ResultSubPanelEnum.Review));
            Assert.False(IsOpen(ResultSubPanelEnum.ResultDirection));
            w.Do("click ReviewButton", "wait 0.1");
            Assert.True(w.Logged("OpenURL market://"));
            Assert.Equal(SaveMgr.ReviewState.Reviewed, SaveMgr.Instance.LoadReviewState());
            Assert.False(IsOpen(ResultSubPanelEnum.Review));
            Assert.True(IsOpen(ResultSubPanelEnum.ResultDirection));
        }
    }

    [Fact]
    public void TheReviewPromptComesEveryTenPlaysAfterLaterButNotAfterNeverOrReviewed()
    {
        using (var w = new World())
        {
            Plays(4);
            Ride(w);
            // Later closes the prompt, and the next play shows none.
            w.Do("click ReviewLaterButton");
            Assert.False(IsOpen(ResultSubPanelEnum.Review));
            Ride(w, "click RetryButton");
            Assert.False(IsOpen(ResultSubPanelEnum.Review));
            // At play 15 (14 saved plus this ride), ten after the fifth, the prompt comes back.
            Plays(14);
            Ride(w, "click RetryButton");
            Assert.True(IsOpen(ResultSubPanelEnum.Review));
            w.Do("click ReviewNeverButton");
            Assert.Equal(SaveMgr.ReviewState.NeverAsk, SaveMgr.Instance.LoadReviewState());
            // After NeverAsk there is no prompt at play 25, and after Reviewed none at 35; no
            // OpenURL is logged, as ReviewButton is never pressed in this test.
            Plays(24);
            Ride(w, "click RetryButton");
            Assert.False(IsOpen(ResultSubPanelEnum.Review));
            SaveMgr.Instance.SaveReviewState(SaveMgr.ReviewState.Reviewed);
            Plays(34);
            Ride(w, "click RetryButton");
            Assert.False(IsOpen(ResultSubPanelEnum.Review));
            Assert.False(w.Logged("OpenURL"));
        }
    }

    [Fact]
    public void TheSnsShareCarriesDistanceStoreLinkAndScreenshotAndTheVideoSharePlaysTheRecording()
    {
        using (var w = new World())
        {
            Ride(w);
            w.Do("click ShareSNSButton");
            string path = ScreenShotMgr.Instance.GetDefaultTexturePath();
            // The share text has the distance with two decimals, then the store link; only its
            // start is checked.
            string text = "I rode " + ScoreMgr.Instance.PathedDistance.ToString("0.00") + " m! https://play.google.com/store/apps/details?id=";
            Assert.True(w.Logged("SocialConnector.Share text=\"" + text), text);
            Assert.True(w.Logged("image=\"" + path + "\""));
            byte[] png = File.ReadAllBytes(path);
            // The image starts with the full eight-byte PNG signature, and the IEND chunk type
            // sits just before the final four-byte CRC.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
            Assert.Equal("IEND", System.Text.Encoding.ASCII.GetString(png, png.Length - 8, 4));
            w.Do("click ShareVideoButton");
            // The video share plays recording 1.
            Assert.True(w.Logged("Everyplay plays recording 1"));
        }
    }

    [Fact]
    public void RetryStartsANewRideAndTheTitleComesBackByButtonOrReturn()
    {
        using (var w = new World())
        {
            Ride(w);
            // Retry starts over at once: in game, in the opening, with the distance back at 0.
            w.Do("click RetryButton", "wait 0.1");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
            Assert.True(PlayerMgr.Instance.IsCurrentOpening());
            Assert.Equal(0f, ScoreMgr.Instance.PathedDistance);

            // "wait 0" stands where the start command goes, since the ride already runs after
            // Retry.
            Ride(w, "wait 0", "click DebugShow", "click DebugDistance5000", "click DebugShow");
            // Return does nothing while directions remain; once six taps have run through them,
            // Return goes to the title.
            w.Do("key Return");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
            for (int i = 0; i < 6; i++) w.Do("click ResultDirectionTap", "wait 0.7");
            w.Do("key Return");
            Assert.Equal(GameState.Title, GameMgr.Instance.state);
            Assert.Contains("[TitleMain]", w.Screen());

            Ride(w);
            w.Do("click BackTitleButton");
            Assert.Equal(GameState.Title, GameMgr.Instance.state);
            Assert.Contains("[TitleMain]", w.Screen());
            // Each tagged prop keeps one hit detector however often the title comes back.
            Assert.Equal(5, GameObject.FindWithTag("DynamicObjectParent").GetComponentsInChildren<CollisionEventDetector>(true).Length);
        }
    }
}
