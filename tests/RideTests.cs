/*
 * Checks a ride from start to end: opening, recording, HUD, steering, lean, drift, dash pad, jump
 * stand and the end at the wall. It also covers each bike and rider class's own move, love point
 * items and hidden unlocks, pause, sound effects and mute, and achievement counting. The tests
 * drive the game with World.Do commands and read managers and panels, some through Build.Get by a
 * field name. Counters come from PropTests.Count and placing from PropTests.Put.
 */
using System.Collections.Generic;
using System.Linq;
using DSSLocalize;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class RideTests
{
    static Player Bike { get { return PlayerMgr.Instance.GetPlayer(); } }

    [Fact]
    public void StartARideWithReturnPlaysTheOpeningThenRidesWithTheHudAndARecording()
    {
        using (var w = new World())
        {
            // A best score of 45.5 is saved and booted and shows on the HUD as 45500, the distance
            // digits being times 1000.
            SaveMgr.Instance.SaveBestScore(45.5f);
            SaveMgr.Instance.FlushSave();
            w.Boot();
            w.Do("key Return", "wait 1");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
            Assert.True(PlayerMgr.Instance.IsCurrentOpening());
            Assert.True(w.Logged("Start Recording"));
            // At 1 s the opening still holds the bike at z 0; by 5 s the opening is over and the
            // bike is past z 2.
            Assert.Equal(0f, Bike.transform.position.z);
            w.Do("wait 4");
            Assert.False(PlayerMgr.Instance.IsCurrentOpening());
            Assert.True(Bike.transform.position.z > 2);
            Assert.Contains("GameBestScore: 45500", w.Screen());
            Assert.Contains("GameLovePoint: 0", w.Screen());
        }
    }

    [Fact]
    public void NoRecordingStartsWhenAutoRecordIsOff()
    {
        using (var w = new World())
        {
            // With auto record turned off in the Everyplay panel before the start, no Start
            // Recording is logged.
            w.Do("click EveryPlayButton", "click AutoRecordOffButton", "click EveryPlayCloseButton", "click TapToStart", "wait 1");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
            Assert.False(w.Logged("Start Recording"));
        }
    }

    [Fact]
    public void RideBoostsOnTheDashPadSteersLeansDriftsWithTheHudFollowingAndEnds()
    {
        using (var w = new World())
        {
            // By 7.3 s the dash pad has pushed the bike over 30 m/s forward, and the speed needle
            // has turned off zero.
            w.Do("click TapToStart", "wait 7.3");
            Assert.True(Bike.GetRigidbody().velocity.z > 30);
            Transform needle = ((GameObject)Build.Get(GUIManagerEx.Instance.GetPanel<GamePanel>(), "SpeedNeedle")).transform;
            Assert.NotEqual(0f, needle.localEulerAngles.z);
            // Euler angles run from 0 to 360, so a left turn shows as yaw 300 to 356 with a lean
            // of 4 to 60. The 0.6 s right hold must bring the bike to the mirrored angles.
            w.Do("hold LeftControl 0.3");
            Assert.InRange(Bike.transform.eulerAngles.y, 300f, 356f);
            Assert.InRange(Bike.transform.eulerAngles.z, 4f, 60f);
            w.Do("hold RightControl 0.6");
            Assert.InRange(Bike.transform.eulerAngles.y, 4f, 60f);
            Assert.InRange(Bike.transform.eulerAngles.z, 300f, 356f);
            string distance = Host.Digits(Host.Find<NumericToImageUGUI>("GameDistance"));
            w.Do("hold DriftControl 0.2");
            Assert.Equal(1, PropTests.Count(AchieveType.DRIFT_CNT));
            // One drift is counted, and in 0.2 s the shown distance grows by over 3000 digits.
            Assert.True(int.Parse(Host.Digits(Host.Find<NumericToImageUGUI>("GameDistance"))) > int.Parse(distance) + 3000);
            // 8 s more and the ride has ended by itself.
            w.Do("wait 8");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
        }
    }

    [Fact]
    public void AJumpStandBoostsTheBikeIntoAJump()
    {
        using (var w = new World())
        {
            // At 5.7 s the bike is put at (10, 22); a second later it is above 2 m, and 2 s after
            // that one jump is counted.
            w.Do("click TapToStart", "wait 5.7");
            PropTests.Put(10, 22);
            w.Do("wait 1");
            Assert.True(Bike.transform.position.y > 2);
            w.Do("wait 2");
            Assert.Equal(1, PropTests.Count(AchieveType.JUMP_CNT));
        }
    }

    [Fact]
    public void TheRideEndsThreeSecondsAfterTheBikeStallsAtTheWallNotBefore()
    {
        using (var w = new World())
        {
            // After 11 s the loop waits in 0.05 s steps until forward speed is 0.1 or less. The
            // ride must still be in game 2.8 s later and on the result 3.2 s after the stall.
            w.Do("click TapToStart", "wait 11");
            while (Bike.GetRigidbody().velocity.z > 0.1f) w.Do("wait 0.05");
            w.Do("wait 2.8");
            Assert.Equal(GameState.InGame, GameMgr.Instance.state);
            w.Do("wait 0.4");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
        }
    }

    [Fact]
    public void EachBikeAndRiderClassRidesWithItsOwnMove()
    {
        using (var w = new World())
        {
            w.Do("click TapToStart", "wait 1");
            // One check per bike from index 1, in Prefabs.Bikes order: moved[i - 1] belongs to
            // bike i, and index 0 has no entry.
            var moved = new System.Func<Player, bool>[]
            {
                b => b.transform.Find("Fan0").localEulerAngles.y > 1 && b.transform.Find("RearFanGuard").localEulerAngles.x > 1,
                b => (float)((Dictionary<string, object>)Build.Get(b.GetComponentInChildren<Animator>(), "parameters"))["Speed"] > 1,
                b => b.transform.position.y > 1,
                b => b.GetRigidbody().velocity.z > 20,
                b => b.transform.Find("FrontWheelModel").localEulerAngles.y != 0,
            };
            for (int i = 1; i < Prefabs.Bikes.Length; i++)
            {
                // The last used bike is saved before the retry, and the type check confirms that
                // the retry rides it.
                SaveMgr.Instance.SaveLastUsedPlayer(i);
                w.Do("click GameRetryButton", "wait 5", "hold DriftControl 0.5");
                Assert.IsType(Prefabs.Bikes[i].GetType(), Bike);
                Assert.True(moved[i - 1](Bike), Bike.name);
            }
            // Bike 3 with rider 1 gives a PlayerWitch; after a drift it logs "All Hand Released"
            // and rises more than 0.5 in half a second.
            SaveMgr.Instance.SaveLastUsedPlayer(3);
            SaveMgr.Instance.SaveLastUsedHuman(1);
            w.Do("click GameRetryButton", "wait 5", "hold DriftControl 0.5", "wait 1.5");
            PlayerHuman witch = PlayerMgr.Instance.GetPlayerHuman();
            Assert.IsType<PlayerWitch>(witch);
            Assert.True(w.Logged("All Hand Released"));
            float y = witch.transform.position.y;
            w.Do("wait 0.5");
            Assert.True(witch.transform.position.y > y + 0.5f);
        }
    }

    [Fact]
    public void LovePointItemsAddTenEachOnceAndHiddenPickupsUnlockWithTheFindBanner()
    {
        using (var w = new World())
        {
            // 8.5 s into the ride four items have given 40 LP. The banners for the first hidden
            // bike and rider show, and both are unlocked.
            w.Do("click TapToStart", "wait 8.5");
            string screen = w.Screen();
            Assert.Contains("GameLovePoint: 40", screen);
            Assert.Contains(LocalizeMgr.Instance.GetWord(LocalizeKey.FIND_BIKE_1), screen);
            Assert.Contains(LocalizeMgr.Instance.GetWord(LocalizeKey.FIND_DRIVER_1), screen);
            Assert.True(PlayerMgr.Instance.GetPlayerUnlock(1));
            Assert.True(PlayerMgr.Instance.GetDriverUnlock(1));
        }
    }

    [Fact]
    public void PauseResumesAfterTheCountdownRetriesOrGivesUp()
    {
        using (var w = new World())
        {
            // Pause is ignored during the opening (timescale stays 1) and works after it, stopping
            // time at 0.
            w.Do("click TapToStart", "wait 1", "click PauseButton");
            Assert.Equal(1f, Time.timeScale);
            w.Do("wait 4.5", "click PauseButton");
            Assert.Equal(0f, Time.timeScale);
            Vector3 at = Bike.transform.position;
            // Resume starts a countdown: 3 s later time is still stopped and the bike has not
            // moved, and 0.4 s after that time runs.
            w.Do("wait 1", "click ResumeButton", "wait 3");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(at, Bike.transform.position);
            w.Do("wait 0.4");
            Assert.Equal(1f, Time.timeScale);
            // Retry from the pause menu restores time and restarts in the opening near z 0; giving
            // up also leaves the timescale at 1.
            w.Do("wait 0.5", "click PauseButton", "click PauseRetryButton", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(PlayerMgr.Instance.IsCurrentOpening());
            Assert.True(Bike.transform.position.z < 0.1f && at.z > 1);
            w.Do("wait 4", "click PauseButton", "click GiveUpButton", "wait 0.5");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void SoundPlaysByPriorityAndIntervalThreeDSoundsComeFromThePoolAndMuteIsSavedAndApplied()
    {
        using (var w = new World())
        {
            SoundEffectMgr se = SoundEffectMgr.Instance;
            // Reads the type of the last played clip from the manager under the name
            // lastPlayedSound.
            System.Func<SEType> last = () => ((SoundEffectClip)Build.Get(se, "lastPlayedSound")).type;
            w.Do("click OptionButton");
            se.Set(SEType.LoveAndPeace);
            Assert.Equal(SEType.LoveAndPeace, last());
            // Button is refused in the same frame and one frame later, so the last played stays
            // LoveAndPeace; 0.05 s later Button plays.
            se.Set(SEType.Button);
            Engine.Frame();
            se.Set(SEType.Button);
            Assert.Equal(SEType.LoveAndPeace, last());
            w.Do("wait 0.05");
            se.Set(SEType.Button);
            Assert.Equal(SEType.Button, last());

            // Two HardHit sounds 0.2 s apart take two pool objects at once; 0.6 s later both are
            // inactive again and the pool keeps its size.
            SoundEffect3DMgr.Instance.SetSound(Sound3DType.HardHit, Vector3.zero);
            w.Do("wait 0.2");
            SoundEffect3DMgr.Instance.SetSound(Sound3DType.HardHit, Vector3.zero);
            var pool = SoundEffect3DMgr.Instance.GetComponentsInChildren<Sound3DObject>(true);
            Assert.Equal(2, pool.Count(s => s.gameObject.activeSelf && s.GetComponent<AudioSource>().isPlaying));
            w.Do("wait 0.6");
            Assert.DoesNotContain(pool, s => s.gameObject.activeSelf);
            Assert.Equal(pool.Length, SoundEffect3DMgr.Instance.GetComponentsInChildren<Sound3DObject>(true).Length);

            // Sound off sets the mixer's SEVolume to -80; after a ride start and Boot the saved
            // mute is read back and applied again.
            w.Do("click SoundOffButton", "click OptionCloseButton");
            var mixer = (AudioMixer)Build.Get(AudioMixerMgr.Instance, "audioMixer");
            Assert.Equal(-80f, mixer.exposedParameters["SEVolume"]);
            w.Do("click TapToStart", "wait 0.5");
            w.Boot();
            Assert.True(SoundEffectMgr.Instance.GetIsMute());
            Assert.Equal(-80f, ((AudioMixer)Build.Get(AudioMixerMgr.Instance, "audioMixer")).exposedParameters["SEVolume"]);
        }
    }

    [Fact]
    public void AchievementsAreCountedInRidesAndEachIsReachedOnce()
    {
        using (var w = new World())
        {
            // A 16 s ride ends by itself and unlocks the max drive distance achievement; the
            // distance sum counter lies between 110 and 130.
            w.Do("click TapToStart", "wait 16");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
            Assert.Contains(AchieveMgr.Instance.GetCurrentUnlockAchieve(), a => a.nameKey == LocalizeKey.ACHIEVE_DRIVE_DISTANCE_MAX);
            int sum = PropTests.Count(AchieveType.DRIVE_DISTANCE_SUM);
            Assert.InRange(sum, 110, 130);
            // A second equal ride does not unlock it again, though the max stays in range and the
            // sum grows by over 100.
            w.Do("click RetryButton", "wait 16");
            Assert.Equal(GameState.Result, GameMgr.Instance.state);
            Assert.DoesNotContain(AchieveMgr.Instance.GetCurrentUnlockAchieve(), a => a.nameKey == LocalizeKey.ACHIEVE_DRIVE_DISTANCE_MAX);
            Assert.InRange(PropTests.Count(AchieveType.DRIVE_DISTANCE_MAX), 110, 130);
            Assert.True(PropTests.Count(AchieveType.DRIVE_DISTANCE_SUM) > sum + 100);

            int runOver = PropTests.Count(AchieveType.RUN_OVER_TRACK);
            // SetAchieveCnt with 3 leaves the saved RUN_OVER_TRACK count as it was and unlocks
            // nothing.
            AchieveMgr.Instance.SetAchieveCnt(AchieveType.RUN_OVER_TRACK, 3);
            Assert.Equal(runOver, PropTests.Count(AchieveType.RUN_OVER_TRACK));
            Assert.DoesNotContain(AchieveMgr.Instance.GetCurrentUnlockAchieve(), a => a.nameKey == LocalizeKey.ACHIEVE_RUN_OVER_TRACK);
        }
    }
}
