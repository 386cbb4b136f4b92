using System;
using UnityEngine;

/// <summary>
/// Loops a scale pulse of its GameObject over animationTime seconds, around the placed scale. The
/// pose is at rest at the start, at half the animationTime and at the end of a cycle.
/// </summary>
public class GameObjectAnimation : MonoBehaviour
{
    public float animationTime = 1.0f;

    private const float Pulse = 0.2f;
    private Vector3 placedScale;

    public event Action<GameObjectAnimation> AnimationCycleFinished;

    public float CurrentTime { get; private set; }
    public bool IsPlaying { get; private set; }

    void Awake()
    {
        placedScale = transform.localScale;
    }

    public void Play(float from)
    {
        IsPlaying = true;
        SetAnimationTime(from);
    }

    public void Stop()
    {
        IsPlaying = false;
    }

    public void SetAnimationTime(float time)
    {
        CurrentTime = time;
        transform.localScale = placedScale * (1f + Pulse * (float)Math.Sin(2.0 * Math.PI * time / animationTime));
    }

    void Update()
    {
        if (!IsPlaying)
        {
            return;
        }

        float time = CurrentTime + Time.deltaTime;
        if (time < animationTime)
        {
            SetAnimationTime(time);
            return;
        }

        SetAnimationTime(time - animationTime);
        if (AnimationCycleFinished != null)
        {
            AnimationCycleFinished(this);
        }
    }
}
