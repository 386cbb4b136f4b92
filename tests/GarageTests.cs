using Garage;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    [Fact]
    public void LabelShowsTheSelectedVehicleAtStartAndOnAChange()
    {
        GarageConfig config = GarageConfigDataManager.Instance.Config;
        config.CurrentVehicleType = VehicleType.Car2;
        Label label = GarageScene.Build();
        // One frame is played before the first check, as the label is expected to show the name
        // only after the scene's first frame.
        Engine.Frame(0.25f);
        Assert.Equal("SAMBA", label.Text);

        config.CurrentVehicleType = VehicleType.Car9;
        Assert.Equal("BORDEAUX", label.Text);

        Object.Destroy(label.gameObject);
        config.CurrentVehicleType = VehicleType.Car3;
        // The destroyed label keeps its last text.
        Assert.Equal("BORDEAUX", label.Text);

        config.CurrentVehicleType = (VehicleType)42;
        label = GarageScene.Build();
        Engine.Frame(0.25f);
        Assert.Equal("TOREADOR", label.Text);
        // Car1 comes between so that 42 is set as a change; the label then shows the bare number.
        config.CurrentVehicleType = VehicleType.Car1;
        config.CurrentVehicleType = (VehicleType)42;
        Assert.Equal("42", label.Text);
    }
}
