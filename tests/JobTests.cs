/*
 * Checks the menu and creature scripts with xUnit: each test builds GameObjects, sends the engine
 * messages by hand and reads shared static state, meaning ad consent, the Play Games platform
 * flag, the shown leaderboard and the global scene list. Because all of this is static, each test
 * first resets the fields it reads and parallel runs are switched off. CreatureHitTests empties
 * the scene before every test, so its clone counts and stacks start from nothing.
 */
using System.Linq;
using Assets.CarChase.Core.Gameplay;
using Assets.CarChase.Core.GooglePlay;
using Assets.CarChase.Core.Managers;
using EndlessCarChase;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Assets.CarChase.Core.Gameplay.CreatureSpawnOnVehicle;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void AdInitializerRecordsNoConsentOrKeepsTheGivenOne()
    {
        // Clears any consent left by another test, so the first AdInitializer sees none set.
        Advertisements.Instance.UserConsent = null;
        new GameObject("AdMenu").AddComponent<AdInitializer>();
        // With no consent given, false is expected to be recorded rather than leaving it null.
        Assert.False(Advertisements.Instance.UserConsent);
        Assert.True(Advertisements.Instance.Initialized);

        Advertisements.Instance.SetUserConsent(true);
        // Cleared so the next assertion proves a fresh Initialize call, while the consent already
        // given must be kept.
        Advertisements.Instance.Initialized = false;
        new GameObject("AdMenu").AddComponent<AdInitializer>();
        Assert.True(Advertisements.Instance.UserConsent);
        Assert.True(Advertisements.Instance.Initialized);
    }

    [Fact]
    public void SignInShowsTheMenuOfItsResult()
    {
        PlayGamesPlatform.Activated = false;
        PlayInitializer play = new GameObject("PlayMenu").AddComponent<PlayInitializer>();
        play.ConnectedMenu = new GameObject("Connected");
        play.DisconnectedMenu = new GameObject("Disconnected");
        play.gameObject.SendMessage("Start");
        // LogIn signs in only when PlayGamesPlatform.Activated is true, so this passes only if
        // Start activates the platform itself.
        Assert.True(play.ConnectedMenu.activeSelf);
        Assert.False(play.DisconnectedMenu.activeSelf);

        PlayGamesPlatform.Activated = false;
        // With the flag cleared again, sign-in fails unless this call activates it; the test
        // expects the disconnected menu.
        play.ConnectToGoogleServices();
        Assert.False(play.ConnectedMenu.activeSelf);
        Assert.True(play.DisconnectedMenu.activeSelf);
    }

    [Fact]
    public void ShowLeaderboardAfterSignInShowsOverallScore()
    {
        PlayGamesPlatform.Activated = false;
        // Reset so a leaderboard left by another test cannot satisfy the assertion.
        GameServices.Instance.ShownLeaderboard = null;
        PlayInitializer play = new GameObject("PlayMenu").AddComponent<PlayInitializer>();
        play.ConnectedMenu = new GameObject("Connected");
        play.DisconnectedMenu = new GameObject("Disconnected");
        play.gameObject.SendMessage("Start");
        // ShowSpecificLeaderboard records the board only when signed in, so this also depends on
        // the sign-in made during Start.
        play.ShowLeaderboard();
        Assert.Equal(LeaderboardNames.OverallScore, GameServices.Instance.ShownLeaderboard);
    }
}

public class CreatureHitTests
{
    /// <summary>
    /// Static field initialisers run before the first constructor, so the constructor's clearing
    /// takes these out of the scene; Instantiate still clones them, and they never match the
    /// "(Clone)" names counted.
    /// </summary>
    private static readonly Transform[] Prefabs = { new GameObject("First").transform, new GameObject("Second").transform };

    public CreatureHitTests()
    {
        // xUnit builds a new instance for each test, so this runs before every test; every
        // GameObject has a Transform, so all of them are removed.
        foreach (Transform live in Object.FindObjectsOfType<Transform>())
            Object.Destroy(live.gameObject);
        new GameObject("Tracker").AddComponent<CreatureTracker>().gameObject.SendMessage("Start");
    }

    private static Collider Car(ECCCar.CarType type, string tag = "Player", float y = 0)
    {
        GameObject car = new GameObject("Car") { tag = tag };
        car.transform.position = new Vector3(0, y, 0);
        ECCCar ecc = car.AddComponent<ECCCar>();
        ecc.Type = type;
        ecc.health = 10;
        ecc.hitEffect = new GameObject("CarHitEffect").transform;
        return car.AddComponent<Collider>();
    }

    private static CreatureSpawnOnVehicle Hit(Collider car, CreatureType type, float damage = 0)
    {
        CreatureSpawnOnVehicle creature = new GameObject("Creature").AddComponent<CreatureSpawnOnVehicle>();
        creature.cType = type;
        creature.Creature = Prefabs;
        creature.Damage = damage;
        creature.HitEffect = new GameObject("CreatureHitEffect").transform;
        creature.gameObject.SendMessage("OnTriggerStay", car);
        return creature;
    }

    private static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// Gives each child's name followed by its localPosition, in child order, separated by spaces.
    /// </summary>
    private static string Stack(Collider car) => string.Join(" ", Enumerable.Range(0, car.transform.childCount).Select(i => car.transform.GetChild(i).name + car.transform.GetChild(i).localPosition));

    [Fact]
    public void HitDamagesTheCarOnceAndShowsItsHitEffectOnlyWhileItSurvives()
    {
        Collider car = Car(ECCCar.CarType.Coupe);
        CreatureSpawnOnVehicle creature = Hit(car, CreatureType.Goat, 6);
        // Health 10 minus damage 6 gives 4, and the creature is destroyed after its hit.
        Assert.Equal(4, car.GetComponent<ECCCar>().health);
        Assert.False((bool)creature);
        Assert.Equal(1, Count("CreatureHitEffect(Clone)"));
        // The car's effect appears because the car survives with health 4.
        Assert.Equal(1, Count("CarHitEffect(Clone)"));

        Hit(car, CreatureType.Goat, 6);
        Assert.Equal(-2, car.GetComponent<ECCCar>().health);
        Assert.Equal(2, Count("CreatureHitEffect(Clone)"));
        // 4 minus 6 gives -2; the creature's effect count rises to 2, but the car's stays at 1
        // because the car did not survive.
        Assert.Equal(1, Count("CarHitEffect(Clone)"));
    }

    [Fact]
    public void OnlyThePlayersCarStacksAndOnlyCarsAreHit()
    {
        Collider other = Car(ECCCar.CarType.Coupe, "Untagged");
        Hit(other, CreatureType.Goat, 6);
        Assert.Equal(4, other.GetComponent<ECCCar>().health);
        // An untagged car still takes damage (10 - 6 = 4) but gets no creature stacked on it.
        Assert.Equal(0, other.transform.childCount);

        Collider wall = new GameObject("Wall").AddComponent<Collider>();
        Assert.True((bool)Hit(wall, CreatureType.Goat, 6));
        // A collider with no ECCCar leaves the creature alive and adds no effect, so the count
        // stays at the 1 from the hit above.
        Assert.Equal(1, Count("CreatureHitEffect(Clone)"));
    }

    [Fact]
    public void PlayersCarStacksEachCreatureTypeAndStartsAgainAfterReset()
    {
        Collider coupe = Car(ECCCar.CarType.Coupe);
        Hit(coupe, CreatureType.Goat);
        Hit(coupe, CreatureType.Goat);
        Hit(coupe, CreatureType.Goat);
        // Each goat rises 0.37 in local y at the same z of 0.678.
        Assert.Equal("First(Clone)(0, 0.37, 0.678) First(Clone)(0, 0.74, 0.678) First(Clone)(0, 1.11, 0.678)", Stack(coupe));

        // The car is raised to y 2, yet its stack is compared in local offsets, which do not
        // follow the car's position.
        coupe = Car(ECCCar.CarType.Coupe, y: 2);
        Hit(coupe, CreatureType.Pig);
        Hit(coupe, CreatureType.Pig);
        Hit(coupe, CreatureType.Pig);
        // The pigs begin at their first slot although three goats were stacked before, and they
        // step 0.3 apart: 0.525, 0.825, 1.125.
        Assert.Equal("First(Clone)(0, 0.525, -0.641) First(Clone)(0, 0.825, -0.641) First(Clone)(0, 1.125, -0.641)", Stack(coupe));

        CreatureTracker.Tracker.ResetCount();
        Collider pickup = Car(ECCCar.CarType.Pickup);
        Hit(pickup, CreatureType.Goat);
        Hit(pickup, CreatureType.Horse);
        Hit(pickup, CreatureType.Pig);
        // After ResetCount, each of the three types lands in its own place on the pickup, and the
        // goat and the pig use the second prefab.
        Assert.Equal("Second(Clone)(-0.071, 0.254, -0.937) First(Clone)(0, 0.725, 0.261) Second(Clone)(0.23, 0.542, -0.62)", Stack(pickup));
    }
}

public class CreatureFlightTests
{
    private static Vector3 Fly(GameObject creature)
    {
        creature.SendMessage("Start");
        Vector3 top = creature.transform.position;
        // Stops once the creature is destroyed or after 1000 frames; top keeps the position with
        // the highest y seen.
        for (int frame = 0; creature && frame < 1000; frame++)
        {
            creature.SendMessage("Update");
            top = creature.transform.position.y > top.y ? creature.transform.position : top;
        }
        return top;
    }

    [Fact]
    public void CreatureRisesNearAPeakThenFallsToTheGroundAndVanishes()
    {
        GameObject creature = new GameObject("Creature");
        creature.transform.position = new Vector3(10, 0, -20);
        creature.AddComponent<CreatureSpawnBehaviour>().VanishEffect = new GameObject("Vanish").transform;
        Vector3 top = Fly(creature);
        Vector3 landed = creature.transform.position;
        Assert.False((bool)creature);
        // Passes if, for some whole height from 30 to 49, the highest point lies more than 4.5 and
        // at most 5 from the point at that height above the landing spot.
        Assert.Contains(Enumerable.Range(30, 20), peak => Vector3.Distance(top, new Vector3(landed.x, peak, landed.z)) is > 4.5f and <= 5);
        Assert.Equal(0, landed.y);
        Assert.InRange(landed.x, 5, 15);
        Assert.InRange(landed.z, -25, -15);
        // Compared as text rounded to three decimals, so the vanish effect must spawn at the
        // landing spot up to that rounding.
        Assert.Equal(landed.ToString(), Object.FindObjectsOfType<Transform>().Single(t => t.name == "Vanish(Clone)").position.ToString());

        GameObject plain = new GameObject("Plain");
        // With no VanishEffect set, the flight must still end with the creature destroyed.
        plain.AddComponent<CreatureSpawnBehaviour>();
        Fly(plain);
        Assert.False((bool)plain);
    }
}
