/*
 * Drives a track cart's speed from a UI slider: every frame the slider value goes to
 * GamePlayManager.SpeedValue and becomes both target speeds of the cart's current track. While
 * GamePlayManager.brake is set, Update first lowers the slider toward zero. Start needs a
 * TrackCart on the same object that already has a current track.
 */
namespace ZenFulcrum.Track {
    using UnityEngine;
    using UnityEngine.UI;

    public class TrackCarController : MonoBehaviour {
        public Slider speedSlider;

        float velocity;
        TrackCart cart;
        float brake;
        float acc;


        void Start() {
            GamePlayManager.SpeedValue = speedSlider.value;

            cart = GetComponent<TrackCart>();
            brake = cart.CurrentTrack.brakes.maxForce;
            acc = cart.CurrentTrack.brakes.targetSpeed;
        }

        void Update() {

            GamePlayManager.SpeedValue = speedSlider.value;

            if (GamePlayManager.brake) {

                if (speedSlider.value > 1f) {
                    // Drops 5 units per second, and once the slider is at or below 1 it snaps to
                    // 0. For example, 1.04 with a 0.02 s frame becomes 0.94, then 0 on the next
                    // frame.
                    speedSlider.value -= Time.deltaTime * 5f;
                }
                else {
                    speedSlider.value = 0f;
                }
            }

            SpeedUpDownSlider();


        }

        public void Brake() {

            cart.CurrentTrack.brakes.maxForce = 5f;
        }

        public void SpeedUpDownSlider() {
            if (cart.CurrentTrack) {
                // A zero slider uses brake force 5 to hold the cart, and any other value uses the
                // lighter force 2.
                if (speedSlider.value == 0f) {
                    cart.CurrentTrack.brakes.maxForce = 5f;
                }
                else {
                    cart.CurrentTrack.brakes.maxForce = 2f;
                }
                cart.CurrentTrack.acceleration.targetSpeed = speedSlider.value;
                cart.CurrentTrack.brakes.targetSpeed = speedSlider.value;
                cart.CurrentTrack.acceleration.maxForce = 5f;
            }
        }
    }
}
