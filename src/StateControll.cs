using UnityEngine;

/// <summary>
/// A control that steps between minState and maxState, moved by touches on its collider.
/// </summary>
public class StateControll : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y,
        Z
    }

    public int minState;
    public int maxState;
    /// <summary>
    /// The state the control starts in and goes back to on ResetState, within minState..maxState.
    /// </summary>
    public int startState;
    public Axis axis;

    /// <summary>
    /// Setting State raises nothing.
    /// </summary>
    public int State { get; set; }
    public int LastState { get; set; }

    protected virtual void Start()
    {
        SetStateWithoutEvent(startState);
    }

    public void ResetState()
    {
        SetStateWithoutEvent(startState);
    }

    public void IncreaseState()
    {
        if (State < maxState)
        {
            LastState = State;
            State++;
            OnStateChange();
        }
    }

    public void DecreaseState()
    {
        if (State > minState)
        {
            LastState = State;
            State--;
            OnStateChange();
        }
    }

    public virtual void SetStateWithoutEvent(int state)
    {
        State = state;
    }

    protected virtual void OnStateChange()
    {
    }

    public virtual void HandleColliderTouchUp(ObserverTouch touch)
    {
    }

    public virtual void HandleColliderEndMove(ObserverTouch touch)
    {
    }

    public virtual void HandleColliderMoving(ObserverTouch touch)
    {
    }
}
