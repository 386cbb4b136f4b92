/*
 * A two-position gear lever driven by touch. Dragging slides the stick sprite along one axis
 * inside a clamped track. Releasing the touch flips the state between its minimum and maximum,
 * turns the camera to match, and reports the shift to player input. The track's ends are measured
 * once in Start from the renderer bounds. The static gearState carries the last gear across enable
 * cycles, so OnEnable can restore it, and each level load resets the state and sends a GearUp.
 */
using UnityEngine;
using System.Collections;
using WorldCup;

public class GearStick : StateControll
{
    public exSprite stickModel;
    public exSprite backgroundModel;

    public float maximumVelocityForShift = 7.0f;

    public bool lockWhileCarMoving;

    /// <summary>
    /// Only this share of the background's length is usable travel, which leaves a margin at both
    /// ends.
    /// </summary>
    private float rendererSizeMultiplier = 0.925f;

    /// <summary>
    /// Travel length along the axis. For example, a background 2.0 long and a stick 0.4 long give
    /// 2.0 * 0.925 - 0.4 = 1.45.
    /// </summary>
    private float inclination;
    /// <summary>
    /// Stick centre at the minimum state. With a centre of 0, extents of 1.0 and stick extents of
    /// 0.2, this is 0 - (0.925 - 0.2) = -0.725, so the maximum sits at -0.725 + 1.45 = 0.725,
    /// symmetric about the background centre.
    /// </summary>
    private float basePosition;

    /// <summary>
    /// Static, so one value is shared by every GearStick and outlives a disabled or recreated
    /// instance.
    /// </summary>
    private static int gearState;

    /// <summary>
    /// Unity calls OnEnable before Start, so this flag makes the first OnEnable a no-op; Start then
    /// calls OnEnable itself once the geometry exists.
    /// </summary>
    private bool isStarted = false;
    
    protected override void Start()
    {
        base.Start();
        ParkingGame.Gameplay.GameManager.Instance.LevelLoaded += HandleLevelLoaded;

        if (stickModel != null)
        {
            inclination = (backgroundModel.GetComponent<Renderer>().bounds.size[(int)axis] * rendererSizeMultiplier) - stickModel.GetComponent<Renderer>().bounds.size[(int)axis];

            basePosition = backgroundModel.GetComponent<Renderer>().bounds.center[(int)axis]
                         - ((backgroundModel.GetComponent<Renderer>().bounds.extents[(int)axis]* rendererSizeMultiplier) - stickModel.GetComponent<Renderer>().bounds.extents[(int)axis]);
        }

        PutStickInPosition();

        isStarted = true;
        OnEnable();
    }

    private void OnDestroy()
    {
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }

    protected void OnEnable()
    {
        if(isStarted)
        {
            // Setting LastState equal to State means OnStateChange sends neither GearUp nor
            // GearDown; it only repositions the stick and forwards to the base class.
            State = gearState;
            LastState = State;
            OnStateChange();
        }
    }

    private void HandleLevelLoaded()
    {
        // Inactive levers ignore level loads, so they neither overwrite gearState nor send an
        // input.
        if(gameObject.activeInHierarchy)
        {
            ResetState();
            gearState = State;
            PlayerInput.Instance.GearUp();
        }
    }

    public override void HandleColliderTouchUp(ObserverTouch touch)
    {
        // Touches count only when no recorder exists or it is recording, so playback cannot be
        // changed by touch.
        bool isReplaying = GameStateRecorder.Instance == null ? false : GameStateRecorder.Instance.State != GameStateRecorder.RecorderState.Recording;
        
        if(!isReplaying)
        {
            // At the default threshold, a velocity of 7 or more blocks the shift when locking is
            // on.
            if (lockWhileCarMoving && ParkingGame.Gameplay.GameManager.Instance.Vehicle.Velocity >= maximumVelocityForShift)
            {
                return;
            }

            if (ParkingGame.IntroCameraAnimation.IntroCameraAnimations.Instance != null)
            {
                ParkingGame.IntroCameraAnimation.IntroCameraAnimations.Instance.StopAllAnimations();
            }

            // Only the two end states toggle; any state between them makes a release do nothing.
            // Leaving maximum points the camera to the front, leaving minimum points it to the
            // back, and the cabin camera is left alone.
            if (State == maxState)
            {
                if (ParkingGame.Cameras.CameraSettingsManager.Instance.CurrentCamType != ParkingGame.Cameras.CameraType.Cabin)
                {
                    ParkingGame.Cameras.CameraSettingsManager.Instance.SetCameraPosition(ParkingGame.Cameras.RelativeCameraPosition.Front);
                }

                DecreaseState();
            }
            else if (State == minState)
            {
                if (ParkingGame.Cameras.CameraSettingsManager.Instance.CurrentCamType != ParkingGame.Cameras.CameraType.Cabin)
                {
                    ParkingGame.Cameras.CameraSettingsManager.Instance.SetCameraPosition(ParkingGame.Cameras.RelativeCameraPosition.Back);
                }

                IncreaseState();
            }
        }
    }

    public override void HandleColliderEndMove(ObserverTouch touch)
    {}

    public override void HandleColliderMoving(ObserverTouch touch)
    {
        if (stickModel != null)
        {
            Vector3 elementPosition = stickModel.transform.position;
            elementPosition[(int)axis] += touch.deltaWorldPosition[(int)axis];
            // Clamping keeps a dragged stick on its track; the snap to the state's position
            // happens later in PutStickInPosition.
            elementPosition[(int)axis] = Mathf.Clamp(elementPosition[(int)axis], basePosition, basePosition + inclination);
            stickModel.transform.position = elementPosition;
        }
    }

    public override void SetStateWithoutEvent(int state)
    {
        base.SetStateWithoutEvent(state);

        if(isStarted)
        {
            // Keeps the shared gear in step with state set without events, once Start has run.
            gearState = State;
        }

        Debug.Log(name + ":" + isStarted);
        PutStickInPosition();
    }

    protected override void OnStateChange()
    {
        // The direction is judged against LastState, so equal states send nothing.
        if (State > LastState)
        {
            PlayerInput.Instance.GearUp();
        }
        else if (State < LastState)
        {
            PlayerInput.Instance.GearDown();
        }

        if(isStarted)
        {
            gearState = State;
        }

        PutStickInPosition();
        base.OnStateChange();
    }

    private IEnumerator WaitAndShift()
    {
        yield return new WaitForSeconds(1.0f);
    }

    private void PutStickInPosition()
    {
        if (stickModel != null)
        {
            // Maps the state onto 0..1 along the track. With minState 0 and maxState 1, state 1
            // gives 1.0 and places the stick at basePosition + inclination.
            float normalizedLever = (float)(State - minState) / (maxState - minState);

            Vector3 elementPosition = stickModel.transform.position;
            elementPosition[(int)axis] = basePosition + inclination * normalizedLever;
            stickModel.transform.position = elementPosition;

            Debug.Log(">>>>>>>>>" + stickModel.transform.position);
        }
    }
}
