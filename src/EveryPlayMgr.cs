/*
 * Drives Everyplay screen recording from the game's state changes. Entering play starts a
 * recording, a retry stops it at once, and reaching the result screen stops it one second later
 * through a coroutine. Whether play is recorded depends on two things: the auto-record flag, which
 * is loaded from SaveMgr in Start and saved back whenever the property is set, and device support.
 */
using UnityEngine;
using System.Collections;

public class EveryPlayMgr : ManagerBase<EveryPlayMgr>
{
    public  const float GameStartRemainTime = 0.5f;
    public  const float ResultRecordingRemainTime = 1f;

    /// <summary>
    /// Defaults to true until Start replaces it with the saved value.
    /// </summary>
    private bool autoRecord = true;

    public bool AutoRecord
    {
        get { return autoRecord; }
        set { 
            autoRecord =value;
            SingletonMonoBehaviour<SaveMgr>.Instance.SaveEveryplayAutoRecord(value);
        }
    }

    public bool WillRecord
    {
        // Both must hold: auto-record is on and Everyplay is supported on this device.
        get { return autoRecord && IsSupported(); }
    }

    protected override void Awake()
    {
        base.Awake();
        Everyplay.ReadyForRecording +=  OnReadyRecording;
    }

    protected override void Start()
    {
        base.Start();

        autoRecord = SingletonMonoBehaviour<SaveMgr>.Instance.LoadEveryplayAutoRecord();
    }

    private void OnReadyRecording(bool enable)
    {
        if(!enable)
        {
            Debug.Log("Cannnot ready recording");
        }
    }

    public void StartRecording()
    {
        if(Everyplay.IsRecordingSupported())
        {
            Everyplay.StartRecording();
            Debug.Log ("Start Recording");
        }
        else
        {
            Debug.Log ("Recording UnSupported");
        }
    }

    public void StopRecording()
    {
        if(Everyplay.IsRecordingSupported())
        {
            Debug.Log ("Stop Recording");
            Everyplay.StopRecording();
        }
        else
        {
            Debug.Log ("Recording UnSupported");
        }
    }

    public void ShowShareModal()
    {
        Everyplay.PlayLastRecording ();
    }

    public bool IsRecording()
    {
        return Everyplay.IsRecording();
    }

    public bool IsSupported()
    {
        return Everyplay.IsSupported();
    }

    public bool IsRecordingSupported()
    {
        return Everyplay.IsRecordingSupported();
    }

    public void SetDistanceMetaData(float distance)
    {
        // Attaches the distance to the recording under the "Score" key.
        Everyplay.SetMetadata("Score", distance);
    }

    protected override void InitInGame ()
    {
        base.InitInGame ();

        // Skips starting when a recording is already running, so re-entering play does not restart
        // it.
        if(!IsRecording() && WillRecord)
        {
            StartRecording();
        }
    }

    protected override void InitRetry ()
    {
        base.InitRetry ();

        if(IsRecording())
        {
            StopRecording();
        }
    }

    protected override void InitResult ()
    {
        base.InitResult ();

        if(IsRecording())
        {
            // Stopping after ResultRecordingRemainTime (1 second) lets the recording run briefly
            // into the result screen.
            StartCoroutine(coroutineStopRecordingLater(ResultRecordingRemainTime));
        }
    }

    IEnumerator coroutineStopRecordingLater(float time)
    {
        yield return new WaitForSeconds(time);
        StopRecording();
    }
}
