/*
 * Trigger pickup that damages a car and puts a creature on it. While an ECCCar collider is inside
 * the trigger, it applies the damage, spawns the car's and its own hit effects, and, for a car
 * tagged Player, picks a prefab index and a per-car-type offset for its creature type. It then
 * hands these to the CreatureTracker singleton, which stacks the creature on the car. The pickup
 * destroys itself after any car contact, so CreatureTracker.Tracker must already be set when a
 * Player car touches it.
 */
using EndlessCarChase;
using UnityEngine;

namespace Assets.CarChase.Core.Gameplay
{
    public class CreatureSpawnOnVehicle : MonoBehaviour
    {
        /// <summary>
        /// Selects which tracker counter to increase and which offset from the tables below to use.
        /// </summary>
        [Tooltip("What type of creature is it?")]
        public CreatureType cType;
        [Tooltip("Add the prefab that will be spawned")]
        public Transform[] Creature;
        [HideInInspector]
        public int CreatureNm;
        [Tooltip("Should it do damage?")]
        public float Damage;
        [Tooltip("What effect should be spawned when the creature is hit?")]
        public Transform HitEffect;

        /// <summary>
        /// World spawn point: the car position plus the offset along world axes, without the car's
        /// rotation. For a Coupe goat with the car at (10, 0, 5), this is (10, 0.37, 5.678). The
        /// same offset is also passed as the local position, which the tracker applies after
        /// parenting.
        /// </summary>
        private Vector3 _actualPosition;

        void OnTriggerStay(Collider col)
        {
            // Colliders without an ECCCar are ignored entirely, and the pickup stays in the scene.
            if (col.GetComponent<ECCCar> ()) 
			{
				col.GetComponent<ECCCar>().ChangeHealth (-Damage);
				// Health is read after the damage, so the car's own hit effect plays only if this
				// hit did not bring it to zero or below.
				if (col.GetComponent<ECCCar> ().health > 0 && col.GetComponent<ECCCar> ().hitEffect) 
				{
					Instantiate (col.GetComponent<ECCCar> ().hitEffect, transform.position, transform.rotation);
				}
				if (HitEffect) 
				{
					Instantiate (HitEffect, transform.position, transform.rotation);
				}

				// Spawn Creature
				if (Creature.Length != 0) {
					// Cars not tagged Player still take damage and consume the pickup, but they
					// get no creature.
					if (col.transform.tag == "Player") {
						// Each case sets the index and offset for the three creature types on that
						// body. A car type not listed here spawns nothing.
						switch (col.GetComponent<ECCCar> ().Type) {
						case ECCCar.CarType.Coupe:
							CreatureNm = 0;
							switch (cType) {
							case CreatureType.Goat:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.37f, col.transform.position.z + 0.678f);
								CreatureTracker.Tracker.IncreaseGoatCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.37f, 0.678f));
								break;
							case CreatureType.Horse:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.45f, col.transform.position.z + 0.071f);
								CreatureTracker.Tracker.IncreaseHorseCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.45f, 0.071f));
								break;
							case CreatureType.Pig:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.525f, col.transform.position.z - 0.641f);
								CreatureTracker.Tracker.IncreasePigCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.525f, -0.641f));
								break;
							}
							break;
						case ECCCar.CarType.Monster:
							CreatureNm = 0;
							switch (cType) {
							case CreatureType.Goat:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.968f, col.transform.position.z);
								CreatureTracker.Tracker.IncreaseGoatCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.968f, 0));
								break;
							case CreatureType.Horse:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.855f, col.transform.position.z + 0.107f);
								CreatureTracker.Tracker.IncreaseHorseCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.855f, 0.107f));
								break;
							case CreatureType.Pig:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 1.029f, col.transform.position.z - 0.459f);
								CreatureTracker.Tracker.IncreasePigCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 1.029f, -0.459f));
								break;
							}
							break;
						// Pickup is the only case that sets the index per creature, choosing index
						// 1 for goats and pigs.
						case ECCCar.CarType.Pickup:
							switch (cType) {
							case CreatureType.Goat:
								CreatureNm = 1;
								_actualPosition = new Vector3(col.transform.position.x - 0.071f, col.transform.position.y + 0.254f, col.transform.position.z - 0.937f);
								CreatureTracker.Tracker.IncreaseGoatCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(-0.071f, 0.254f, -0.937f));
								break;
							case CreatureType.Horse:
								CreatureNm = 0;
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.725f, col.transform.position.z + 0.261f);
								CreatureTracker.Tracker.IncreaseHorseCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.725f, 0.261f));
								break;
							case CreatureType.Pig:
								CreatureNm = 1;
								_actualPosition = new Vector3(col.transform.position.x + 0.23f, col.transform.position.y + 0.542f, col.transform.position.z - 0.62f);
								CreatureTracker.Tracker.IncreasePigCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0.23f, 0.542f, -0.62f));
								break;
							}
							break;
						case ECCCar.CarType.Sedan:
							CreatureNm = 0;
							switch (cType) {
							case CreatureType.Goat:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.351f, col.transform.position.z + 0.898f);
								CreatureTracker.Tracker.IncreaseGoatCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.351f, 0.898f));
								break;
							case CreatureType.Horse:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.442f, col.transform.position.z + 0.173f);
								CreatureTracker.Tracker.IncreaseHorseCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.442f, 0.173f));
								break;
							case CreatureType.Pig:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 0.427f, col.transform.position.z - 0.775f);
								CreatureTracker.Tracker.IncreasePigCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 0.427f, -0.775f));
								break;
							}
							break;
						case ECCCar.CarType.Van:
							CreatureNm = 0;
							switch (cType) {
							case CreatureType.Goat:
								_actualPosition = new Vector3(col.transform.position.x - 0.201f, col.transform.position.y + 0.93f, col.transform.position.z + 0.576f);
								CreatureTracker.Tracker.IncreaseGoatCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(-0.201f, 0.93f, 0.576f));
								break;
							case CreatureType.Horse:
								_actualPosition = new Vector3(col.transform.position.x + 0.161f, col.transform.position.y + 0.811f, col.transform.position.z + 0.613f);
								CreatureTracker.Tracker.IncreaseHorseCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0.161f, 0.811f, 0.613f));
								break;
							case CreatureType.Pig:
								_actualPosition = new Vector3(col.transform.position.x, col.transform.position.y + 1.077f, col.transform.position.z - 0.595f);
								CreatureTracker.Tracker.IncreasePigCount (Creature [CreatureNm], _actualPosition, col.transform, new Vector3(0, 1.077f, -0.595f));
								break;
							}
							break;
						}
					}
				}
				// Runs for every car contact, whether or not a creature was spawned.
				Destroy (gameObject);
			}
        }

        /// <summary>
        /// Each value routes to its own counter in CreatureTracker.
        /// </summary>
        public enum CreatureType { Goat, Horse, Pig }
    }
}
