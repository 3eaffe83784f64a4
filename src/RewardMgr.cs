/*
 * Handles the reward flows of the result screen and the spending of love points. A free gift waits
 * until a time picked 15, 30 or 60 minutes ahead; that time is kept in freeGiftWillGetTime, saved
 * through SaveMgr as a tick count, and its remaining time is pushed to ResultPanel about once per
 * second while the game is in the Result state. A movie gift button is shown by chance when AdMgr
 * has a reward movie, and all rewards and payments go through ScoreMgr. At InitInGame the lifetime
 * distance is captured so that InitResult can decide which result directions to queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardMgr : ManagerBase<RewardMgr>
{
    //--------------------
    // フリーギフト =>  時間経過で取れるギフト
    //--------------------
    //--------------------
    // 定数
    //--------------------
    //↓の時間(分)経過後、次のランダムの時間に遷移する
    private float[] FreeGiftIntervalMinutes = new float[] { 15, 30, 60 };
    // フリーギフト、1アイテムあたりの愛情値
    private const int FreeGiftPoint = 200;

    //--------------------
    // 変数
    //--------------------
    // フリーギフトを受け取れる時間 (この時間以下になる時は受け取り不可)
    private DateTime freeGiftWillGetTime;

    // TimeParameterText更新用の秒管理
    private int lastSecond = 0;

    //初期化
    protected override void Start()
    {
        base.Start();
        // FreeGiftロード初期化
        initFreeGift();
    }

    /// <summary>
    /// ゲームが始まった時(取ってきた距離の保存は、InGame時間だけ計測する)
    /// </summary>
    protected override void InitInGame()
    {
        base.InitInGame();
        initResultDirection();
    }

    // ゲームが終わった時
    protected override void InitResult()
    {
        base.InitResult();
        // ムービーギフトボタン表示判定
        setMovieGiftButtonVisible();
        // 演出チェック起動
        checkAndStartDirection();

    }

    protected override void Update()
    {
        // フリーギフトの残り時間は結果画面だけで更新する。
        if (SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.Result)
        {
            //--------------------
            // フリーギフトに関するアップデート 
            //--------------------
            updateFreeGift();
        }
    }

    #region フリーギフト
    /// <summary>
    /// フリーギフトを初期化する
    /// </summary>
    void initFreeGift()
    {
        // フリーギフト取るまでの時間を、セーブファイルからロードする
        loadNextFreeGiftTime();
    }

    /// <summary>
    /// フリーギフトの残り時間表示を更新
    /// </summary>
    void updateFreeGift()
    {
        // TimeParameterText表示更新
        DateTime now = DateTime.Now;
        // Positive while the gift is still waiting and negative once freeGiftWillGetTime has
        // passed; the raw Ticks are passed on as well, so ResultPanel receives that sign too.
        TimeSpan time = freeGiftWillGetTime - now;
        // 秒が前回と違う時のみ、更新
        if (lastSecond != time.Seconds) { 
            // Update runs every frame, so comparing only the seconds component limits the panel
            // update to about once per second.
            lastSecond = time.Seconds;
            // Hours are folded into minutes: 1 hour 5 minutes 30 seconds left gives 65 and 30.
            SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetFreeGiftTime(time.Minutes + time.Hours * 60, time.Seconds, time.Ticks);
        }
    }
    /// <summary>
    /// ギフトをもらった時の反応
    /// </summary>
    public void GetFreeGift()
    {
        // 次に時間を更新する
        saveNextFreeGiftTime();
    }

    /// <summary>
    /// Only awards FreeGiftPoint love points through ScoreMgr; restarting the wait is done
    /// separately by GetFreeGift.
    /// </summary>
    public void OnGetFreeGift()
    {
        // 愛情値をリワードしてもらう
        SingletonMonoBehaviour<ScoreMgr>.Instance.OnRewardLovePoint(FreeGiftPoint);
    }

    /// <summary>
    /// 次回のフリーギフトを取れる時間を保存する
    /// ギフト獲得時に実行。
    /// </summary>
    void saveNextFreeGiftTime()
    {
        // 配下の値からランダムな分数で
        freeGiftWillGetTime = System.DateTime.Now.AddMinutes(FreeGiftIntervalMinutes[UnityEngine.Random.Range(0, FreeGiftIntervalMinutes.Length)]);
        // Random.Range(int, int) excludes its upper bound, so the line above picks index 0, 1 or
        // 2, that is 15, 30 or 60 minutes from now; the result is stored as its tick count in
        // string form, the format loadNextFreeGiftTime parses back.
        SingletonMonoBehaviour<SaveMgr>.Instance.SaveNextFreeGiftTime(freeGiftWillGetTime.Ticks.ToString());
    }

    /// <summary>
    /// 次回のフリーギフトが受け取れる時間を取得する
    /// </summary>
    void loadNextFreeGiftTime()
    {
        // SaveMgr returns its empty default when nothing has been saved yet, which sends the first
        // run into the else branch and creates and saves a fresh schedule.
        string data = SingletonMonoBehaviour<SaveMgr>.Instance.LoadNextFreeGiftTime();
        if (data != string.Empty)
        {
            // データがあればその値を取得する
            long savedTicks;
            // If parsing fails, savedTicks stays 0 and the gift time becomes DateTime.MinValue,
            // which is already in the past.
            long.TryParse(data, out savedTicks);
            // セーブデータ値からDateTime変換
            freeGiftWillGetTime = new DateTime(savedTicks);
        }
        else
        {
            // 初期化(現在時間からランダムな時間を足したものを入力)
            saveNextFreeGiftTime();
        }
    }


    // フリー☆フリーギフト開放
    public void DEBUG_UnlockFreeGiftButton()
    {
        // Setting the time to now brings the remaining time shown on the result screen to zero,
        // and below zero from then on.
        freeGiftWillGetTime = DateTime.Now;
    }

    #endregion フリーギフト


    #region ムービーギフト

    // ムービー:1アイテムあたりの愛情値
    private const int MovieGiftPoint = 200;

    // 表示確率
    private const float MovieGiftPercent = 0.4f;


    /// <summary>
    /// Called from InitResult, so the button is decided again on every result screen.
    /// </summary>
    void setMovieGiftButtonVisible()
    {
        // 表示可能判定
        bool bVisible;
        // Without a reward movie the button stays hidden; otherwise a uniform roll in [0, 1] at or
        // below 0.4 shows it, about two results in five.
        if (SingletonMonoBehaviour<AdMgr>.Instance.CanShowRewardMovie())
        {
            // 広告枠がある時は、確率で表示する
            bVisible = (UnityEngine.Random.Range(0.0f, 1.0f) <= MovieGiftPercent);
        }
        else
        {
            // 広告枠ないよ
            bVisible = false;
        }
        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().SetVisibleMovieGiftButton(bVisible);
    }

    // 広告動画を流しはじめる
    public void ShowMovieGift()
    {
        // OnCompleteMovieGift is passed as the callback and receives whether the movie earned a
        // reward.
        SingletonMonoBehaviour<AdMgr>.Instance.ShowRewardMovie(OnCompleteMovieGift);
    }

    public void OnCompleteMovieGift(bool canReward)
    {
        // ResultPanel is notified whether or not the reward was granted, so the movie flow ends on
        // the panel in both cases.
        if (canReward)
        {
            // 愛情値をリワードしてもらう
            SingletonMonoBehaviour<ScoreMgr>.Instance.OnRewardLovePoint(MovieGiftPoint);
        }

        SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().OnEndMovieGift(canReward);
    }
    #endregion ムービーギフト

    #region 差部くジャー
    //--------------------
    // 定数
    //--------------------
    public const int GatyaCost = 1000;// ガチャをひくためのコスト
    /// <summary>
    /// Prices come from the inspector and are indexed directly by stage number in OnPushStageButton
    /// and GetStagePrice, so a number outside the array throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField]
    int[] StagePrices;


    //--------------------
    // 機能
    //--------------------
    // ガチャが使われた時の機能
    public void OnDoGatya()
    {
        // Subtracts GatyaCost from the current love points, and ScoreMgr saves the new total at
        // once.
        SingletonMonoBehaviour<ScoreMgr>.Instance.PayLovePoint(GatyaCost);
    }

    // ステージ購入ボタンを押した時の機能
    public void OnPushStageButton(int num)
    {
        SingletonMonoBehaviour<ScoreMgr>.Instance.PayLovePoint(StagePrices[num]);
    }

    public int GetStagePrice(int num)
    {
        return StagePrices[num];
    }

    #endregion


    #region 演出
    // このゲーム中に取得した距離
    float GameStartPathedDistanceSum;

    /// <summary>
    /// Runs at InitInGame, before any distance of this run has been added, so the captured sum is
    /// the baseline that checkAndStartDirection compares against.
    /// </summary>
    void initResultDirection()
    {
        // このゲーム中の最初の距離
        GameStartPathedDistanceSum = SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistanceSum;
    }

    void checkAndStartDirection()
    {
        // 今の距離
        float nowDistance = SingletonMonoBehaviour<ScoreMgr>.Instance.PathedDistanceSum;
        // Both the baseline and the current sum go through the same GarekiMgr calculation, so a
        // higher count now shows that this run crossed at least one of its steps.
        int startGarekiNum = SingletonMonoBehaviour<GarekiMgr>.Instance.GetCalcGarekiDisableNm(GameStartPathedDistanceSum);
        int nowGarekiNum = SingletonMonoBehaviour<GarekiMgr>.Instance.GetCalcGarekiDisableNm(nowDistance);

        List<ResultDirectionType> directionList = new List<ResultDirectionType>();
        Debug.Log("check ResultDirection");

        if (startGarekiNum < nowGarekiNum)
        {
            Debug.Log("Gareki Direction");
            directionList.Add(ResultDirectionType.Gareki);
        }
        // CheckBestScore is called without saving, so it only compares and is true only while the
        // stored best is still below this run's distance.
        if (SingletonMonoBehaviour<AchieveMgr>.Instance.GetCurrentUnlockAchieve().Count > 0)
        {
            Debug.Log("Achieve Direction");
            directionList.Add(ResultDirectionType.Achieve);
        }
        if (SingletonMonoBehaviour<ScoreMgr>.Instance.CheckBestScore())
        {
            Debug.Log("BestScore Direction");
            directionList.Add(ResultDirectionType.BestScore);
        }

        // Directions are queued in the order Gareki, Achieve, BestScore, and nothing is queued
        // when none apply.
        if (directionList.Count > 0)
        {
            SingletonMonoBehaviour<GUIManagerEx>.Instance.GetPanel<ResultPanel>().EnQueueResultDirection(directionList);
        }
    }
    #endregion
}
