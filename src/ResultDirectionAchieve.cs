/*
 * A result-screen step that shows the achievements unlocked this run, one animated text at a time,
 * and grants love points for them. StartDirection fetches the list. When the step reaches its
 * fixed state, the first text appears, and each StartNextTextAnim call shows the next one and
 * awards the achievement's point times ten. When fade-out completes, any achievements not yet
 * shown are still paid out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultDirectionAchieve : ResultDirectionBase
{
    [SerializeField] private GameObject achievePos;
    [SerializeField] private AchieveText achieveTextPrefab;

    List<AchieveUnlockData> unlockedAchieveList;
    int nextAchieveIndex;

    AchieveText currentAchieveText;

    public override void StartDirection()
    {
        base.StartDirection();

        unlockedAchieveList = AchieveMgr.Instance.GetCurrentUnlockAchieve();
    }

    public override void SetFixedPosition()
    {
        base.SetFixedPosition();
        // Showing restarts from the first achievement in the list.
        nextAchieveIndex = 0;
        StartNextTextAnim();
    }

    public override void OnFadeOutComplete()
    {
        base.OnFadeOutComplete();

        if(currentAchieveText != null) {
            Object.Destroy(currentAchieveText.gameObject);
            currentAchieveText = null;
        }

        // With 5 achievements and 2 shown, indices 2 to 4 are awarded here.
        for(int i=nextAchieveIndex;i < unlockedAchieveList.Count;i++) {
            ScoreMgr.Instance.OnRewardLovePoint(unlockedAchieveList[i].point * 10);
        }
    }

    public void StartNextTextAnim()
    {
        if(nextAchieveIndex >= unlockedAchieveList.Count)
            return;
        var achieveData = unlockedAchieveList[nextAchieveIndex];
        nextAchieveIndex++;
        startOneTextAnim(LocalizeMgr.Instance.GetWord(achieveData.nameKey));
        ScoreMgr.Instance.OnRewardLovePoint(achieveData.point * 10);
    }

    public bool HasNext()
    {
        return nextAchieveIndex < unlockedAchieveList.Count;
    }

    void startOneTextAnim(string textStr) 
    {
        // Only one text exists at a time, so the one before is destroyed first.
        if(currentAchieveText != null) {
            Object.Destroy(currentAchieveText.gameObject);
            currentAchieveText = null;
        }

        var achieveText = Object.Instantiate(achieveTextPrefab);
        // SetParent with false keeps the prefab's local layout, and then scale and position are
        // reset so the text sits exactly on the anchor.
        achieveText.GetComponent<RectTransform>().SetParent(achievePos.transform, false);
        achieveText.transform.localScale = Vector3.one;
        achieveText.transform.localPosition = Vector3.zero;

        achieveText.SetText(textStr);
        achieveText.StartAnim(this);
        currentAchieveText = achieveText;
    }
}
