// Stand-in for the ZenFulcrum track-and-cart asset: a track whose acceleration and brakes drive the
// cart along +z. Only what TrackCarController calls, plus the track the host lays under the cart.
namespace ZenFulcrum.Track
{
    using System;
    using UnityEngine;

    public class SpeedAndForce
    {
        public float targetSpeed;
        public float maxForce;
    }

    public class Track : MonoBehaviour
    {
        public SpeedAndForce acceleration = new SpeedAndForce();
        public SpeedAndForce brakes = new SpeedAndForce();
    }

    public class TrackCart : MonoBehaviour
    {
        public Track CurrentTrack;
        float speed;

        /// <summary>
        /// The speed rises toward acceleration.targetSpeed by at most acceleration.maxForce per second
        /// and falls toward brakes.targetSpeed by at most brakes.maxForce per second.
        /// </summary>
        void Update()
        {
            if (!CurrentTrack) return;
            if (speed < CurrentTrack.acceleration.targetSpeed)
            {
                speed = Math.Min(CurrentTrack.acceleration.targetSpeed, speed + CurrentTrack.acceleration.maxForce * Time.deltaTime);
            }
            if (speed > CurrentTrack.brakes.targetSpeed)
            {
                speed = Math.Max(CurrentTrack.brakes.targetSpeed, speed - CurrentTrack.brakes.maxForce * Time.deltaTime);
            }
            transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
        }
    }
}
