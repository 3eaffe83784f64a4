// The stage scenes (build index = stage + 1), as the scene files hold them: a straight riding line from PlayerStart
// (0, 0, 0) along +z with pickups and a dash pad on it, the other props beside it, in a walled yard (a wall across the line at 120 m).
using System;
using System.Collections.Generic;
using DSSLocalize;
using UnityEngine;
using B = global::Build;
using P = Prefabs;

/// <summary>
/// Builds one stage's scene in code under a root object named for the stage: ground, walls, rubble
/// pieces, physics props, hazards, helicopters, spawn markers and an opening sequence. Build is the
/// entry point. It stores the root transform in a static field that Prop, HumanSpawn, CarSpawn and
/// Path read, so those helpers work only after Build has set it. Every side offset is multiplied by
/// s (1 for stage 0, -1 otherwise), which flips props across the riding line while their z stays.
/// Component fields are filled by name through B.Set rather than by direct assignment.
/// </summary>
public static class Stages
{
    /// <summary>
    /// Build indexes Names and GarekiCounts by stage, so both arrays need at least Count entries
    /// and stage must be below Count.
    /// </summary>
    public const int Count = 2;
    public static string[] Names = { "Downtown", "Harbor" };
    public static int[] GarekiCounts = { 6, 10 };
    /// <summary>
    /// The front wall is centred at WallDistance + 1 and is 2 m thick, so its near face sits
    /// exactly at 120 m.
    /// </summary>
    public const float WallDistance = 120;

    /// <summary>
    /// Each Build call replaces this, so the helpers always parent their parts under the most
    /// recent stage.
    /// </summary>
    static Transform root;

    // Stage 1 mirrors the side props of stage 0.
    public static void Build(int stage)
    {
        // For example, the jump stand at 10 * s lands at x = 10 in stage 0 and at x = -10 in stage
        // 1.
        float s = stage == 0 ? 1 : -1;
        root = B.Go("Stage" + stage).transform;
        // The ground part is at z = 100 and its 2 m box is offset 1 m down, so the top face lies
        // at y = 0, level with PlayerStart.
        GameObject ground = P.Part("Ground", root, new Vector3(0, 0, 100));
        ground.tag = "StageObject_Soil";
        P.Box(ground, new Vector3(2400, 2, 2400), new Vector3(0, -1, 0));
        // Walls round the yard, the one across the line at 120 m; a ride that steers away ends at another one.
        P.Box(P.Part("Wall", root, new Vector3(0, 5, WallDistance + 1)), new Vector3(92, 20, 2));
        P.Box(P.Part("BackWall", root, new Vector3(0, 5, -31)), new Vector3(92, 20, 2));
        // The side walls span z from -32 to 122, which overlaps the back wall at -31 and the front
        // wall at 121, so the corners close.
        P.Box(P.Part("LeftWall", root, new Vector3(-45, 5, 45)), new Vector3(2, 20, 154));
        P.Box(P.Part("RightWall", root, new Vector3(45, 5, 45)), new Vector3(2, 20, 154));
        P.Part("PlayerStart", root, Vector3.zero);

        // GarekiInformation gets the stage name and the 1-based StageNum, and its GarekiList
        // collects every rubble box created below, each parented under it.
        GarekiInformation info = P.Part("GarekiInformation", root, Vector3.zero, typeof(GarekiInformation)).GetComponent<GarekiInformation>();
        info.tag = "GarekiInformation";
        info.StageName = Names[stage];
        info.StageNum = stage + 1;
        for (int i = 0; i < GarekiCounts[stage]; i++)
        {
            // Rubble alternates sides 15 m apart: i = 0 goes to x = 20 * s, z = 10, and i = 1 goes
            // to x = -20 * s, z = 25.
            GameObject g = P.Part("Gareki" + i, info.transform, new Vector3((i % 2 == 0 ? 20 : -20) * s, 1, 10 + i * 15));
            P.Box(g, new Vector3(4, 2, 4));
            info.GarekiList.Add(g);
        }

        GameObject dyn = P.Part("DynamicObjects", root, Vector3.zero);
        dyn.tag = "DynamicObjectParent";
        Dynamic(dyn, "StageObject_WoodBox", new Vector3(3 * s, 0.5f, 18), Vector3.one, 20);
        Dynamic(dyn, "StageObject_WoodBox", new Vector3(-3 * s, 0.5f, 52), Vector3.one, 20);
        Dynamic(dyn, "StageObject_Barrel", new Vector3(-3 * s, 0.6f, 30), new Vector3(0.6f, 1.2f, 0.6f), 30);
        Dynamic(dyn, "StageObject_Fence", new Vector3(6 * s, 0.6f, 70), new Vector3(3, 1.2f, 0.2f), 30);
        Dynamic(dyn, "StageObject_Poll", new Vector3(-6 * s, 1.5f, 85), new Vector3(0.3f, 3, 0.3f), 40);

        // On the riding line.
        foreach (float z in new float[] { 12, 28, 45, 55 }) Prop<LovePointItem>("LovePointItem", new Vector3(0, 1.2f, z), new Vector3(1.5f, 2, 1.5f), true);
        // The dash pad at z = 20 falls between the first two love-point items at 12 and 28.
        Prop<DashBooster>("DashBooster", new Vector3(0, 0.25f, 20), new Vector3(2, 0.5f, 2), true);
        // The bike pickup comes first on the line at 33 m, and the driver pickup follows at 40 m.
        Pickup(false, new Vector3(0, 1.2f, 33));
        Pickup(true, new Vector3(0, 1.2f, 40));

        // Beside it.
        JumpStand jump = Prop<JumpStand>("JumpStand", new Vector3(10 * s, 0, 30), Vector3.zero, false);
        // The jump stand is given no collider of its own because its size is zero. Its tilted
        // child ramp carries the trigger box instead.
        GameObject ramp = P.Part("Booster", jump.transform, new Vector3(0, 0.25f, 0), typeof(JumpStandBooster));
        ramp.transform.localEulerAngles = new Vector3(-25, 0, 0);
        P.Box(ramp, new Vector3(3, 0.5f, 3), default(Vector3), true);

        BombBarrel barrel = Prop<BombBarrel>("BombBarrel", new Vector3(-5 * s, 0.6f, 40), new Vector3(0.6f, 1.2f, 0.6f), false);
        // The barrel gets the same 4 as the second P.Body argument that Dynamic gives the loose
        // props.
        P.Body(barrel.gameObject, 30, 4);
        B.Set(barrel, "explosionPrefab", P.Explosion);
        B.Set(barrel, "fireEffect", P.Particles(barrel.transform, "Fire", true, new Vector3(0, 0.7f, 0)).gameObject);
        B.Set(Prop<GasTank>("GasTank", new Vector3(5 * s, 0.75f, 65), new Vector3(0.8f, 1.5f, 0.8f), false), "explosionPrefab", P.Explosion);
        Mine mine = Prop<Mine>("Mine", new Vector3(-3 * s, 0.2f, 75), new Vector3(1.5f, 2.4f, 1.5f), true);
        B.Set(mine, "explosionPrefab", P.Explosion);
        B.Set(mine, "halo", P.Part("Halo", mine.transform, new Vector3(0, 0.3f, 0), typeof(Light)));

        Hydrant hydrant = Prop<Hydrant>("Hydrant", new Vector3(4 * s, 0.4f, 20), new Vector3(0.4f, 0.8f, 0.4f), false);
        // Both particle systems sit under one BrokenParticles object, and the hydrant receives
        // that parent object rather than each system.
        GameObject water = P.Part("BrokenParticles", hydrant.transform, new Vector3(0, 0.5f, 0));
        P.Particles(water.transform, "Water", true);
        P.Particles(water.transform, "Splash", true);
        B.Set(hydrant, "brokenParicleParent", water);
        AudioSource sound = hydrant.gameObject.AddComponent<AudioSource>();
        sound.clip = AudioClip.Create("Water", 3);
        sound.loop = true;
        B.Set(hydrant, "brokenSound", sound);
        // The jet trigger is 4 m tall and centred 2.4 m up, so it covers 0.4 m to 4.4 m above the
        // hydrant's origin.
        GameObject jet = P.Part("WaterCollider", hydrant.transform, new Vector3(0, 2.4f, 0), typeof(WaterCollider));
        P.Box(jet, new Vector3(1, 4, 1), default(Vector3), true);
        B.Set(hydrant, "WaterPowerCollider", jet);

        StreetLamp lamp = Prop<StreetLamp>("StreetLamp", new Vector3(-4 * s, 2.5f, 25), new Vector3(0.3f, 5, 0.3f), false);
        P.Body(lamp.gameObject, 50, 0.2f, true);
        P.Part("Light", lamp.transform, new Vector3(0, 2.5f, 0), typeof(Light));

        Door door = Prop<Door>("Door", new Vector3(8 * s, 0, 80), Vector3.zero, false);
        // The open marker is 2 m along the door's local x from the close marker, and the panel
        // starts at the close position.
        B.Set(door, "closePos", P.Part("ClosePos", door.transform, new Vector3(0, 1.5f, 0)).transform);
        B.Set(door, "openPos", P.Part("OpenPos", door.transform, new Vector3(2, 1.5f, 0)).transform);
        GameObject panel = P.Part("DoorPanel", door.transform, new Vector3(0, 1.5f, 0));
        P.Box(panel, new Vector3(2, 3, 0.2f));
        B.Set(door, "doorOBj", P.Body(panel, 100, 0, true));

        Dog dog = Prop<Dog>("Dog", new Vector3(-12 * s, 0.35f, 95), new Vector3(0.4f, 0.6f, 0.9f), false);
        // Turned to face -z, back toward the start; the frozen X and Z rotation leaves the dog
        // free only to yaw.
        dog.transform.eulerAngles = new Vector3(0, 180, 0);
        P.Body(dog.gameObject, 20, 3).constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        B.Set(dog, "anim", dog.gameObject.AddComponent<Animator>());

        Heli(Prop<Heli>("Heli", new Vector3(-30 * s, 20, 70), Vector3.zero, false));
        PathMovementHeli pathHeli = Prop<PathMovementHeli>("PathHeli", new Vector3(40 * s, 25, 0), Vector3.zero, false);
        Heli(pathHeli);
        // The five nodes trace a closed rectangle at height 25, from x = 40 * s to -40 * s and
        // from z = 0 to 100. The last node repeats the first, which is also where pathHeli starts.
        iTweenPath path = P.Part("HeliPath", root, Vector3.zero, typeof(iTweenPath)).GetComponent<iTweenPath>();
        path.pathName = "HeliPath";
        path.nodes = new List<Vector3> { new Vector3(40 * s, 25, 0), new Vector3(40 * s, 25, 100), new Vector3(-40 * s, 25, 100), new Vector3(-40 * s, 25, 0), new Vector3(40 * s, 25, 0) };
        B.Set(pathHeli, "PathName", path.pathName);
        B.Set(pathHeli, "moveTime", 40f);
        B.Set(pathHeli, "path", path);

        // The standing human gets no walk points, while the walking one gets a single point 10 m
        // further along z.
        HumanSpawn(HumanType.Stand, new Vector3(6 * s, 0, 15));
        HumanSpawn(HumanType.Walk, new Vector3(-6 * s, 0, 35), new Vector3(-6 * s, 0, 45));
        CarSpawn(EnemyCarType.Left, new Vector3(12 * s, 0, 40), 0);
        CarSpawn(EnemyCarType.Right, new Vector3(-12 * s, 0, 90), 0);
        CarSpawn(EnemyCarType.Center, new Vector3(16 * s, 0, 100), 5);
        CarSpawn(EnemyCarType.ChasePlayer, new Vector3(-16 * s, 0, 110), 0);

        Opening(s);
    }

    // Props have a high drag: the stand-in physics has no ground friction to hold them against the helicopters' wind.
    static void Dynamic(GameObject parent, string tag, Vector3 pos, Vector3 size, float mass)
    {
        // Substring(12) strips the 12-character "StageObject_" prefix, so "StageObject_Barrel"
        // becomes "Barrel". A shorter tag would throw.
        GameObject g = P.Part(tag.Substring(12), parent.transform, pos);
        g.tag = tag;
        P.Box(g, size);
        P.Body(g, mass, 4);
    }

    // A prop with its collider (none when size is zero).
    static T Prop<T>(string name, Vector3 pos, Vector3 size, bool trigger) where T : Component
    {
        GameObject g = P.Part(name, root, pos, typeof(T));
        // Callers pass zero for parts that get colliders elsewhere, such as the jump stand's ramp,
        // the door panel and the helicopter box.
        if (size != Vector3.zero) P.Box(g, size, default(Vector3), trigger);
        return g.GetComponent<T>();
    }

    // The hidden pickups: bike 1 and driver 1.
    static void Pickup(bool driver, Vector3 pos)
    {
        HitGetBakeorPlayer h = Prop<HitGetBakeorPlayer>(driver ? "FindDriver1" : "FindBike1", pos, new Vector3(1.5f, 2, 1.5f), true);
        // The enum value is built from the runtime type of the field's current value, so the enum
        // is never named here: 0 means bike and 1 means driver.
        B.Set(h, "ItemStatus", Enum.ToObject(B.Get(h, "ItemStatus").GetType(), driver ? 1 : 0));
        B.Set(h, "Key", driver ? LocalizeKey.FIND_DRIVER_1 : LocalizeKey.FIND_BIKE_1);
        B.Set(h, "ItemNum", 1);
        B.Set(h, "getEffect", P.Particles(h.transform, "GetEffect", false).gameObject);
        B.Set(h, "pointLight", P.Part("PointLight", h.transform, Vector3.up, typeof(Light)).GetComponent<Light>());
        // The light intensity rises from 0 to 3 by time 0.2, then falls back to 0 at time 1.
        B.Set(h, "lightCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 3), new Keyframe(1, 0)));
    }

    static void Heli(Heli h)
    {
        // Mass 500 with gravity off keeps the helicopters at their set height, and the rotation
        // freeze lets them turn only about y.
        Rigidbody body = P.Body(h.gameObject, 500, 0);
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        P.Box(h.gameObject, new Vector3(2.5f, 2, 6));
        B.Set(h, "heliRigid", body);
        B.Set(h, "model", P.Part("Model", h.transform, Vector3.zero));
        B.Set(h, "roterModel", P.Part("Roter", h.transform, new Vector3(0, 1.2f, 0)).transform);
        B.Set(h, "dustParticle", P.Particles(h.transform, "Dust", true));
    }

    static void HumanSpawn(HumanType type, Vector3 pos, params Vector3[] walk)
    {
        HumanSpawnData d = P.Part("HumanSpawn" + type, root, pos, typeof(HumanSpawnData)).GetComponent<HumanSpawnData>();
        d.SpawnHumanType = type;
        d.MovePosDatas = new GameObject[walk.Length + (walk.Length > 0 ? 1 : 0)];
        for (int i = 0; i < d.MovePosDatas.Length; i++)
        {
            // The move markers are parented under the stage root, not under the spawn object.
            d.MovePosDatas[i] = P.Part("MovePos" + i, root, i == 0 ? pos : walk[i - 1], typeof(HumanMovePos));
        }
    }

    // Cars face back along the line, toward the player.
    static void CarSpawn(EnemyCarType type, Vector3 pos, float dash)
    {
        EnemyCarSpawnData d = P.Part("CarSpawn" + type, root, pos, typeof(EnemyCarSpawnData)).GetComponent<EnemyCarSpawnData>();
        d.transform.eulerAngles = new Vector3(0, 180, 0);
        d.carType = type;
        // Only the Center car starts with a dash power, of 5; the other three start with 0.
        d.StartDashPower = dash;
    }

    // The opening: a car and three people move along their paths beside the start.
    static void Opening(float s)
    {
        Opening o = P.Part("Opening", root, Vector3.zero, typeof(Opening)).GetComponent<Opening>();
        // The car begins 20 m behind PlayerStart, and its path runs past the start to z = 25 along
        // x = -7 * s. The car is parented under Opening, while its path is parented under the
        // root.
        GameObject car = P.Part("OpeningCar", o.transform, new Vector3(-7 * s, 0, -20));
        B.Set(o, "car", P.Body(car, 1000, 0, true));
        Path("OpeningCar", new Vector3(-7 * s, 0, -20), new Vector3(-7 * s, 0, 0), new Vector3(-7 * s, 0, 25));
        for (int i = 1; i <= 3; i++)
        {
            B.Set(o, "human" + i, P.Part("OpeningHuman" + i, o.transform, new Vector3(-4 * s, 0, 2 * i)));
            // In stage 0, human 1 walks from (-4, 0, 2) to (-5.5, 0, 5), and human 3 walks from
            // (-4, 0, 6) to (-7.5, 0, 9).
            Path("OpeningHuman" + i, new Vector3(-4 * s, 0, 2 * i), new Vector3(-4.5f * s - i, 0, 2 * i + 3));
        }
    }

    static void Path(string name, params Vector3[] nodes)
    {
        iTweenPath p = P.Part(name + "Path", root, Vector3.zero, typeof(iTweenPath)).GetComponent<iTweenPath>();
        // The pathName omits the "Path" suffix that the GameObject name carries, so "OpeningCar"
        // is the name of the object "OpeningCarPath".
        p.pathName = name;
        p.nodes = new List<Vector3>(nodes);
    }
}
