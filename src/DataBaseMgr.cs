/*
 * Loads stage scenes asynchronously and then re-initializes the other managers for the new stage.
 * On first initialization it loads the stage last saved by SaveMgr. StageChange sends load
 * progress to the title panel's fade sub-panel from the second load on, and holds activation until
 * the scene is ready. It then saves the stage, activates the scene and calls AllSetUp. StageNum is
 * the shared state: -1 until the first load, afterward the loaded scene's build index, which is
 * the stage number plus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataBaseMgr : ManagerBase<DataBaseMgr>
{
	/// <summary>
	/// Holds the scene build index (stage number plus one), or -1 before any stage has loaded;
	/// IsFirst and the progress display both key off it.
	/// </summary>
	private int StageNum = -1;

    //最初の一回だけStart前に呼ばれて初期化をする
    protected override void InitInitialize()
    {
        base.InitInitialize();

        if (StageNum < 0)
        {
            Debug.Log("LastPlayStage:" + SingletonMonoBehaviour<SaveMgr>.Instance.LoadLastUsedPlayStage());
            StartCoroutine(StageChange(SingletonMonoBehaviour<SaveMgr>.Instance.LoadLastUsedPlayStage()));
        }
    }

    //ロードシーンあり
    public IEnumerator StageChange(int num)
    {
        // Compares against num + 1 because StageNum stores the build index, so asking for the
        // stage already loaded, e.g. num 2 while StageNum is 3, does nothing.
        if (StageNum == num + 1)
        {
            //バグ防止
            yield break;
        }

        //1フレームスキップ
        yield return null;

        Debug.Log("Load Start!");

        AsyncOperation asyncscene = Application.LoadLevelAsync(num + 1);

        asyncscene.allowSceneActivation = false;

        // Skipped on the first load, since StageNum is still -1 then, so no progress gauge is
        // sent.
        if(StageNum > 0)
        {
            //ロードシーンが表示される　2回目以降！
            SendProgress(asyncscene.progress);
            do
            {
                SendProgress(asyncscene.progress);
                yield return new WaitForEndOfFrame();
            } while (asyncscene.progress < 0.9f);
            SendProgress(asyncscene.progress);
        }

        //1フレームスキップ
        yield return null;

        //次のシーンのセットアップ
      
        //各要素初期化させたStageをセットする
        StageNum = num + 1;

        // Saves num rather than the build index, matching the value InitInitialize passes back
        // into StageChange on the next launch.
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveLastUsedPlayStage(num);

        asyncscene.allowSceneActivation = true;

        while (!asyncscene.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        //場合によってバグった表示がされるのでポップアップされるまでロードスクリーンを表示しておく
        SendProgress(1);

        yield return new WaitForEndOfFrame();
        //終了
        Debug.Log("Load Finish!");

        AllSetUp();
    }

    private void AllSetUp()
    {
        Debug.Log("AllSetUpStart!");

        Debug.Log("GameState:" + SingletonMonoBehaviour<GameMgr>.Instance.state);
        SingletonMonoBehaviour<PlayerMgr>.Instance.SetupPlayerMgr();
        SingletonMonoBehaviour<GarekiMgr>.Instance.SetGarekiList();
        SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistanceSumLoad();

        if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.Initialize)
        {
            SingletonMonoBehaviour<StageMgr>.Instance.Initialize();
        }
        //カメラをスタート地点に持っていく
        SingletonMonoBehaviour<CameraMgr>.Instance.SetupCameraMgr();

        //もし最初にタイトルシーンでない場合はBGMとか初期化する
        if(SingletonMonoBehaviour<GameMgr>.Instance.state != GameState.Title)
        {
            SingletonMonoBehaviour<GameMgr>.Instance.OnInitTitle();
        }
        else
        {
            //Titleだったらサウンド作成だけしておく
            SingletonMonoBehaviour<SoundEffect3DMgr>.Instance.CreatePool();
        }

        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel>().CloseFadeSubPanelOpenBeforeSubPanel();
    
        Debug.Log("GameState:" + SingletonMonoBehaviour<GameMgr>.Instance.state);
    }


    //LP所持チェック
    public void BuyStage( int num)
    {
        int LP = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLovePoint();
        Debug.Log("Num:" + num);
        Debug.Log("LP:" + LP);
        if (LP >= SingletonMonoBehaviour<RewardMgr>.Instance.GetStagePrice(num) )
        {
			SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel>().GetSubPanel(TitlePanel.SubPanelEmum.StageSelect).GetComponent<StageSubPanel>().OpenStage(num);
            SingletonMonoBehaviour<RewardMgr>.Instance.OnPushStageButton(num);
        }
    }

    //Progress 送る
    void SendProgress( float progress)
    {
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<TitlePanel>().GetSubPanel(TitlePanel.SubPanelEmum.Fade).GetComponent<FadeSubPanel>().SetGauge(progress);
    }

    //最初かどうか
    public bool IsFirst()
    {
        if ( StageNum < 0 )
        {
            return true;
        }
        return false;
    }

    public int GetStageNum()
    {
        return StageNum;
    }
}
