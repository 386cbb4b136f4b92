using UnityEngine;

namespace ParkingGame.Cameras
{
    public enum CameraType
    {
        Outside,
        Cabin
    }

    public enum RelativeCameraPosition
    {
        Back,
        Front
    }

    /// <summary>
    /// The camera the player chose, and where the outside camera sits relative to the car.
    /// </summary>
    public class CameraSettingsManager : MonoBehaviour
    {
        public static CameraSettingsManager Instance { get; private set; }

        public CameraType CurrentCamType { get; set; }
        public RelativeCameraPosition CameraPosition { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void SetCameraPosition(RelativeCameraPosition position)
        {
            CameraPosition = position;
        }
    }
}
