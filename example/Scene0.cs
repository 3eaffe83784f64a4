// Scene 0 as the inspector holds it: every manager of the game with its data, the cameras and the canvas (Scene0Ui.cs).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using B = global::Build;

public static partial class Scene0
{
    public static void Build()
    {
        Mgr<SaveMgr>();
        Mgr<DataBaseMgr>();
        B.Set(Mgr<LocalizeMgr>(), "languageSheet", LanguageSheet());
        var mixer = new AudioMixer { name = "AudioMixer" };
        mixer.exposedParameters["SEVolume"] = 0f;
        B.Set(Mgr<AudioMixerMgr>(), "audioMixer", mixer);
        SoundEffects();
        Mgr<InputMgr>();
        B.Set(Mgr<EffectMgr>(), "effectPrefabs", Prefabs.Effects);
        Mgr<ScoreMgr>();
        B.Set(Mgr<RewardMgr>(), "StagePrices", new[] { 0, 300 });
        var counts = new StageGarekiCount[Stages.Count];
        var thumbs = new Sprite[Stages.Count];
        var lockThumbs = new Sprite[Stages.Count];
        for (int i = 0; i < Stages.Count; i++)
        {
            counts[i] = ScriptableObject.CreateInstance<StageGarekiCount>();
            counts[i].name = Stages.Names[i];
            counts[i].StageNum = i + 1;
            counts[i].StageName = Stages.Names[i];
            counts[i].GarekiCount = Stages.GarekiCounts[i];
            thumbs[i] = new Sprite { name = "Stage" + i };
            lockThumbs[i] = new Sprite { name = "StageLock" + i };
        }
        B.Set(Mgr<GarekiMgr>(), "StageGarekiCounts", counts);
        StageMgr stage = Mgr<StageMgr>();
        B.Set(stage, "StageThumnails", thumbs);
        B.Set(stage, "StageLockThumnails", lockThumbs);
        B.Set(stage, "humanPrefab", Prefabs.Human);
        B.Set(stage, "enemyCarPrefab", Prefabs.EnemyCar);
        Mgr<EveryPlayMgr>();
        Mgr<ScreenShotMgr>();
        Mgr<SNSMgr>();
        Mgr<UtilityMgr>();
        Mgr<UnityAdsMgr>();
        Mgr<AdMgr>();
        Mgr<UnityAnalyticsMgr>();
        Mgr<VersionMgr>();
        Mgr<SettingFromWebMgr>();
        Mgr<AchieveMgr>();
        PlayerParams();
        Mgr<PlayerMgr>();
        Cameras();
        BuildCanvas();
        Mgr<GameEventSender>();
        Mgr<GameMgr>();
    }

    static T Mgr<T>() where T : Component
    {
        return B.Go(typeof(T).Name, null, typeof(T)).GetComponent<T>();
    }

    // The localisation table as Unity's importer makes it from the data file: a header line, then KEY and the four languages.
    static Entity_Sheet1 LanguageSheet()
    {
        var sheet = new Entity_Sheet1.Sheet();
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localize.tsv"));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] c = lines[i].Split('\t');
            if (c.Length < 5) continue;
            sheet.list.Add(new Entity_Sheet1.Param { KEY = c[0], Japanese = c[1], English = c[2], Chinese = c[3], Vietnamese = c[4] });
        }
        Entity_Sheet1 table = ScriptableObject.CreateInstance<Entity_Sheet1>();
        table.name = "Localize";
        table.sheets.Add(sheet);
        return table;
    }

    static void SoundEffects()
    {
        SoundEffectMgr se = Mgr<SoundEffectMgr>();
        var clips = new List<SoundEffectClip>();
        foreach (SEType type in Enum.GetValues(typeof(SEType)))
        {
            clips.Add(new SoundEffectClip { type = type, audioClip = AudioClip.Create(type.ToString(), 0.5f), priority = type == SEType.Button ? 1f : 2f });
        }
        se.SoundClips = clips;
        B.Set(se, "mainAudio", se.GetComponent<AudioSource>());
        AudioSource gain = B.Go("LovePointGainAudio", se.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        gain.clip = AudioClip.Create("LovePointGain", 1f);
        gain.loop = true;
        B.Set(se, "lovePointGainAudio", gain);

        SoundEffect3DMgr se3d = Mgr<SoundEffect3DMgr>();
        se3d.SoundClips = new List<SoundEffect3DClip>
        {
            new SoundEffect3DClip { type = Sound3DType.HardHit, audioClip = AudioClip.Create("HardHit", 0.4f), volume = 1f, randomPitchMin = 0.9f, randomPitchMax = 1.1f },
        };
        B.Set(se3d, "prefab", Prefabs.Sound3D);
        B.Set(se3d, "poolSize", 8);
    }

    static void PlayerParams()
    {
        PlayerParamMgr mgr = Mgr<PlayerParamMgr>();
        B.Set(mgr, "playerPrefabs", Prefabs.Bikes);
        B.Set(mgr, "playerParams", Prefabs.BikeParams);
        var bikes = new PlayerParamInfo[Prefabs.Bikes.Length];
        for (int i = 0; i < bikes.Length; i++)
        {
            PlayerParam p = Prefabs.BikeParams[i];
            bikes[i] = Card(Prefabs.Bikes[i].name, p.maxSpeed / 4, p.tiltTorque * 30, p.bikeWeight * 3);
        }
        B.Set(mgr, "playerInfos", bikes);
        B.Set(mgr, "humanPrefabs", Prefabs.Riders);
        B.Set(mgr, "humanParams", Prefabs.RiderParams);
        var riders = new PlayerParamInfo[Prefabs.Riders.Length];
        for (int i = 0; i < riders.Length; i++)
        {
            HumanParam p = Prefabs.RiderParams[i];
            riders[i] = Card(Prefabs.Riders[i].name, p.sidePower / 1.5f, p.stabilizerTorque, p.handGripForce / 500);
        }
        B.Set(mgr, "humanInfos", riders);
    }

    // The card's three light bars (1 to 5) from the parameters.
    static PlayerParamInfo Card(string name, float speed, float handling, float riding)
    {
        return new PlayerParamInfo
        {
            Name = name,
            Sprite = new Sprite { name = name },
            LockedSprite = new Sprite { name = name + "Locked" },
            Param1 = Mathf.Clamp(Mathf.RoundToInt(speed), 1, 5),
            Param2 = Mathf.Clamp(Mathf.RoundToInt(handling), 1, 5),
            Param3 = Mathf.Clamp(Mathf.RoundToInt(riding), 1, 5),
        };
    }

    // The camera, the minimap camera and the Oculus rig live under CameraMgr, so they last through stage loads.
    static void Cameras()
    {
        CameraMgr mgr = Mgr<CameraMgr>();
        GameObject main = B.Go("Main Camera", mgr.transform, typeof(Camera));
        main.tag = "MainCamera";
        B.Set(mgr, "mainCamera", main.GetComponent<Camera>());
        B.Set(mgr, "minimapCamera", B.Go("MinimapCamera", mgr.transform, typeof(Camera), typeof(MinimapCamera)).GetComponent<MinimapCamera>());
        GameObject rig = B.Go("OculusCameraRig", mgr.transform, typeof(OculusCameraMove));
        rig.SetActive(false);
        B.Set(mgr, "oculusCameraMove", rig.GetComponent<OculusCameraMove>());
    }
}
