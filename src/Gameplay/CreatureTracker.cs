/*
 * Keeps running counts of goats, horses and pigs placed on the player's car and stacks each new
 * one above the previous ones. Each Increase method instantiates the prefab, parents it to the
 * given car, and then sets its local position from the offset and the current count of that type.
 * The counts persist across calls until ResetCount zeroes them.
 */
using UnityEngine;

namespace Assets.CarChase.Core.Gameplay
{
    public class CreatureTracker : MonoBehaviour
    {
        /// <summary>
        /// Set to the most recently awakened instance, and null before any Awake runs.
        /// </summary>
        public static CreatureTracker Tracker;

        private int _goatCount, _horseCount, _pigCount;
        /// <summary>
        /// World y of the last pig placed. It is written only for the second and later pigs and
        /// read only from the third pig on.
        /// </summary>
        private float _previousPigY;

        void Awake()
        {
            Tracker = this;
        }

        void Start()
        {
            ResetCount();
        }

        /// <summary>
        /// Goats stack by multiples of the base height: the nth goat, with n counted from zero,
        /// goes at local y = base × (n + 1). With a base of 0.37 that gives 0.37, 0.74, 1.11. The
        /// count-1 branch gives the same result as the general formula.
        /// </summary>
        public void IncreaseGoatCount(Transform creature, Vector3 position, Transform parent, Vector3 localPosition)
        {
            if (_goatCount == 0)
            {
                Transform go = Instantiate(creature, position, creature.rotation);
                // Assigning the parent keeps the world position, so the local position set next
                // decides the final placement over the spawn point.
                go.transform.parent = parent;
                go.transform.localPosition = localPosition;
                // Identity local rotation makes the creature follow the car's orientation rather
                // than the prefab's rotation.
                go.transform.localRotation = Quaternion.identity;
            }
            else if (_goatCount == 1)
            {
                Vector3 actualPosition = new Vector3(position.x, position.y * 2, position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y * 2, localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            else if(_goatCount > 1)
            {
                Vector3 actualPosition = new Vector3(position.x, position.y * (_goatCount + 1), position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y * (_goatCount + 1), localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            _goatCount++;
        }

        /// <summary>
        /// Uses the same multiple scheme as goats, so a base of 0.45 gives heights 0.45, 0.9, 1.35.
        /// </summary>
        public void IncreaseHorseCount(Transform creature, Vector3 position, Transform parent, Vector3 localPosition)
        {
            if (_horseCount == 0)
            {
                Transform go = Instantiate(creature, position, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = localPosition;
                go.transform.localRotation = Quaternion.identity;
            }
            else if (_horseCount == 1)
            {
                Vector3 actualPosition = new Vector3(position.x, position.y * 2, position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y * 2, localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            else if (_horseCount > 1)
            {
                Vector3 actualPosition = new Vector3(position.x, position.y * (_horseCount + 1), position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y * (_horseCount + 1), localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            _horseCount++;
        }

        /// <summary>
        /// Pigs stack by a fixed 0.3 step rather than a multiple: with a base y of 0.525, the local
        /// heights go 0.525, 0.825, 1.125, each 0.3 above the last.
        /// </summary>
        public void IncreasePigCount(Transform creature, Vector3 position, Transform parent, Vector3 localPosition)
        {
            if (_pigCount == 0)
            {
                Transform go = Instantiate(creature, position, creature.rotation);
                go.transform.parent = parent;
                go.transform.localPosition = localPosition;
                go.transform.localRotation = Quaternion.identity;
            }
            else if (_pigCount == 1)
            {
                Vector3 actualPosition = new Vector3(position.x, position.y + 0.3f, position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                _previousPigY = actualPosition.y;
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y + 0.3f, localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            else if (_pigCount > 1)
            {
                // The world spawn height chains from the previous pig, but the local position set
                // below overrides it once the pig is parented.
                Vector3 actualPosition = new Vector3(position.x, _previousPigY + 0.3f, position.z);
                Transform go = Instantiate(creature, actualPosition, creature.rotation);
                _previousPigY = actualPosition.y;
                go.transform.parent = parent;
                go.transform.localPosition = new Vector3(localPosition.x, localPosition.y + 0.3f * _pigCount, localPosition.z);
                go.transform.localRotation = Quaternion.identity;
            }
            _pigCount++;
        }

        /// <summary>
        /// Zeroes only the counters and leaves placed creatures attached. The stale _previousPigY
        /// is overwritten by the second pig before any later pig reads it.
        /// </summary>
        public void ResetCount()
        {
            _goatCount = 0;
            _horseCount = 0;
            _pigCount = 0;
        }
    }
}
