using UnityEngine;

namespace ParkingGame.Gameplay
{
    /// <summary>
    /// The level's vehicle. Velocity is its speed, from its Rigidbody.
    /// </summary>
    public class Vehicle : MonoBehaviour
    {
        public float Velocity
        {
            get { return GetComponent<Rigidbody>().velocity.magnitude; }
        }
    }
}
