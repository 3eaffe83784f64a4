/*
 * Tracks distance and love points for the game. In the InGame state, FixedUpdate adds how far the
 * player's body moved since the previous step to both the run distance and the lifetime sum,
 * reporting both to AchieveMgr and the game panel. When the run ends, one love point per 10 units
 * of run distance is added and saved, the sum is saved for the current stage, and the best
 * distance is saved after a short delay. Love points are loaded at the title, and rewards and
 * payments save the total immediately.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム中のスコアを管理する
/// </summary>
public class ScoreMgr : ManagerBase<ScoreMgr>
{
	//--------------------
	// 定数
	//--------------------
    const float LovePointEveryDistance = 10;// 何メートルで１Lifeポイントか

	//--------------------
	// 変数
	//--------------------
	// 今回遊んでいる最中で、歩いた距離
	public float PathedDistance { get; private set; }
	// いままでの分の全部足した距離
	public float PathedDistanceSum { get; private set; }
	// 現在の愛情値
	public int CurrentLovePoint { get; private set; }
	
	//プレイヤーの座標を記録
    private Player player;
    /// <summary>
    /// Reset to the player's real position once the player is fetched, so the first step does not
    /// count the distance from the origin.
    /// </summary>
    private Vector3 lastPlayerPos = Vector3.zero;

    // Use this for initialization
    protected override void Start()
	{
		base.Start();
	}
    // タイトルが始まった時
    protected override void InitTitle()
    {
        base.InitTitle();
        // タイトルから起動時のみ、愛情ポイント初期化
        initLovePoint();
    }

    // ゲームが始まった時
    protected override void InitInGame()
	{
		base.InitInGame();
		// 今回取った距離の初期化
		PathedDistance = 0;
        // The player is fetched two frames later; until then player is null and
        // updatePlayerPositionScore adds nothing.
        StartCoroutine(coroutineLateGetPlayer());
	}


    // ゲームが終わった時
    protected override void EndInGame()
    {
        // The steps below run in order: this run's points are added and saved, then the sum is
        // saved, then the best score is saved 0.3 seconds later.
        base.EndInGame();

        // ポイント処理
        onEndCalcLovePoint();

        // 今回の分以外の距離計算(計算はプレイ中)
        savePathedDistanceSum();

        //EveryPlay用データを設定しとく
        SingletonMonoBehaviour<EveryPlayMgr>.Instance.SetDistanceMetaData(PathedDistance);
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetDistance(PathedDistance);
        //所持ベスト記録の保存
        StartCoroutine(coroutineSaveBestScoreLater());
    }

    System.Collections.IEnumerator coroutineLateGetPlayer()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        player = SingletonMonoBehaviour<PlayerMgr>.Instance.GetPlayer();
		lastPlayerPos = player.GetBodyTransform().position;
    }

    #region Distance系
    /// <summary>
    /// 旅の距離に加算する
    /// </summary>
    /// <param name="addNum">Add number.</param>
    public void AddPathedDistance(float addNum)
    {
        // Both totals grow by the same amount; PathedDistance is zeroed at each InitInGame, while
        // PathedDistanceSum carries over and is only replaced by PathedDistanceSumLoad.
        PathedDistance += addNum;
        PathedDistanceSum += addNum;
        SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt(AchieveType.DRIVE_DISTANCE_MAX, PathedDistance);
        SingletonMonoBehaviour<AchieveMgr>.Instance.SetAchieveCnt(AchieveType.DRIVE_DISTANCE_SUM, PathedDistanceSum);
    }

    void FixedUpdate()
    {
		switch (SingletonMonoBehaviour<GameMgr>.Instance.state)
		{
			case GameState.InGame:
				updatePlayerPositionScore();
				break;
		}
    }

    // プレイヤーの距離計算
    void updatePlayerPositionScore()
    {
        if (player == null)
		{
            return;
		}
        var newPos = player.GetBodyTransform().position;
        // Summing step-to-step distances measures the path travelled, not the straight line from
        // the start, so driving in a circle still adds up.
        var dis = Vector3.Distance(newPos, lastPlayerPos);
        lastPlayerPos = newPos;
        AddPathedDistance(dis);
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<GamePanel>().SetDistance(PathedDistance);
    }

    #endregion
    #region LovePoint

    // 愛情値の初期化
    void initLovePoint()
    {
        // Only called from InitTitle, so the in-memory total is reloaded from the save each time
        // the title starts.
        CurrentLovePoint = SingletonMonoBehaviour<SaveMgr>.Instance.LoadLovePoint();
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<GamePanel>().SetLovePoint(CurrentLovePoint);
    }
    // 愛情点を得る
    public void OnGetLovePoint(int point)
    {
        // Unlike rewards and payments this is not saved here; it reaches the save file when
        // onEndCalcLovePoint saves the total at the end of the run.
        CurrentLovePoint += point;
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<GamePanel>().SetLovePoint(CurrentLovePoint);
    }
    // 愛情値をもらう
    public void OnRewardLovePoint(int point)
    {
        Debug.Log("On Reward " + CurrentLovePoint + " " + point);
        CurrentLovePoint += point;
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetLovePoint(CurrentLovePoint, point);

        // リワードしたので、ガチャVisible更新
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetGatyaButtonVisible();

        // 愛情点を保存しておく
        saveLovePoint(CurrentLovePoint);
    }

    //プレイ終了時の愛情点計算
    void onEndCalcLovePoint()
    {
        int point = calcLovePoint();
        CurrentLovePoint += point;
        saveLovePoint(CurrentLovePoint);
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetLovePoint(CurrentLovePoint, 0);
    }
    // 通過した距離から、愛情値を計算する
    int calcLovePoint()
    {
        // The cast truncates: a run of 125.7 gives 12 points, and anything under 10 gives none.
        return (int)(PathedDistance / LovePointEveryDistance);
    }

    /// <summary>
    /// 愛情値を記録する
    /// </summary>
    void saveLovePoint(int point)
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveLovePoint(point);
    }

    /// <summary>
    /// 走った距離の合計を保存する
    /// </summary>
    void savePathedDistanceSum()
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.SavePathedDistanceSum(PathedDistanceSum);
    }


    /// <summary>
    /// つかう愛情値を使う
    /// </summary>
    /// <param name="cost">Cost.</param>
    public void PayLovePoint(int cost)
    {
        CurrentLovePoint -= cost;
        saveLovePoint(CurrentLovePoint);
    }

    #endregion LovePoint

    #region BestScore(BestDistance)(遊んだ距離)


    System.Collections.IEnumerator coroutineSaveBestScoreLater()
    {
        // A CheckBestScore() call without saving made during this wait still compares against the
        // previous best; after the save, the same run's distance equals the stored best and no
        // longer counts as a record.
        yield return new WaitForSeconds(0.3f);
        // すこし遅らせてベストスコアを保存
        CheckBestScore(true);
    }

    /// <summary>
    /// ベストスコアを保存する(trueの場合、データ書き換え。falseの場合、ベスト更新したかチェックするのみ)
    /// </summary>
    public bool CheckBestScore(bool save = false)
    {

        var nowBestScore = SingletonMonoBehaviour<SaveMgr>.Instance.LoadBestScore();

        // Strictly greater, so tying the stored best is not a new record.
        if (PathedDistance > nowBestScore)
        {
            if (save)
                SingletonMonoBehaviour<SaveMgr>.Instance.SaveBestScore(PathedDistance);
            return true;
        }
        return false;
    }

    public float GetBestScore()
    {
        return SingletonMonoBehaviour<SaveMgr>.Instance.LoadBestScore();
    }


    public void PathedDistanceSumLoad()
    {
		// Reads the sum for the stage DataBaseMgr reports at the time of the call, so the value
		// depends on which stage is set then.
		PathedDistanceSum = SingletonMonoBehaviour<SaveMgr>.Instance.LoadPathedDistanceSum();
    }
    #endregion
}
