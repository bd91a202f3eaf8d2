// The start: plays the engine's part for the scripts in src/. It builds the scene the game would
// have and makes the engine's calls (Awake, Start, OnTriggerStay, Update) through SendMessage.
// Arguments: the player's car type, then the creatures that hit it (goat, horse or pig).
using System.Linq;
using Assets.CarChase.Core.Gameplay;
using Assets.CarChase.Core.GooglePlay;
using Assets.CarChase.Core.Managers;
using EndlessCarChase;
using UnityEngine;

// AddComponent runs the component's Awake at once, if it has one, so nothing more is sent to this
// object.
new GameObject("AdMenu").AddComponent<AdInitializer>();

PlayInitializer play = new GameObject("PlayMenu").AddComponent<PlayInitializer>();
play.ConnectedMenu = new GameObject("ConnectedMenu");
play.DisconnectedMenu = new GameObject("DisconnectedMenu");
// Start is sent only after both menus are assigned, so whatever Start does with them finds them
// set.
play.gameObject.SendMessage("Start");
// Both menus begin active, and ConnectedMenu is checked first, so it is the one printed unless
// Start switched it off.
System.Console.WriteLine($"Active menu: {(play.ConnectedMenu.activeSelf ? play.ConnectedMenu : play.DisconnectedMenu).name}");
play.ShowLeaderboard();

new GameObject("CreatureTracker").AddComponent<CreatureTracker>().gameObject.SendMessage("Start");
// The tests expect creatures to stack only on a car tagged Player.
GameObject car = new GameObject("PlayerCar") { tag = "Player" };
Collider carCollider = car.AddComponent<Collider>();
ECCCar ecc = car.AddComponent<ECCCar>();
// ignoreCase lets "coupe" match Coupe; an unknown name throws, and so does running with no
// arguments.
ecc.Type = System.Enum.Parse<ECCCar.CarType>(args[0], true);
ecc.health = 100;
ecc.hitEffect = new GameObject("CarHitEffect").transform;
foreach (string name in args.Skip(1))
{
    CreatureSpawnOnVehicle creature = new GameObject(name).AddComponent<CreatureSpawnOnVehicle>();
    // The creature's object name must also parse as a CreatureType, so any argument other than
    // goat, horse or pig (in any case) throws here.
    creature.cType = System.Enum.Parse<CreatureSpawnOnVehicle.CreatureType>(name, true);
    creature.Creature = new[] { new GameObject(name + "[0]").transform, new GameObject(name + "[1]").transform };
    creature.Damage = 10;
    creature.HitEffect = new GameObject("CreatureHitEffect").transform;
    creature.gameObject.SendMessage("OnTriggerStay", carCollider);
    System.Console.WriteLine($"{ecc.Type} hit by {name}: health {ecc.health}");
}
// Each stacked creature is a child of the car's transform, listed in the order it was added.
for (int i = 0; i < car.transform.childCount; i++)
    System.Console.WriteLine($"Stacked {car.transform.GetChild(i).name} at local {car.transform.GetChild(i).localPosition}");

GameObject flyer = new GameObject("Creature");
CreatureSpawnBehaviour behaviour = flyer.AddComponent<CreatureSpawnBehaviour>();
behaviour.VanishEffect = new GameObject("VanishEffect").transform;
flyer.SendMessage("Start");
Vector3 highest = flyer.transform.position;
// A destroyed flyer turns false, which ends the loop; otherwise it stops after 1000 frames, about
// 16.7 seconds at the default 1/60 s per frame.
for (int frame = 0; flyer && frame < 1000; frame++)
{
    flyer.SendMessage("Update");
    if (flyer.transform.position.y > highest.y)
        highest = flyer.transform.position;
}
System.Console.WriteLine($"Creature rose from (0, 0, 0) to {highest}, landed at {flyer.transform.position}, destroyed: {!flyer}");
// Instantiate names each clone after its source plus "(Clone)".
foreach (Transform effect in Object.FindObjectsOfType<Transform>().Where(t => t.name == "VanishEffect(Clone)"))
    System.Console.WriteLine($"Vanish effect spawned at {effect.position}");
