using ParkingGame.Cameras;
using ParkingGame.IntroCameraAnimation;
using UnityEngine;
using Xunit;

public class GearStickTests : SceneTest
{
    private readonly WorldCupLevel level;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from a freshly loaded level
    /// in drive.
    /// </summary>
    public GearStickTests()
    {
        level = new WorldCupLevel(false);
        level.Start();
    }

    private void Tap()
    {
        level.gearStick.HandleColliderTouchUp(new ObserverTouch());
    }

    private void Expect(int state, bool reverse, float stickPosition)
    {
        Assert.Equal(state, level.gearStick.State);
        Assert.Equal(reverse, PlayerInput.Instance.IsReverse);
        // Compared to 3 decimal places, as the stick position is a float.
        Assert.Equal(stickPosition, level.stick.transform.position.x, 3);
    }

    [Fact]
    public void TapShiftsTheGearAndMovesTheOutsideCamera()
    {
        Tap();
        Expect(0, true, -0.675f);
        // Front in reverse and Back in drive, and only with the outside camera: the cabin tap
        // below leaves it at Back.
        Assert.Equal(RelativeCameraPosition.Front, level.cameras.CameraPosition);

        Tap();
        Expect(1, false, 0.675f);
        Assert.Equal(RelativeCameraPosition.Back, level.cameras.CameraPosition);

        level.cameras.CurrentCamType = ParkingGame.Cameras.CameraType.Cabin;
        Tap();
        Expect(0, true, -0.675f);
        Assert.Equal(RelativeCameraPosition.Back, level.cameras.CameraPosition);
    }

    [Fact]
    public void TapsAreIgnoredWhileTheCarMovesOrARecorderReplays()
    {
        level.gearStick.lockWhileCarMoving = true;
        // At 7 the tap is blocked; at 6 the gear still holds below because the recorder replays.
        level.vehicle.velocity = new Vector3(0, 0, 7);
        Tap();
        Expect(1, false, 0.675f);

        level.vehicle.velocity = new Vector3(0, 0, 6);
        GameStateRecorder recorder = new GameObject("Recorder").AddComponent<GameStateRecorder>();
        recorder.State = GameStateRecorder.RecorderState.Replaying;
        Tap();
        Expect(1, false, 0.675f);

        recorder.State = GameStateRecorder.RecorderState.Recording;
        GameObjectAnimation intro = new GameObject("IntroCamera").AddComponent<GameObjectAnimation>();
        new GameObject("Intro").AddComponent<IntroCameraAnimations>().animations = new[] { intro };
        intro.Play(0);
        // A playing intro does not block the tap; the tap shifts the gear and stops the intro.
        Tap();
        Expect(0, true, -0.675f);
        Assert.False(intro.IsPlaying);
    }

    [Fact]
    public void GearIsKeptAcrossDisableAndEnableAndResetOnLevelLoad()
    {
        Tap();
        level.gearStick.gameObject.SetActive(false);
        level.gearStick.gameObject.SetActive(true);
        Expect(0, true, -0.675f);

        level.gameManager.LoadLevel();
        Expect(1, false, 0.675f);

        Tap();
        // With the stick destroyed, loading the level no longer sets drive back, so reverse stays.
        Object.Destroy(level.gearStick.gameObject);
        level.gameManager.LoadLevel();
        Assert.True(PlayerInput.Instance.IsReverse);
    }
}
