using System;
using UnityEngine;

namespace Garage
{
    public enum VehicleType
    {
        Car0,
        Car1,
        Car2,
        Car3,
        Car4,
        Car5,
        Car6,
        Car7,
        Car8,
        Car9
    }

    /// <summary>
    /// A text shown in the garage.
    /// </summary>
    public class Label : MonoBehaviour
    {
        public string Text { get; set; }
    }

    public class GarageConfig
    {
        private VehicleType currentVehicleType;

        public event Action<VehicleType> CurrentGarageVehicleTypeChanged;

        /// <summary>
        /// The vehicle the garage has selected. A change is raised to the listeners.
        /// </summary>
        public VehicleType CurrentVehicleType
        {
            get { return currentVehicleType; }
            set
            {
                if (currentVehicleType != value)
                {
                    currentVehicleType = value;
                    if (CurrentGarageVehicleTypeChanged != null)
                    {
                        CurrentGarageVehicleTypeChanged(value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The garage's settings: its vehicle choice, or its saved selection, sets them.
    /// </summary>
    public class GarageConfigDataManager
    {
        public static readonly GarageConfigDataManager Instance = new GarageConfigDataManager();

        public readonly GarageConfig Config = new GarageConfig();
    }
}
