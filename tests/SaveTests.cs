/*
 * Checks that values written through SaveMgr survive a restart of the game on the same save
 * folder, and that the debug menu's delete-save button clears them.
 */
using Xunit;

public class SaveTests
{
    [Fact]
    public void SavedValuesComeBackAfterARestartAndTheResetClearsThem()
    {
        using (var w = new World())
        {
            SaveMgr.Instance.SaveLovePoint(123);
            SaveMgr.Instance.SaveLanguageType((int)LanguageType.Chinese);
            SaveMgr.Instance.SaveBestScore(45.5f);
            SaveMgr.Instance.SaveNextFreeGiftTime("638000000000000000");
            // The values are flushed before w.Boot, which restarts the game on the same save
            // folder, so the loads below read what the earlier run stored.
            SaveMgr.Instance.FlushSave();
            w.Boot();
            Assert.Equal(123, SaveMgr.Instance.LoadLovePoint());
            Assert.Equal((int)LanguageType.Chinese, SaveMgr.Instance.LoadLanguageType());
            Assert.Equal(45.5f, SaveMgr.Instance.LoadBestScore());
            Assert.Equal("638000000000000000", SaveMgr.Instance.LoadNextFreeGiftTime());

            w.Do("click DebugShow", "click DebugDelSave");
            w.Boot();
            // After the delete and a restart, love points read 0 and the language reads -1.
            Assert.Equal(0, SaveMgr.Instance.LoadLovePoint());
            Assert.Equal(-1, SaveMgr.Instance.LoadLanguageType());
        }
    }
}
