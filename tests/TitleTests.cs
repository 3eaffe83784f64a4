/*
 * Drives the title screen. It covers booting on the saved stage and the version check against a
 * served check file. It also opens and closes each sub panel, saves and places the chosen bike and
 * rider, and keeps the chosen language. IsOpen reads each sub panel's state from the TitlePanel
 * held by GUIManagerEx, so the checks follow the panel's own state rather than the screen text.
 */
using UnityEngine;
using Xunit;
using Sub = TitlePanel.SubPanelEmum;

public class TitleTests
{
    /// <summary>
    /// Reports whether one sub panel of the title is open right now.
    /// </summary>
    static bool IsOpen(Sub sub)
    {
        return GUIManagerEx.Instance.GetPanel<TitlePanel>().GetSubPanel(sub).IsOpen;
    }

    [Fact]
    public void BootLoadsTheLastPlayedStageAndOpensTheTitle()
    {
        // No server is served here, so the boot relies only on the saved stage.
        using (var w = new World(null))
        {
            SaveMgr.Instance.SaveLastUsedPlayStage(1);
            SaveMgr.Instance.FlushSave();
            // A one-second boot is already enough for the title state and for a tap to start the
            // game.
            w.Boot(1f);
            Assert.Equal(2, DataBaseMgr.Instance.GetStageNum());
            Assert.Equal(GameState.Title, GameMgr.Instance.state);
            Assert.Contains("[TitlePanel]", w.Screen());
            w.Do("click TapToStart", "wait 1");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
        }
    }

    [Fact]
    public void ANewerVersionOpensThePromptWhoseButtonsWork()
    {
        using (var w = new World())
        {
            // Serve writes check/AndroidVersion with "2" and reboots on that folder. That value
            // opens the prompt, while "1" in the next test does not.
            w.Serve("AndroidVersion", "2", 1.5f);
            Assert.True(IsOpen(Sub.VersionUp));
            w.Do("click VersionUpYesButton");
            Assert.True(w.Logged("OpenURL market://"));
            Assert.False(IsOpen(Sub.VersionUp));
            Assert.True(IsOpen(Sub.Main));

            // The server folder still points at the served one, so the restart brings the prompt
            // back to test No.
            w.Boot(1.5f);
            w.Do("click VersionUpNoButton");
            Assert.False(IsOpen(Sub.VersionUp));
            Assert.True(IsOpen(Sub.Main));
        }
    }

    [Fact]
    public void TheSameVersionJustUnlocksTheTitle()
    {
        using (var w = new World())
        {
            w.Serve("AndroidVersion", "1", 1.5f);
            Assert.False(IsOpen(Sub.VersionUp));
            // Opening the credits proves the title took input after the version check.
            w.Do("click CreditButton");
            Assert.True(IsOpen(Sub.Credit));
        }
    }

    [Fact]
    public void EachTitleSubPanelOpensAndCloses()
    {
        using (var w = new World())
        {
            // Each row pairs a panel's open button, its close button and the sub panel they drive.
            var panels = new[] {
                new { open = "AchieveButton", close = "AchieveCloseButton", sub = Sub.Achieve },
                new { open = "CreditButton", close = "CreditCloseButton", sub = Sub.Credit },
                new { open = "OptionButton", close = "OptionCloseButton", sub = Sub.Option },
                new { open = "DriverButton", close = "DriverCloseButton", sub = Sub.Driver },
                new { open = "EveryPlayButton", close = "EveryPlayCloseButton", sub = Sub.EveryPlay },
                new { open = "StageButton", close = "StageCloseButton", sub = Sub.StageSelect },
            };
            foreach (var p in panels)
            {
                w.Do("click " + p.open);
                // The button name is passed as the failure message, so a failing row names itself.
                Assert.True(IsOpen(p.sub), p.open);
                Assert.False(IsOpen(Sub.Main));
                // Only the achievements panel has an extra button, and it must log
                // ShowAchievementsUI.
                if (p.sub == Sub.Achieve)
                {
                    w.Do("click AchieveListButton");
                    Assert.True(w.Logged("ShowAchievementsUI"));
                }
                w.Do("click " + p.close);
                Assert.False(IsOpen(p.sub), p.close);
                Assert.True(IsOpen(Sub.Main));
            }
        }
    }

    [Fact]
    public void AnUnlockedBikeOrRiderIsSavedAndPutAtTheStartButALockedOneIsNot()
    {
        using (var w = new World())
        {
            // Bike 1 is still locked, so deciding on it leaves the saved bike at 0.
            w.Do("click DriverButton", "pick BikePicker 1", "click BikeDecideButton");
            Assert.Equal(0, SaveMgr.Instance.LoadLastUsedPlayer());

            // Unlocking through PlayerMgr lets the same picks be saved this time.
            PlayerMgr.Instance.SetPlayerUnlock(1);
            PlayerMgr.Instance.SetDriverUnlock(1);
            w.Do("pick BikePicker 1", "click BikeDecideButton", "pick DriverPicker 1", "click DriverDecideButton", "wait 0.1");
            Assert.Equal(1, SaveMgr.Instance.LoadLastUsedPlayer());
            Assert.Equal(1, SaveMgr.Instance.LoadLastUsedHuman());
            // The live bike and rider must be of the same types as the prefabs picked at index 1.
            Assert.IsType(Prefabs.Bikes[1].GetType(), PlayerMgr.Instance.GetPlayer());
            Assert.IsType(Prefabs.Riders[1].GetType(), PlayerMgr.Instance.GetPlayerHuman());
            Vector3 start = GameObject.Find("PlayerStart").transform.position;
            // The swapped bike must sit within one unit of PlayerStart after the short wait.
            Assert.True(Vector3.Distance(start, PlayerMgr.Instance.GetPlayer().transform.position) < 1f);

            w.Do("click DriverCloseButton", "click TapToStart", "wait 1");
            // After a ride and a restart, the saved choices are loaded again.
            w.Boot();
            Assert.IsType(Prefabs.Bikes[1].GetType(), PlayerMgr.Instance.GetPlayer());
            Assert.IsType(Prefabs.Riders[1].GetType(), PlayerMgr.Instance.GetPlayerHuman());
        }
    }

    [Fact]
    public void AChosenLanguageChangesTheWordsAndComesBackAfterARestart()
    {
        using (var w = new World())
        {
            // The word is read in the boot language, so it can be compared once Japanese is
            // chosen.
            string english = LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.TITLE_OPTION);
            w.Do("click OptionButton", "click JapaneseButton");
            string japanese = LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.TITLE_OPTION);
            Assert.NotEqual(english, japanese);
            Assert.Contains("OptionTitle: \"" + japanese + "\"", w.Screen());
            w.Do("click OptionCloseButton");
            // Once the option panel closes, the title's tap text is also shown in the new
            // language.
            Assert.Contains("\"" + LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.TITLE_TAP_START) + "\"", w.Screen());

            w.Do("click TapToStart", "wait 1");
            // After the restart the language must still be Japanese, and the title must show its
            // words in it.
            w.Boot();
            Assert.Equal(LanguageType.Japanese, LocalizeMgr.Instance.CurrentLanguageType);
            Assert.Contains("\"" + LocalizeMgr.Instance.GetWord(DSSLocalize.LocalizeKey.TITLE_TAP_START) + "\"", w.Screen());
        }
    }
}
