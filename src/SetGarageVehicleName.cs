/*
 * Keeps a Label showing the garage's current vehicle type: Start subscribes to the config's change
 * event and applies the current value once, the handler writes an alias or the enum name, and
 * OnDestroy unsubscribes.
 */
using Garage;
using System.Collections.Generic;
using UnityEngine;

public class SetGarageVehicleName : MonoBehaviour {

    public Label label;

    /// <summary>
    /// Shared by all instances; a type missing here shows its enum name instead.
    /// </summary>
    private static Dictionary<VehicleType, string> aliases = new Dictionary<VehicleType, string>() {
            { VehicleType.Car0, "TOREADOR" },
            { VehicleType.Car1, "DIESEL" },
            { VehicleType.Car2, "SAMBA" },
            { VehicleType.Car3, "TANGO" },
            { VehicleType.Car4, "MAKSIM" },
            { VehicleType.Car5, "BEAN" },
            { VehicleType.Car6, "LIBERTY" },
            { VehicleType.Car7, "HERB" },
            { VehicleType.Car8, "DRAGON" },
            { VehicleType.Car9, "BORDEAUX" },
        };

    void Awake() {
        if (label == null) {
            // Uses a Label on the same GameObject when none was assigned in the inspector.
            label = GetComponent<Label>();
        }
    }

    // Use this for initialization
    void Start () {

        GarageConfigDataManager.Instance.Config.CurrentGarageVehicleTypeChanged += HandleCurrentGarageVehicleTypeChanged;

        // A value outside the enum, such as a cast integer, fails this check, so Car0's alias,
        // TOREADOR, is shown instead.
        if (System.Enum.IsDefined(
                typeof(VehicleType), 
                GarageConfigDataManager.Instance.Config.CurrentVehicleType.ToString())) {
            HandleCurrentGarageVehicleTypeChanged(
                GarageConfigDataManager.Instance.Config.CurrentVehicleType
            );
        }
        else {
            HandleCurrentGarageVehicleTypeChanged(VehicleType.Car0);
        }
    }
   
    void HandleCurrentGarageVehicleTypeChanged(VehicleType vehicleType) {
        string alias;
        if (aliases.TryGetValue(vehicleType, out alias)) {
            label.Text = alias;
        }
        else {
            label.Text = vehicleType.ToString();
        }
    }
    
    void OnDestroy() {
        // Without this, the config would keep calling into the destroyed component.
        GarageConfigDataManager.Instance.Config.CurrentGarageVehicleTypeChanged -= HandleCurrentGarageVehicleTypeChanged;
    }
}
