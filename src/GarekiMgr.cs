/*
 * Hides debris objects as the player's total travelled distance grows, one object per full 1000
 * units, capped at the number of objects. When play starts, it reads the distance from ScoreMgr
 * and deactivates that many entries from the front of GarekiList, which SetGarekiList fills from
 * the object tagged GarekiInformation. It also computes, for each stage, the fraction of debris
 * removed, using that stage's saved distance and configured debris count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GarekiMgr : ManagerBase<GarekiMgr>{

     public const float DisableEveryDistance = 1000;

	public List<GameObject> GarekiList = new List<GameObject>();

    [SerializeField]
    private StageGarekiCount[] StageGarekiCounts;

    private float[] StageGarekiRemoveRates;

    protected override void InitTitle()
    {
        base.InitTitle();
    }

    protected override void InitInGame()
    {
        base.InitInGame();
        disableGarekiByPathedDistance();
    }


    //進んだ道の長さに応じてガレキのモデルを消す
    void disableGarekiByPathedDistance()
    {
        float pathedDistance = SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistanceSum;

        int disableCount = GetCalcGarekiDisableNm(pathedDistance);

        Debug.Log(string.Format("disabled {0} gareki, distance {1}", disableCount,pathedDistance));

        for (int k = 0; k < disableCount; k++)
        {
            if (k >= GarekiList.Count)
            {
                break;
            }

            GarekiList[k].SetActive(false);
        }
    }

    public int GetCalcGarekiDisableNm(float distance)
    {
        // Truncating division, e.g. 2500 / 1000 gives 2; negative distances clamp up to 0 and
        // large ones down to the list size.
        int disablenum = (int)(distance / DisableEveryDistance);
        disablenum = Mathf.Clamp(disablenum, 0, GarekiList.Count);

        return disablenum;
    }

    public int GetCalcGarekiDisableNm(float distance,int stageNum)
    {
        int disablenum = (int)(distance / DisableEveryDistance);
        // Same count, but capped by the stage's configured GarekiCount instead of the live list;
        // stageNum must be a valid index into StageGarekiCounts.
        disablenum = Mathf.Clamp(disablenum, 0, StageGarekiCounts[stageNum].GarekiCount);

        return disablenum;
    }

    //次のガレキが消える距離
    public float GetDistanceRemain()
    {
        float pathedDistance = SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistanceSum;
        // Distance to the next 1000 boundary: 2500 gives 1000 - 500 = 500, and an exact multiple
        // such as 3000 gives a full 1000.
        return DisableEveryDistance - (pathedDistance % DisableEveryDistance);
    }

    public void SetGarekiList()
    {
        // Replaces the list reference with the scene's list; until this is called the list starts
        // empty and InitInGame disables nothing.
        GarekiList = GameObject.FindWithTag("GarekiInformation").gameObject.GetComponent<GarekiInformation>().GarekiList;
    }

    public float GetStageGarekiRemoveRate(int num)
    {
        return StageGarekiRemoveRates[num];
    }

    public int GetStageGarekiCountsCount()
    {
        return StageGarekiCounts.Length;
    }

    public string GetStageName(int index)
    {
        return StageGarekiCounts[index].StageName;
    }

    //ステージ別ガレキリセット率
    public void LoadAllStageGarekiInformation()
    {
        // Sized to the scene count minus one; each index i serves both as the save slot and as the
        // StageGarekiCounts index.
        int[] instageGarekiInfo = new int[Application.levelCount - 1];
        if (StageGarekiRemoveRates == null)
        {
            StageGarekiRemoveRates = new float[instageGarekiInfo.Length];
        }
        else
        {
            StageGarekiRemoveRates.Initialize();
        }

        float pathedDistance;

        Debug.Log(instageGarekiInfo.Length);

        for (int i = 0; i < instageGarekiInfo.Length; i++)
        {
            //ステージのリセット率を保持
            pathedDistance = SingletonMonoBehaviour<SaveMgr>.Instance.GetLoadPathedDistanceSum(i);
            Debug.Log(pathedDistance);
            instageGarekiInfo[i] = GetCalcGarekiDisableNm(pathedDistance, i);
            Debug.Log(instageGarekiInfo[i]);

            Debug.Log("stageGarekiInfo:" + instageGarekiInfo[i]);
            Debug.Log("StageGarekiCounts [count].GarekiCount:" + StageGarekiCounts[i].GarekiCount);

            // E.g. a saved distance of 4200 with a GarekiCount of 10 gives 4 / 10 = 0.4.
            StageGarekiRemoveRates[i] = (instageGarekiInfo[i] * 1.0f) / (StageGarekiCounts[i].GarekiCount * 1.0f);

            Debug.Log(StageGarekiRemoveRates[i]);
        }
    }
}
