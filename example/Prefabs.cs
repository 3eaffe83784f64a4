// The host's prefabs, as the project's prefab assets hold them: bikes, riders, pedestrian, car, effects, sounds, explosion, skid.
// Blank placeholder art: transforms, colliders and bodies only, with the audio and particle parts the scripts use.
using System;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using B = global::Build;

public static class Prefabs
{
    public const int PlayerLayer = 8; // bike and rider parts: not Default, so the rear wheel's ground check sees only the stage
    public static Player[] Bikes;
    public static PlayerHuman[] Riders;
    public static PlayerParam[] BikeParams;
    public static HumanParam[] RiderParams;
    public static Human Human;
    public static EnemyCar EnemyCar;
    public static EffectBase[] Effects;
    public static Sound3DObject Sound3D;
    public static GameObject Explosion;
    public static PlayerSkid Skid;

    public static void Create()
    {
        Skid = Engine.Prefab("Skid", r => B.Set(r.AddComponent<PlayerSkid>(), "trail", r.AddComponent<TrailRenderer>())).GetComponent<PlayerSkid>();
        Explosion = Engine.Prefab("Explosion", r =>
        {
            Particles(r.transform, "Fire", false);
            r.AddComponent<AudioSource>().clip = AudioClip.Create("Explosion", 2f);
            r.AddComponent<Blast>();
        });
        Effects = new[] { Engine.Prefab("Effect", r => { r.AddComponent<EffectBase>(); Particles(r.transform, "Particle", false); }).GetComponent<EffectBase>() };
        Sound3D = Engine.Prefab("Sound3D", r => { r.AddComponent<AudioSource>(); r.AddComponent<Sound3DObject>(); }).GetComponent<Sound3DObject>();

        Bikes = new[]
        {
            Bike("Bike", typeof(Player), null),
            Bike("Drone", typeof(DronePlayer), (p, t) =>
            {
                var fans = new GameObject[4];
                for (int i = 0; i < 4; i++) fans[i] = Part("Fan" + i, t, new Vector3(i % 2 == 0 ? -0.5f : 0.5f, 0.9f, i < 2 ? 1.2f : 0));
                B.Set(p, "fanModels", fans);
                B.Set(p, "rearFanGuard", Part("RearFanGuard", t, new Vector3(0, 0.9f, -0.2f)));
            }),
            Bike("Horse", typeof(HorsePlayer), (p, t) => B.Set(p, "anim", Part("Model", t, Vector3.zero, typeof(Animator)).GetComponent<Animator>())),
            Bike("Goat", typeof(GoatPlayer), (p, t) => B.Set(p, "anim", Part("Model", t, Vector3.zero, typeof(Animator)).GetComponent<Animator>())),
            Bike("Rocket", typeof(RocketPlayer), (p, t) =>
            {
                B.Set(p, "leftBooster", Particles(t, "LeftBooster", true, new Vector3(-0.3f, 0.7f, -0.3f)));
                B.Set(p, "rightBooster", Particles(t, "RightBooster", true, new Vector3(0.3f, 0.7f, -0.3f)));
                AudioSource s = Part("BoostSound", t, new Vector3(0, 0.7f, -0.3f), typeof(AudioSource)).GetComponent<AudioSource>();
                s.clip = AudioClip.Create("RocketBoost", 2f);
                s.loop = true;
                s.pitch = 0;
                B.Set(p, "boostSound", s);
            }),
            Bike("Dio", typeof(DioPlayer), null),
        };
        BikeParams = new[]
        {
            new PlayerParam { forwardPower = 10, maxSpeed = 15, tiltTorque = 2, bikeWeight = 1 },
            new PlayerParam { forwardPower = 12, maxSpeed = 16, tiltTorque = 2.4f, bikeWeight = 0.8f },
            new PlayerParam { forwardPower = 9, maxSpeed = 13, tiltTorque = 3, bikeWeight = 1.2f },
            new PlayerParam { forwardPower = 9, maxSpeed = 12, tiltTorque = 3, bikeWeight = 1 },
            new PlayerParam { forwardPower = 11, maxSpeed = 18, tiltTorque = 1.6f, bikeWeight = 1.2f },
            new PlayerParam { forwardPower = 10, maxSpeed = 15, tiltTorque = 2, bikeWeight = 1.5f },
        };
        Riders = new[]
        {
            Rider("Rider", typeof(PlayerHuman), null),
            Rider("Witch", typeof(PlayerWitch), (h, hips) =>
            {
                SphereCollider fly = h.gameObject.AddComponent<SphereCollider>();
                fly.center = new Vector3(0, 1.2f, 0.5f);
                fly.radius = 0.4f;
                h.gameObject.tag = "PlayerBody";
                h.gameObject.layer = PlayerLayer;
                B.Set(h, "flyingCollider", fly);
                B.Set(h, "flyingRigid", hips);
                B.Set(h, "anim", h.gameObject.AddComponent<Animation>());
                B.Set(h, "flyingParticle", Particles(h.transform, "FlyingParticle", true, new Vector3(0, 1, 0.3f)));
            }),
        };
        // Hands of 5 (mass) held with about 1000: a ride (gravity 50, a lean's start 500) and a boost with the 8-fold grip (7500) keep them;
        // a crash into a static collider (12500 per metre the bike is pushed back in a step) mostly breaks them.
        RiderParams = new[]
        {
            new HumanParam { sidePower = 5, stabilizerTorque = 28, handGripForce = 1100, handGripTorque = 1100, playerWeight = 1 },
            new HumanParam { sidePower = 6, stabilizerTorque = 24, handGripForce = 1000, handGripTorque = 1000, playerWeight = 1 },
        };
        Human = Engine.Prefab("Human", CreateHuman).GetComponent<Human>();
        EnemyCar = Engine.Prefab("EnemyCar", CreateCar).GetComponent<EnemyCar>();
    }

    public static GameObject Part(string name, Transform parent, Vector3 pos, params Type[] comps)
    {
        GameObject g = B.Go(name, parent, comps);
        g.transform.localPosition = pos;
        return g;
    }

    public static BoxCollider Box(GameObject g, Vector3 size, Vector3 center = default(Vector3), bool trigger = false)
    {
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.size = size;
        c.center = center;
        c.isTrigger = trigger;
        return c;
    }

    public static Rigidbody Body(GameObject g, float mass, float drag, bool kinematic = false)
    {
        Rigidbody r = g.AddComponent<Rigidbody>();
        r.mass = mass;
        r.drag = drag;
        r.isKinematic = kinematic;
        return r;
    }

    public static ParticleSystem Particles(Transform parent, string name, bool loop, Vector3 pos = default(Vector3))
    {
        ParticleSystem p = Part(name, parent, pos, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        p.loop = loop;
        p.duration = loop ? 5 : 1.5f;
        return p;
    }

    // Every bike sits on the ground at its origin, facing +z: wheels of radius 0.35 at z 0 and 1.2, the rider's handlebar 1.2 high at z 1.05.
    static Player Bike(string name, Type type, Action<Player, Transform> parts)
    {
        return Engine.Prefab(name, r =>
        {
            Transform t = r.transform;
            Rigidbody body = Body(r, 200, 0.6f);
            body.angularDrag = 20;
            // No contact torques in the stand-in physics: nothing would stop the drift's pitch torque from flipping the bike.
            body.constraints = RigidbodyConstraints.FreezeRotationX;
            var p = (Player)r.AddComponent(type);
            AudioSource audio = r.AddComponent<AudioSource>();
            audio.loop = true;
            B.Set(p, "bikeAudio", audio);
            B.Set(p, "bikeIdleClip", AudioClip.Create(name + "Idle", 2));
            B.Set(p, "bikeDriveClip", AudioClip.Create(name + "Drive", 2));
            // The only ground contact: the rear wheel, right above the body's origin (the pivot), so a pitch never lifts it off.
            GameObject rear = Part("RearWheel", t, new Vector3(0, 0.35f, 0));
            rear.layer = PlayerLayer;
            SphereCollider wheel = rear.AddComponent<SphereCollider>();
            wheel.radius = 0.35f;
            B.Set(p, "RearWheel", wheel);
            B.Set(p, "rearWheelModel", Part("RearWheelModel", t, new Vector3(0, 0.35f, 0)));
            B.Set(p, "frondWheelModel", Part("FrontWheelModel", t, new Vector3(0, 0.35f, 1.2f)));
            GameObject frame = Part("Frame", t, new Vector3(0, 0.9f, 0.6f));
            frame.tag = "PlayerBody";
            frame.layer = PlayerLayer;
            Box(frame, new Vector3(0.3f, 0.3f, 1.5f));
            foreach (float x in new[] { -0.25f, 0.25f })
            {
                GameObject pedal = Part(x < 0 ? "LeftPedal" : "RightPedal", t, new Vector3(x, 0.5f, 0.6f), typeof(PlayerSpark));
                pedal.tag = "SparkObject";
                pedal.layer = PlayerLayer;
                Box(pedal, new Vector3(0.1f, 0.05f, 0.2f));
                B.Set(pedal.GetComponent<PlayerSpark>(), "sparkEffectParent", Particles(pedal.transform, "Spark", true));
                B.Set(p, x < 0 ? "leftPedal" : "rightPedal", pedal.GetComponent<PlayerSpark>());
            }
            GameObject skid = Part("SkidSpawner", t, new Vector3(0, 0.02f, 0), typeof(AudioSource), typeof(PlayerSkidSpawner));
            skid.GetComponent<AudioSource>().clip = AudioClip.Create("Skid", 1);
            skid.GetComponent<AudioSource>().loop = true;
            B.Set(skid.GetComponent<PlayerSkidSpawner>(), "trailPrefab", Skid);
            B.Set(p, "skidSpawner", skid.GetComponent<PlayerSkidSpawner>());
            B.Set(p, "rearWheelSlipSmoke", Particles(t, "SlipSmoke", true, new Vector3(0, 0.1f, -0.1f)));
            B.Set(p, "boostEffects", new[] { Particles(t, "BoostL", false, new Vector3(-0.2f, 0.6f, -0.3f)), Particles(t, "BoostR", false, new Vector3(0.2f, 0.6f, -0.3f)) });
            GameObject cam = Part("NormalCameraPos", t, new Vector3(0, 2.6f, -4.4f));
            cam.transform.localEulerAngles = new Vector3(12, 0, 0);
            B.Set(p, "NormalCameraPos", cam.transform);
            B.Set(p, "OculusCameraPos", Part("OculusCameraPos", t, new Vector3(0, 1.75f, 0.5f)).transform);
            B.Set(p, "OculusEyeBase", Part("OculusEyeBase", t, new Vector3(0, 1.75f, 0.5f)));
            if (parts != null) parts(p, t);
        }).GetComponent<Player>();
    }

    // A ragdoll at the bike's origin: hips (the first body: the bike and the game read it as the rider), chest, two hands on the handlebar.
    static PlayerHuman Rider(string name, Type type, Action<PlayerHuman, Rigidbody> parts)
    {
        return Engine.Prefab(name, r =>
        {
            var h = (PlayerHuman)r.AddComponent(type);
            Rigidbody hips = RiderPart("Hips", r.transform, new Vector3(0, 0.85f, 0.35f), 10, new Vector3(0.35f, 0.3f, 0.25f));
            Rigidbody chest = RiderPart("Chest", r.transform, new Vector3(0, 1.5f, 0.55f), 8, new Vector3(0.35f, 0.5f, 0.25f));
            Rigidbody left = RiderPart("LeftHand", r.transform, new Vector3(-0.25f, 1.2f, 1.05f), 5, Vector3.one * 0.15f);
            Rigidbody right = RiderPart("RightHand", r.transform, new Vector3(0.25f, 1.2f, 1.05f), 5, Vector3.one * 0.15f);
            hips.gameObject.AddComponent<CharacterJoint>().connectedBody = left;
            chest.gameObject.AddComponent<CharacterJoint>().connectedBody = hips;
            B.Set(h, "fixJointObjects", new[] { left.gameObject });
            B.Set(h, "hingeJointObjects", new[] { right.gameObject });
            if (parts != null) parts(h, hips);
        }).GetComponent<PlayerHuman>();
    }

    static Rigidbody RiderPart(string name, Transform parent, Vector3 pos, float mass, Vector3 size)
    {
        GameObject g = Part(name, parent, pos);
        g.tag = "PlayerBody";
        g.layer = PlayerLayer;
        Box(g, size);
        return Body(g, mass, 0.3f);
    }

    // A pedestrian: one walking trigger while animated, a kinematic ragdoll (hips and chest) switched on when a moving body touches it.
    static void CreateHuman(GameObject r)
    {
        Human h = r.AddComponent<Human>();
        B.Set(h, "walkingCollider", Box(r, new Vector3(0.6f, 1.8f, 0.6f), new Vector3(0, 0.9f, 0), true));
        B.Set(h, "animator", r.AddComponent<Animator>());
        GameObject rag = Part("Ragdoll", r.transform, Vector3.zero);
        B.Set(h, "ragdollRoot", rag);
        GameObject hips = Part("Hips", rag.transform, new Vector3(0, 0.95f, 0));
        Box(hips, new Vector3(0.35f, 0.3f, 0.25f));
        GameObject chest = Part("Chest", rag.transform, new Vector3(0, 1.4f, 0));
        Box(chest, new Vector3(0.4f, 0.6f, 0.25f));
        Body(hips, 15, 0.5f, true);
        Body(chest, 15, 0.5f, true);
        chest.AddComponent<CharacterJoint>().connectedBody = hips.GetComponent<Rigidbody>();
    }

    static void CreateCar(GameObject r)
    {
        Rigidbody body = Body(r, 1000, 1);
        body.angularDrag = 2;
        body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        r.AddComponent<CarController>();
        r.AddComponent<EnemyCar>();
        Box(r, new Vector3(1.8f, 1.1f, 4), new Vector3(0, 0.65f, 0));
        Box(Part("RoofCollider", r.transform, new Vector3(0, 1.4f, -0.2f)), new Vector3(1.6f, 0.4f, 2.2f));
    }
}

// The explosion prefab's physics part (a placeholder of the engine's explosion force asset): once, it throws the bodies near it up and away, then the explosion goes.
public class Blast : MonoBehaviour
{
    public float radius = 6f, speed = 12f;

    void Start()
    {
        var done = new System.Collections.Generic.HashSet<Rigidbody>();
        foreach (Collider c in Physics.OverlapSphere(transform.position, radius))
        {
            Rigidbody r = c.attachedRigidbody;
            if (r == null || r.isKinematic || !done.Add(r)) continue;
            Vector3 d = r.position - transform.position;
            r.AddForce((d.normalized + Vector3.up * 2).normalized * speed * Mathf.Clamp01(1.2f - d.magnitude / radius), ForceMode.VelocityChange);
        }
        Destroy(gameObject, 3f);
    }
}
