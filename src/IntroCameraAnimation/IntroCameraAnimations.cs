using UnityEngine;

namespace ParkingGame.IntroCameraAnimation
{
    /// <summary>
    /// The level intro's camera animations. Instance is null when the level has no intro.
    /// </summary>
    public class IntroCameraAnimations : MonoBehaviour
    {
        public static IntroCameraAnimations Instance { get; private set; }

        public GameObjectAnimation[] animations;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void StopAllAnimations()
        {
            foreach (GameObjectAnimation animation in animations)
            {
                animation.Stop();
            }
        }
    }
}
