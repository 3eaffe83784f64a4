/*
 * Drives rides and checks the props along them. Blasts count as bomb jumps, a hydrant and a street
 * lamp break, and doors, dogs, helicopters and cars move. Pedestrians fall as ragdolls, debris and
 * far objects are switched by distance, a stage stripped of its objects still rides, and a tagged
 * prop sounds one hard hit. Put and Ride place the bike at a chosen point of a fresh ride, and
 * Count reads an achievement's saved counter; RideTests uses Put and Count too.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Achievement counters are saved under the enum member's name, so the count is read with
    /// type.ToString().
    /// </summary>
    internal static int Count(AchieveType type) { return SaveMgr.Instance.LoadAchieveData(type.ToString()); }

    // Moves the riding bike and its rider to (x, 0, z), heading on along +z at 10 m/s.
    internal static void Put(float x, float z)
    {
        Player bike = PlayerMgr.Instance.GetPlayer();
        Transform rider = PlayerMgr.Instance.GetPlayerHuman().transform;
        // One offset moves both bodies, so the rider keeps its place relative to the bike wherever
        // the bike stood.
        Vector3 move = new Vector3(x, 0, z) - bike.transform.position;
        rider.position += move;
        bike.transform.position += move;
        // Every rigidbody of the rider, plus the bike's own, gets the same forward velocity, so
        // the pair moves on as one from the new spot.
        foreach (Rigidbody r in rider.GetComponentsInChildren<Rigidbody>().Append(bike.GetRigidbody())) r.velocity = Vector3.forward * 10;
    }

    /// <summary>
    /// Restarts with the in-game retry button, waits 4.7 s into the new ride, puts the bike at (x,
    /// 0, z) and then runs the remaining commands.
    /// </summary>
    static void Ride(World w, float x, float z, params string[] then)
    {
        w.Do("click GameRetryButton", "wait 4.7");
        Put(x, z);
        w.Do(then);
    }

    [Fact]
    public void StagePropsExplodeIntoBombJumpsAndHydrantsAndStreetLampsBreak()
    {
        using (var w = new World())
        {
            w.Do("click TapToStart", "wait 1");
            // A ride from (-3, 65) must raise the barrel blast counter.
            Ride(w, -3, 65, "wait 3");
            Assert.True(Count(AchieveType.PUNCHED_BARREL_DISTANCE) > 0);
            // A rise soon after the landing, with no new blast, is no bomb jump.
            PlayerMgr.Instance.GetPlayerHuman().transform.position += Vector3.up * 3;
            w.Do("wait 1");
            // Exactly one "bomb jumped" line so far: the 3 m lift must not log a second one.
            Assert.Single(w.Lines, l => l.StartsWith("bomb jumped"));
            Ride(w, -5, 30, "wait 3");
            // A fresh ride from (-5, 30) logs the second bomb jump.
            Assert.Equal(2, w.Lines.Count(l => l.StartsWith("bomb jumped")));
            Ride(w, 5, 55, "wait 3");
            Assert.True(Count(AchieveType.PUNCHED_GUSTANK_DISTANCE) > 0);

            // From (4, 10) the hydrant breaks once and its water collider is switched on.
            Ride(w, 4, 10, "wait 2");
            Assert.Equal(1, Count(AchieveType.BREAK_HYDRANT));
            Assert.True(GameObject.Find("WaterCollider").activeInHierarchy);

            // The lamp's rigidbody is fetched before the rides, so its kinematic flag can be
            // compared across them.
            Rigidbody lamp = GameObject.Find("StreetLamp").GetComponent<Rigidbody>();
            Ride(w, -4, 15, "wait 1");
            Assert.True(Count(AchieveType.BREAKED_STREETLAMP) > 0);
            Assert.Equal(0, Count(AchieveType.BREAK_STREETLAMP));
            Assert.True(lamp.isKinematic);
            // The plain ride only counted BREAKED_STREETLAMP and left the lamp kinematic; drifting
            // into it counts BREAK_STREETLAMP and frees the lamp's body.
            Ride(w, -4, 15, "hold DriftControl 1");
            Assert.True(Count(AchieveType.BREAK_STREETLAMP) > 0);
            Assert.False(lamp.isKinematic);
        }
    }

    [Fact]
    public void DoorsCycleDogsHelicoptersAndCarsChaseAndPedestriansFallAsRagdolls()
    {
        using (var w = new World())
        {
            w.Do("click TapToStart", "wait 5");
            Transform door = GameObject.Find("DoorPanel").transform, dog = GameObject.Find("Dog").transform, heli = GameObject.Find("Heli").transform;
            var doorX = new List<float>();
            // Fourteen samples half a second apart, 7 s in all, must see the door panel both below
            // x 8.2 and above x 9.8, so it moves across that span.
            for (int i = 0; i < 14; i++)
            {
                w.Do("wait 0.5");
                doorX.Add(door.position.x);
            }
            Assert.True(doorX.Min() < 8.2f && doorX.Max() > 9.8f);
            // A ride placed at (6, 5) with no further commands; the car positions are taken at
            // once, to be compared 1.5 s later.
            Ride(w, 6, 5);
            EnemyCar[] cars = Object.FindObjectsOfType<EnemyCar>();
            Vector3[] carsAt = cars.Select(c => c.transform.position).ToArray();
            w.Do("wait 1.5");
            // The first pedestrian found on the positive-x side must no longer be kinematic, i.e.
            // it has become a ragdoll.
            Human human = Object.FindObjectsOfType<Human>().First(h => h.transform.position.x > 0);
            Assert.False(human.GetComponentInChildren<Rigidbody>().isKinematic);
            // Taking the minimum over all cars makes the 5 m check hold for every car.
            Assert.True(cars.Select((c, i) => Vector3.Distance(c.transform.position, carsAt[i])).Min() > 5);

            Vector3 dogAt = dog.position, heliAt = heli.position;
            // The car beyond z 105 is taken as the chaser.
            EnemyCar chaser = Object.FindObjectsOfType<EnemyCar>().First(c => c.transform.position.z > 105);
            Vector3 chaserAt = chaser.transform.position;
            // Put without Ride keeps the current ride and moves the bike to (-12, 60). After 1.5 s
            // the dog must have moved over 5 m towards lower z and the chaser over 3 m. The
            // helicopter must have moved over 5 m with its height ignored.
            Put(-12, 60);
            w.Do("wait 1.5");
            Assert.True(dogAt.z - dog.position.z > 5);
            Assert.True(Vector3.Distance(new Vector3(heli.position.x, 0, heli.position.z), new Vector3(heliAt.x, 0, heliAt.z)) > 5);
            Assert.True(chaserAt.z - chaser.transform.position.z > 3);
        }
    }

    [Fact]
    public void DebrisGoesWithTheStagesTotalDistanceAndFarObjectsAreSwitchedOff()
    {
        using (var w = new World())
        {
            // DebugDistance5000 sets the total distance before the ride starts, and with it five
            // pieces of debris start hidden.
            w.Do("click DebugShow", "click DebugDistance5000", "click DebugHide", "click TapToStart", "wait 1");
            Assert.Equal(5, GarekiMgr.Instance.GarekiList.Count(g => !g.activeSelf));
            // The car list is taken from StageMgr under the name enemyCarList.
            var cars = (List<EnemyCar>)Build.Get(StageMgr.Instance, "enemyCarList");
            EnemyCar chaser = cars.First(c => c.transform.position.z > 105);
            // At the start the far chaser is off and exactly three cars are on.
            Assert.False(chaser.gameObject.activeSelf);
            Assert.Equal(3, cars.Count(c => c.gameObject.activeSelf));
            w.Do("wait 3.7");
            // 4.7 s into the ride the bike is put at (0, 60), near the chaser, which must be
            // switched on 0.2 s later.
            Put(0, 60);
            w.Do("wait 0.2");
            Assert.True(chaser.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AStageWithoutPeopleCarsPropsOrLooseObjectsIsRiddenWithoutErrors()
    {
        using (var w = new World())
        {
            // Stage 1 as built, with its people, cars, props and loose objects left out.
            Engine.RegisterScene(2, () =>
            {
                // Registered as scene 2, the one DebugStage1 loads, as DebugTests' GetStageNum of
                // 2 shows.
                Stages.Build(1);
                // Concat<Component> widens the HumanSpawnData sequence, so the other component
                // types can be joined into one list to switch off.
                foreach (Component c in Object.FindObjectsOfType<HumanSpawnData>().Concat<Component>(Object.FindObjectsOfType<EnemyCarSpawnData>()).Concat(Object.FindObjectsOfType<StageObjectBase>())) c.gameObject.SetActive(false);
                GameObject.FindWithTag("DynamicObjectParent").SetActive(false);
            });
            w.Do("click DebugShow", "click DebugStage1", "wait 2", "click DebugHide", "click TapToStart", "wait 6");
            Assert.True(ScoreMgr.Instance.PathedDistance > 0);
            // A 6 s ride must cover some distance and log no DivideByZeroException.
            Assert.False(w.Logged("DivideByZeroException"));
        }
    }

    [Fact]
    public void ATaggedPropSoundsAHardHitFromThePoolOnlyAtItsFirstHitAfterAReset()
    {
        using (var w = new World())
        {
            w.Do("click TapToStart", "wait 1");
            // Without the include-inactive flag only active sound objects are counted, so the
            // number is how many are out of the pool.
            System.Func<int> playing = () => SoundEffect3DMgr.Instance.GetComponentsInChildren<Sound3DObject>().Length;
            for (int ride = 0; ride < 2; ride++)
            {
                Ride(w, 3, 12);
                int sounds = 0, was = 0;
                // The loop's step samples the count after each check, so each rise between two
                // samples 0.05 s apart counts as one new sound over 2 s.
                for (int i = 0; i < 40; i++, was = playing())
                {
                    w.Do("wait 0.05");
                    if (playing() > was) sounds++;
                }
                // One hard hit per ride; the second ride proves that a retry resets the prop, so
                // it sounds again.
                Assert.Equal(1, sounds);
            }
        }
    }
}
