using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelElementTests : SceneTest
{
    private readonly WorldCupLevel level;

    public LevelElementTests()
    {
        level = new WorldCupLevel(false);
    }

    private Rigidbody Ball
    {
        get { return level.ball.GetComponent<Rigidbody>(); }
    }

    [Fact]
    public void CannonShootsAtItsTimeAlongItsRotation()
    {
        // The cannon fires at its time of 2 s, so at 1.75 s the ball must still be kinematic.
        level.Start();
        level.Play(1.75f);
        Assert.True(Ball.isKinematic);

        level.Play(0.25f);
        Assert.False(Ball.isKinematic);
        Assert.Equal(2, level.ball.SpawnTime);
        // The velocity is taken from the cannon's rotation, not from the ball.
        Assert.Equal(new Vector3(10, 5, 0), Ball.velocity);
    }

    [Fact]
    public void CannonFiredByTriggerWaitsForThePlayer()
    {
        level.cannon._shotByTrigger = true;
        level.Start();
        // A triggered cannon ignores its time: 5 s pass with the ball still held.
        level.Play(5);
        Assert.True(Ball.isKinematic);

        level.cannon.OnPlayerEnteredTrigger(4);
        // Still held 0.75 s after the trigger; it fires after one full second, so the spawn time
        // is 5 + 1 = 6.
        level.Play(0.75f);
        Assert.True(Ball.isKinematic);
        level.Play(0.25f);
        Assert.False(Ball.isKinematic);
        Assert.Equal(6, level.ball.SpawnTime);
    }

    [Fact]
    public void ResetPutsTheBallBackAndTheCannonFiresAgain()
    {
        level.Start();
        level.Play(2);
        level.ball.transform.position = new Vector3(10, 5, 0);
        level.ball.transform.rotation = new Quaternion(0, 1, 0, 0);

        // The reset restores the ball's placed pose, holds it again and clears its spawn time.
        level.ball.OnResetBall();
        Assert.Equal(Vector3.zero, level.ball.transform.position);
        Assert.Equal(Quaternion.identity, level.ball.transform.rotation);
        Assert.True(Ball.isKinematic);
        Assert.Equal(0, level.ball.SpawnTime);

        level.Play(0.25f);
        Assert.False(Ball.isKinematic);
        // The cannon fires again on the next step, so the spawn time is the clock at that step: 2
        // + 0.25.
        Assert.Equal(2.25f, level.ball.SpawnTime);
    }

    [Fact]
    public void OnlyAHitByTheVehicleSpinsTheBall()
    {
        level.Start();
        Collider wall = new GameObject("Wall").AddComponent<Collider>();
        // Any hit plays the sound, but a wall must leave the spin at zero.
        level.ball.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = wall });
        Assert.True(level.ball.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Vector3.zero, Ball.angularVelocity);

        level.ball.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = level.vehicle.GetComponent<Collider>() });
        Assert.NotEqual(Vector3.zero, Ball.angularVelocity);
    }

    [Fact]
    public void SavedParametersLoadIntoAFreshSceneAndMissingKeysKeepPlacedValues()
    {
        level.EditElements();
        Dictionary<string, object>[] saved = level.Elements.Select(element => element.SaveParameters()).ToArray();
        Assert.Equal("SHOOT_FORCE=[1 2 3], SHOOT_TIME=3, TRIGGERED=True", Program.Describe(saved[0]));

        // The engine is cleared so the copy is built in an empty scene.
        Engine.Clear();
        WorldCupLevel copy = new WorldCupLevel(false);
        for (int i = 0; i < saved.Length; i++)
        {
            copy.Elements[i].LoadParameters(saved[i]);
            Assert.Equal(Program.Describe(saved[i]), Program.Describe(copy.Elements[i].SaveParameters()));
        }

        // An empty dictionary must keep the placed scale of (2, 3, 4).
        copy.obstacle.LoadParameters(new Dictionary<string, object>());
        Assert.Equal(new Vector3(2, 3, 4), copy.obstacle.transform.localScale);
    }
}
