/*
 * Checks the debug panel's buttons, pressed through World.Do command strings, against the managers
 * they act on. Outside a ride these are love points, unlocks, total distance, language and stage.
 * A second test covers the move and death buttons in a ride and the gift buttons on its result.
 * Each test opens its own World in a using block, so nothing carries over from one test to the
 * next.
 */
using Xunit;

public class DebugTests
{
    [Fact]
    public void DebugButtonsOutsideARideDoWhatTheirNamesSay()
    {
        using (var w = new World())
        {
            w.Do("click DebugShow");
            // The screen text shows a button's name in parentheses, so finding DebugAddLP500 there
            // proves the panel opened.
            Assert.Contains("(DebugAddLP500)", w.Screen());
            w.Do("click DebugAddLP500", "click DebugUnlockBikeAndDriver", "click DebugDistance5000");
            Assert.Equal(500, SaveMgr.Instance.LoadLovePoint());
            // Every bike index below the player parameter count must read unlocked, and on the
            // next line every rider index below the human count.
            for (int i = 0; i < PlayerParamMgr.Instance.GetPlayerParamCount(); i++) Assert.True(PlayerMgr.Instance.GetPlayerUnlock(i));
            for (int i = 0; i < PlayerParamMgr.Instance.GetHumanParamCount(); i++) Assert.True(PlayerMgr.Instance.GetDriverUnlock(i));
            Assert.Equal(5000f, ScoreMgr.Instance.PathedDistanceSum);
            // Counts down from 3, so the last click leaves language 0; each click is checked
            // against the LanguageType of the same number, e.g. DebugLanguage2 gives
            // (LanguageType)2.
            for (int i = 3; i >= 0; i--)
            {
                w.Do("click DebugLanguage" + i);
                Assert.Equal((LanguageType)i, LocalizeMgr.Instance.CurrentLanguageType);
            }
            // Stage buttons count from 0 while GetStageNum counts from 1, so DebugStage1 gives 2
            // and DebugStage0 gives 1; each read comes 2 s after its click.
            w.Do("click DebugStage1", "wait 2");
            Assert.Equal(2, DataBaseMgr.Instance.GetStageNum());
            w.Do("click DebugStage0", "wait 2");
            Assert.Equal(1, DataBaseMgr.Instance.GetStageNum());
            w.Do("click DebugHide");
            Assert.DoesNotContain("[DebugPanel]", w.Screen());
        }
    }

    [Fact]
    public void DebugButtonsInARideAndOnTheResultDoWhatTheirNamesSay()
    {
        using (var w = new World())
        {
            w.Do("click DebugShow", "click TapToStart", "wait 5", "click DebugMove1000m");
            Assert.True(ScoreMgr.Instance.PathedDistance > 1000f);
            w.Do("click DebugDead", "wait 4");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
            w.Do("wait 1");

            int lp = SaveMgr.Instance.LoadLovePoint();
            // Of these three clicks the sum must be exactly 200 LP.
            w.Do("click DebugUnlockFreeGift", "click DebugMovieGift", "click DebugUnlockMovieGift", "wait 0.1");
            Assert.Equal(lp + 200, SaveMgr.Instance.LoadLovePoint());
            // The screen shows a button's text in quotes after its name, so these two checks only
            // prove that both gift buttons carry text.
            Assert.Contains("(FreeGiftButton) \"", w.Screen());
            Assert.Contains("(MovieGiftButton) \"", w.Screen());
            // The free gift adds another 200, seen after 3 s, so lp + 400 in all.
            w.Do("click DebugFreeGift", "wait 3");
            Assert.Equal(lp + 400, SaveMgr.Instance.LoadLovePoint());
        }
    }
}
