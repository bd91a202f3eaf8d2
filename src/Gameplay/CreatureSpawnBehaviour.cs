/*
 * Flies an object up from its spawn spot while spinning, then drops it to the ground and removes
 * it. Start picks a random point within 5 units on x and z of the spawn position and keeps that
 * x/z for both targets. Update calls RiseUp until within 5 units of the high target, then calls
 * FallDown every frame until it reaches y = 0, where it spawns the optional effect and destroys
 * itself.
 */
using UnityEngine;

namespace Assets.CarChase.Core.Gameplay
{
    public class CreatureSpawnBehaviour : MonoBehaviour
    {
        public Transform VanishEffect;

        private float _randomX;
        private float _randomZ;
        private Vector3 _groundPoint;
        private Vector3 _destination;
        private float _distance;
        /// <summary>
        /// Flipped once by RiseUp and never set back, so each object rises exactly once.
        /// </summary>
        private bool _rising = true;

        void Start()
        {
            _randomX = Random.Range(transform.position.x - 5, transform.position.x + 5);
            _randomZ = Random.Range(transform.position.z - 5, transform.position.z + 5);
            _groundPoint = new Vector3(_randomX, 0, _randomZ);
            // The int overload of Random.Range excludes its maximum, so the peak height is a whole
            // number from 30 to 49.
            _destination = new Vector3(_randomX, Random.Range(30, 50), _randomZ);
        }

        void Update()
        {
            if(_rising)
            {
                RiseUp();
            }
            else
            {
                FallDown();
            }
        }

        private void RiseUp()
        {
            _distance = Vector3.Distance(transform.position, _destination);

            // Rising stops 5 units short of the peak rather than reaching it exactly, and the fall
            // begins from there.
            if (_distance > 5)
            {
                // Moves 30 units and turns 600 degrees a second, whatever the frame rate.
                transform.position = Vector3.MoveTowards(transform.position, _destination, 30 * Time.deltaTime);
                transform.Rotate(Vector3.right * 600 * Time.deltaTime);
                transform.Rotate(Vector3.up * 600 * Time.deltaTime);
            }
            else
            {
                _rising = false;
            }
        }

        private void FallDown()
        {
            _distance = Vector3.Distance(transform.position, _groundPoint);

            // MoveTowards lands exactly on the target without overshooting, so the distance does
            // reach 0 and the fall ends.
            if (_distance > 0)
            {
                transform.position = Vector3.MoveTowards(transform.position, _groundPoint, 30 * Time.deltaTime);
                transform.Rotate(Vector3.right * 600 * Time.deltaTime);
                transform.Rotate(Vector3.up * 600 * Time.deltaTime);
            }
            else
            {
                if (VanishEffect)
                    Instantiate(VanishEffect, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
