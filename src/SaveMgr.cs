/*
 * Gives each persisted setting and progress value a named save and load method on top of one
 * SaveSettingFile, savefile.txt, created in Awake. Each pair uses a fixed key and a default that
 * Load is given for when the key has no value; booleans are stored as 1 or 0, enums as their int
 * value and the free gift time as a string. Writes go into the SaveSettingFile and are flushed
 * when the title and result states end, or on demand through FlushSave. Distance sums are kept per
 * stage, and unlock and achievement values use a prefix plus an index or name as key.
 */
using UnityEngine;

public class SaveMgr : ManagerBase<SaveMgr>
{
    /// <summary>
    /// Created in Awake, so every method here relies on SaveMgr's Awake having run before it is
    /// called.
    /// </summary>
    SaveSettingFile settingSave;

	protected override void Awake()
	{
		base.Awake();
		settingSave = new SaveSettingFile("savefile.txt");
	}

    protected override void EndTitle()
    {
        base.EndTitle();
        // Flushing as the title and result states end writes out the values changed while those
        // states were active.
        FlushSave();
    }

    protected override void EndResult()
    {
        base.EndResult();
        FlushSave();
    }

    // 全て戻す
    public void ResetSave()
    {
        // Delegates entirely to SaveSettingFile.ResetSave.
        settingSave.ResetSave();
    }

    // 即、セーブ
    public void FlushSave()
    {
        settingSave.Flush();
    }

	#region 設定項目
    const string WindowsKey = "";
  	const string MuteBGMKey = "MuteBGM";
	const int MuteBGMDefaultValue = 0;
	const string MuteSEKey = "MuteSE";
	const int MuteSEDefaultValue = 0;
    #endregion

    #region 全体
    // BGMミュート
    public void SaveMuteBGM(bool isMute)
    {
        // Stored as 1 or 0; the matching load tests for exactly 1, so any other stored number
        // reads as false.
        settingSave.Save(MuteBGMKey, isMute ? 1 : 0);
    }
    public bool LoadMuteBGM()
    {
        return (settingSave.Load(MuteBGMKey, MuteBGMDefaultValue) == 1) ? true : false;
    }
    // SEミュート
    public void SaveMuteSE(bool isMute)
    {
        settingSave.Save(MuteSEKey, isMute ? 1 : 0);
    }
    public bool LoadMuteSE()
    {
        return (settingSave.Load(MuteSEKey, MuteSEDefaultValue) == 1) ? true : false;
    }
    #endregion

    #region プレイカウント
    const string PlayCountKey = "PlayCount";
    const int PlayCountDefaultValue = 0; // デフォルト値

    /// <summary>
    /// プレイヤーがゲームを起動した回数をセーブします。
    /// </summary>
    public void CountUpAndSavePlayCount()
    {
        // Reads and writes back through the same key, so each call adds one; from the default 0
        // the first call stores 1.
        SavePlayCount(LoadPlayCount() + 1);
    }
    void SavePlayCount(int num)
    {
        settingSave.Save(PlayCountKey, num);
    }

    /// <summary>
    /// プレイヤーがゲームを起動した回数を取得します。
    /// </summary>
    public int LoadPlayCount()
    {
        return settingSave.Load(PlayCountKey, PlayCountDefaultValue);
    }
    #endregion

    #region レビュー状態
    const string ReviewStateKey = "ReviewState";
    const int ReviewStateDefaultValue = 0; // デフォルト値

    /// <summary>
    /// Saved as its int value, so None is 0, NeverAsk 1, AskLater 2 and Reviewed 3, and reordering
    /// the members would change the meaning of values already saved.
    /// </summary>
    public enum ReviewState
    {
        None,
        NeverAsk,
        AskLater,
        Reviewed
    }

    /// <summary>
    /// プレイヤーのレビュー状態をセーブします。
    /// </summary>
    public void SaveReviewState(ReviewState state)
    {
        settingSave.Save(ReviewStateKey, (int)state);
    }

    /// <summary>
    /// プレイヤーのレビュー状態を取得します。
    /// </summary>
    public ReviewState LoadReviewState()
    {
        // With nothing saved the default 0 casts to None; any stored number is cast without a
        // range check.
        return (ReviewState)settingSave.Load(ReviewStateKey, ReviewStateDefaultValue);
    }
    #endregion レビュー状態

    // LovePointの保存
    #region Life 
    const string LovePointKey = "LovePoint";
    const int LovePointDefaultValue = 0;
    //セーブする
    public void SaveLovePoint(int num)
    {
        settingSave.Save(LovePointKey, num);
    }
    //ロードする
    public int LoadLovePoint()
    {
        return settingSave.Load(LovePointKey, LovePointDefaultValue);
    }
    #endregion Life

    // BestScoreの保存
    #region BestScore 
    const string BestScoreKey = "BestScore";
    const float BestScoreDefaultValue = 0f;
    //セーブする
    public void SaveBestScore(float num)
    {
        // Stored as a float; ScoreMgr passes the longest single-run distance here.
        settingSave.Save(BestScoreKey, num);
    }
    //ロードする
    public float LoadBestScore()
    {
        return settingSave.Load(BestScoreKey, BestScoreDefaultValue);
    }
    #endregion BestScore

    // PathedDistanceSumの保存
    #region PathedDistanceSum 
    const string PathedDistanceSumKey = "PathedDistanceSum";
    const float PathedDistanceSumDefaultValue = 0f;

    /// <summary>
    /// Only scratch space for the composed key, rebuilt on every call that uses it.
    /// </summary>
    string CombPathedDistanceSumKey;
    //セーブする
    public void SavePathedDistanceSum(float num)
    {
        Debug.Log("Save StageNum:" + SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum());
        // Stage 1 keeps the plain key and every other stage appends its number, so stage 3 writes
        // PathedDistanceSum_Stage3. The stage is read from DataBaseMgr at call time, so it decides
        // which stage the sum is stored under.
        if (SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum() == 1)
        {
            settingSave.Save(PathedDistanceSumKey, num);
        } else
        {
            CombPathedDistanceSumKey = "PathedDistanceSum_Stage" + SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum();
            Debug.Log("Save CombPathedDistanceSumKey:" + CombPathedDistanceSumKey);

            settingSave.Save(CombPathedDistanceSumKey, num);
        }
    }
    //ロードする
    public float LoadPathedDistanceSum()
    {
        Debug.Log("Load StageNum:" + SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum());

        // Mirrors SavePathedDistanceSum so that each stage reads back the key it wrote.
        if (SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum() == 1)
        {
            return settingSave.Load(PathedDistanceSumKey, PathedDistanceSumDefaultValue);
        } else
        {
            CombPathedDistanceSumKey = "PathedDistanceSum_Stage" + SingletonMonoBehaviour<DataBaseMgr>.Instance.GetStageNum();
            Debug.Log("Load CombPathedDistanceSumKey:" + CombPathedDistanceSumKey);
            return settingSave.Load(CombPathedDistanceSumKey, PathedDistanceSumDefaultValue);

        }
    }

    //ロードする
    public float GetLoadPathedDistanceSum(int num)
    {
        // Unlike the two methods above, num here is zero-based: 0 reads the plain stage 1 key and
        // 2 reads PathedDistanceSum_Stage3.
        num +=1;
        if (num == 1)
        {
            return settingSave.Load(PathedDistanceSumKey, PathedDistanceSumDefaultValue);
        } else
        {
            CombPathedDistanceSumKey = "PathedDistanceSum_Stage" + num;
            Debug.Log("Load CombPathedDistanceSumKey:" + CombPathedDistanceSumKey);
            return settingSave.Load(CombPathedDistanceSumKey, PathedDistanceSumDefaultValue);

        }
    }
    #endregion LocalPathedDistanceSum

    // LastUsedPlayerの保存
    #region LastUsedPlayer 

    const string LastUsedPlayerKey = "LastUsedPlayer";
    const int LastUsedPlayerDefaultValue = 0;
    //セーブする
    public void SaveLastUsedPlayer(int num)
    {
        settingSave.Save(LastUsedPlayerKey, num);
    }
    //ロードする
    public int LoadLastUsedPlayer()
    {
        return settingSave.Load(LastUsedPlayerKey, LastUsedPlayerDefaultValue);
    }
    #endregion LastUsedPlayer

    // LastUsedHumanの保存
    #region LastUsedHuman 

    const string LastUsedHumanKey = "LastUsedHuman";
    const int LastUsedHumanDefaultValue = 0;
    //セーブする
    public void SaveLastUsedHuman(int num)
    {
        settingSave.Save(LastUsedHumanKey, num);
    }
    //ロードする
    public int LoadLastUsedHuman()
    {
        return settingSave.Load(LastUsedHumanKey, LastUsedHumanDefaultValue);
    }
    #endregion LastUsedHuman

    // LastUsedPlayStageの保存
    #region LastUsedPlayStage

    const string LastUsedPlayStageKey = "LastUsedPlayStage";
    const int LastUsedPlayStageDefaultValue = 0;
    public void SaveLastUsedPlayStage(int num)
    {
        settingSave.Save(LastUsedPlayStageKey, num);
    }
    public int LoadLastUsedPlayStage()
    {
        return settingSave.Load(LastUsedPlayStageKey, LastUsedPlayStageDefaultValue);
    }
    #endregion LastUsedPlayStage

    // FreeGiftの保存
    #region FreeGift

    const string NextFreeGiftTimeKey = "NextFreeGiftTime";
    const string NextFreeGiftTimeDefaultValue = "";

    public void SaveNextFreeGiftTime(string str)
    {
        // The value is a tick count written as a string by RewardMgr; RewardMgr reads the empty
        // default as no schedule existing yet.
        settingSave.Save(NextFreeGiftTimeKey, str);
    }
    public string LoadNextFreeGiftTime()
    {
        return settingSave.Load(NextFreeGiftTimeKey, NextFreeGiftTimeDefaultValue);
    }
    #endregion FreeGift

    // Achieveの保存
    #region Achieve
    const string AchievePrefixKey = "Achieve_";
    public void SaveAchieveData(string key, int num)
    {
        // The caller's key is prefixed with Achieve_, keeping achievement names apart from the
        // other keys; an unsaved achievement reads as 0.
        settingSave.Save(AchievePrefixKey + key, num);
    }
    public int LoadAchieveData(string key)
    {
        return settingSave.Load(AchievePrefixKey + key, 0);
    }
    #endregion

    // Unlockの保存
    #region Unlock
    const string DriverPrefixKey = "Driver_";
    const string PlayerPrefixKey = "Player_";
    const string StagePrefixKey = "Stage_";
    public void SaveDriverUnlock(int driverIndex, bool unlock)
    {
        // The key is the prefix plus the index, for example Driver_2; unsaved indices load as
        // locked because the default is 0.
        settingSave.Save(DriverPrefixKey + driverIndex, unlock?1:0);
    }
    public bool LoadDriverUnlock(int driverIndex)
    {
        return (settingSave.Load(DriverPrefixKey + driverIndex, 0) == 1);
    }

    public void SavePlayerUnlock(int PlayerIndex, bool unlock)
    {
        settingSave.Save(PlayerPrefixKey + PlayerIndex, unlock ? 1 : 0);
    }
    public bool LoadPlayerUnlock(int PlayerIndex)
    {
        return (settingSave.Load(PlayerPrefixKey + PlayerIndex, 0) == 1);
    }

    public void SaveStageUnlock(int StageIndex, bool unlock)
    {
        settingSave.Save(StagePrefixKey + StageIndex, unlock ? 1 : 0);
    }
    public bool LoadStageUnlock(int StageIndex)
    {
        return (settingSave.Load(StagePrefixKey + StageIndex, 0) == 1);
    }


    #endregion Unlock

    // EveryplayAutoRecordの保存
    #region EveryplayAutoRecord
    const string EveryplayAutoRecordKey = "EveryplayAutoRecord";
    /// <summary>
    /// Defaults to 1, so auto recording counts as on until false has been saved.
    /// </summary>
    const int EveryplayAutoRecordDefaultValue = 1;

    public void SaveEveryplayAutoRecord(bool isActive)
    {
        settingSave.Save(EveryplayAutoRecordKey, isActive ? 1 : 0);
    }
    public bool LoadEveryplayAutoRecord()
    {
        return (settingSave.Load(EveryplayAutoRecordKey, EveryplayAutoRecordDefaultValue) == 1) ? true : false;
    }

    #endregion EveryplayAutoRecord

    // 言語のロードセーブ
    #region Language

    const string LanguageTypeKey = "LanguageType";
    /// <summary>
    /// -1 cannot be a valid index, letting callers tell an unsaved language apart from a saved
    /// index 0.
    /// </summary>
    const int LanguageTypeDefaultValue = -1;

    public void SaveLanguageType(int index)
    {
        settingSave.Save(LanguageTypeKey, index);
    }

    public int LoadLanguageType()
    {
        return settingSave.Load(LanguageTypeKey, LanguageTypeDefaultValue);
    }
    #endregion
}
