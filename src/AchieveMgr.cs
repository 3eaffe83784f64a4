using System.Collections.Generic;
using UnityEngine;
using DSSLocalize;

public class AchieveMgr : ManagerBase<AchieveMgr>
{
    private class Achieve
    {
        public float threshold;
        public int point;
        public LocalizeKey nameKey;

        public Achieve(float threshold, int point, LocalizeKey nameKey)
        {
            this.threshold = threshold;
            this.point = point;
            this.nameKey = nameKey;
        }
    }

    // One row per AchieveType, in the enum's order, so a type's row is table[(int)type].
    private static readonly Achieve[] table =
    {
        new Achieve(100, 5, LocalizeKey.ACHIEVE_DRIVE_DISTANCE_MAX),
        new Achieve(5000, 10, LocalizeKey.ACHIEVE_DRIVE_DISTANCE_SUM),
        new Achieve(10, 3, LocalizeKey.ACHIEVE_DRIFT_CNT),
        new Achieve(1, 5, LocalizeKey.ACHIEVE_JUMP_DOUBLE),
        new Achieve(1, 5, LocalizeKey.ACHIEVE_JUMP_BACK),
        new Achieve(20, 5, LocalizeKey.ACHIEVE_JUMP_DISTANCE),
        new Achieve(10, 3, LocalizeKey.ACHIEVE_JUMP_CNT),
        new Achieve(1, 5, LocalizeKey.ACHIEVE_GET_ON_TRACK),
        new Achieve(1, 5, LocalizeKey.ACHIEVE_RUN_OVER_TRACK),
        new Achieve(1, 3, LocalizeKey.ACHIEVE_BREAK_HYDRANT),
        new Achieve(1, 3, LocalizeKey.ACHIEVE_BREAK_STREETLAMP),
        new Achieve(1, 5, LocalizeKey.ACHIEVE_BREAKED_STREETLAMP),
        new Achieve(1, 30, LocalizeKey.ACHIEVE_FIND_QUERY_30),
        new Achieve(5, 5, LocalizeKey.ACHIEVE_PUNCHED_BARREL_DISTANCE),
        new Achieve(5, 5, LocalizeKey.ACHIEVE_PUNCHED_GUSTANK_DISTANCE),
    };

    private readonly float[] counts = new float[table.Length];
    private readonly List<AchieveUnlockData> currentUnlock = new List<AchieveUnlockData>();

    protected override void InitInGame()
    {
        base.InitInGame();
        // Reloaded each ride, so a save reset from the debug panel is seen.
        loadCounts();
        currentUnlock.Clear();
    }

    private void loadCounts()
    {
        for (int i = 0; i < table.Length; i++)
        {
            counts[i] = SingletonMonoBehaviour<SaveMgr>.Instance.LoadAchieveData(((AchieveType)i).ToString());
        }
    }

    /// <summary>
    /// Counted only in a ride, so what a ride reaches is listed on its result.
    /// Saved (truncated) at every change; SaveMgr writes the file when the title or result ends.
    /// </summary>
    public void SetAchieveCnt(AchieveType type, float value)
    {
        if (SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.InGame)
        {
            return;
        }
        Achieve achieve = table[(int)type];
        string name = type.ToString();
        float before = counts[(int)type];
        float after = (name.EndsWith("_MAX") || name.EndsWith("_SUM") || name.EndsWith("_DISTANCE")) ? Mathf.Max(before, value) : before + value;
        counts[(int)type] = after;
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveAchieveData(name, (int)after);

        // Only the crossing counts, so each achievement is reached once ever.
        if (before < achieve.threshold && after >= achieve.threshold)
        {
            currentUnlock.Add(new AchieveUnlockData { point = achieve.point, nameKey = achieve.nameKey });
        }
    }

    /// <summary>
    /// Achievements first reached in this ride; ResultDirectionAchieve pays them.
    /// </summary>
    public List<AchieveUnlockData> GetCurrentUnlockAchieve()
    {
        return currentUnlock;
    }

    public void NavigateToAchieveUI()
    {
        Social.ShowAchievementsUI();
    }
}
