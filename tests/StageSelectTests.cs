/*
 * Covers the stage select panel: its distance gauge and Complete text, buying a locked stage with
 * love points, switching stage through a fade, and the saved stage and player surviving a restart.
 */
using Xunit;

public class StageSelectTests
{
    [Fact]
    public void StageSelectShowsTheGaugeBuysAStageWhenTheLPCoverItAndChangesToIt()
    {
        using (var w = new World())
        {
            // With 6000 distance saved, Downtown's gauge reads 1.00 and shows Complete, while 299
            // LP is not enough to buy Harbor.
            SaveMgr.Instance.SavePathedDistanceSum(6000f);
            SaveMgr.Instance.SaveLovePoint(299);
            SaveMgr.Instance.FlushSave();
            w.Boot();
            w.Do("click StageButton");
            string s = w.Screen();
            Assert.Contains("StageNameText: \"Downtown\"", s);
            Assert.Contains("StageGauge: 1.00", s);
            Assert.Contains("CompleteText: \"Complete\"", s);

            w.Do("pick StagePicker 1", "click StageDecideButton");
            Assert.Contains("StageNameText: \"Harbor\"", w.Screen());
            // Deciding on Harbor shows its name, but with 299 LP it stays locked.
            Assert.False(SaveMgr.Instance.LoadStageUnlock(1));
            // The debug button raises LP from 299 to 799. Buying Harbor leaves 499, so it cost 300
            // in this run.
            w.Do("click DebugShow", "click DebugAddLP500", "pick StagePicker 1", "click StageDecideButton");
            Assert.True(SaveMgr.Instance.LoadStageUnlock(1));
            Assert.Contains("MyLPText: \"499\"", w.Screen());

            // A second decide on the now unlocked stage starts the change. The fade gauge shows
            // first, and after two seconds the title is back on stage 1 with 10 gareki loaded.
            w.Do("click StageDecideButton");
            Assert.Contains("FadeGauge", w.Screen());
            w.Do("wait 2");
            Assert.StartsWith("state Title, stage 1", w.Screen());
            Assert.DoesNotContain("FadeGauge", w.Screen());
            Assert.Equal(10, GarekiMgr.Instance.GarekiList.Count);
            w.Do("click StageCloseButton", "click TapToStart", "wait 1");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
            // After the restart GetStageNum reads 2, the same value TitleTests expects once
            // last-used stage 1 is saved.
            w.Boot();
            Assert.Equal(2, DataBaseMgr.Instance.GetStageNum());
        }
    }

    [Fact]
    public void ARideSavesTheDistanceToItsStagesGaugeWhichIsNotCompleteBelowFull()
    {
        using (var w = new World())
        {
            // The debug menu switches to stage 1 and sets the distance before the ride starts.
            w.Do("click DebugShow", "click DebugStage1", "wait 2", "click DebugDistance5000", "click TapToStart", "wait 4.8");
            // The run is given up and the player goes back to the title, so the stage select shows
            // what the ride saved.
            w.Do("click PauseButton", "click GiveUpButton", "wait 1.5", "click BackTitleButton", "wait 1", "click StageButton");
            Assert.Contains("StageGauge: 0.50", w.Screen());
            Assert.DoesNotContain("CompleteText", w.Screen());
            // Picking stage 0 shows an empty gauge, so the ride's distance went only to stage 1's
            // gauge.
            w.Do("pick StagePicker 0");
            Assert.Contains("StageGauge: 0.00", w.Screen());
        }
    }
}
