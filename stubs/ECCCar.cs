// Small working replacement for the ECCCar script of the car-chase kit that the game builds on:
// only the members that the creature scripts use.
using UnityEngine;

namespace EndlessCarChase
{
    public class ECCCar : MonoBehaviour
    {
        public enum CarType { Coupe, Monster, Pickup, Sedan, Van }

        public CarType Type;
        public float health;
        public Transform hitEffect;

        /// <summary>
        /// Adds changeValue to the health; a hit passes it negative.
        /// </summary>
        public void ChangeHealth(float changeValue)
        {
            health += changeValue;
        }
    }
}
