using ParkingGame.Gameplay;
using UnityEngine;
using WorldCup;
using Xunit;

public class GoalTests : SceneTest
{
    private readonly WorldCupLevel level;

    public GoalTests()
    {
        level = new WorldCupLevel(true);
        // Every test here ends the game the goal-based way unless it builds another level.
        level.scoring.EndGameMode = ScoringMode.GoalBased;
    }

    [Fact]
    public void GoalThroughThePillarTriggerCountsOnceAndIsReleasedOnReset()
    {
        level.Start();
        // After one frame the score is shown and starts at 0.
        level.Play(0.25f);
        Assert.True(level.scoreText.gameObject.activeSelf);
        Assert.Equal("0", level.scoreText.text);

        level.Play(2);
        level.BallEnters(level.ring.gameObject);
        Assert.True(level.ball.GetComponent<Rigidbody>().isKinematic);
        Assert.True(level.ball.GetComponent<Collider>().isTrigger);
        Assert.Equal("1", level.scoreText.text);
        // The goal time is game time: 0.25 + 2 = 2.25 s, the frame in Start not counted.
        Assert.Equal(2.25f, level.ball.GoalTime);

        level.Play(0.25f);
        // Entering the goal again before a reset adds nothing and keeps the first goal time.
        level.BallEnters(level.goal.gameObject);
        Assert.Equal("1", level.scoreText.text);
        Assert.Equal(2.25f, level.ball.GoalTime);

        level.ball.OnResetBall();
        Assert.False(level.ball.GetComponent<Collider>().isTrigger);
        level.Play(0.25f);
        level.BallEnters(level.ring.gameObject);
        Assert.Equal("2", level.scoreText.text);
        // With the goal-based end, goals alone do not end the game.
        Assert.Null(level.gameManager.Result);
    }

    [Fact]
    public void GameEndsByTheCountdownOrOnAGoal()
    {
        level.gameManager.BestTime = 60;
        level.Start();
        level.gameManager.AddPenaltyTime(5);
        level.Play(45);
        // 60 - 45 - 5 = 10 s left on the countdown.
        Assert.Equal("00:10", level.readout.text);
        level.Play(10);
        Assert.Equal(GameResult.Lose, level.gameManager.Result);

        Engine.Clear();
        WorldCupLevel won = new WorldCupLevel(true);
        won.scoring.EndGameMode = ScoringMode.GoalBased;
        won.Start();
        won.BallEnters(won.ring.gameObject);
        Assert.Null(won.gameManager.Result);
        // 30 s, the default best time, is when the countdown ends, and a scored goal makes it a
        // win.
        won.Play(30);
        Assert.Equal(GameResult.Win, won.gameManager.Result);

        Engine.Clear();
        WorldCupLevel standard = new WorldCupLevel(true);
        standard.Start();
        // With the standard end, the first goal wins at once, without any frame played.
        standard.BallEnters(standard.ring.gameObject);
        Assert.Equal(GameResult.Win, standard.gameManager.Result);
    }

    [Fact]
    public void GoalBasedStarsFollowTheGoals()
    {
        level.scoring.ScoringMode = ScoringMode.GoalBased;
        level.Start();
        level.Play(1);
        Assert.Equal("---", level.Stars());

        level.BallEnters(level.ring.gameObject);
        level.Play(0.5f);
        Assert.Equal("*--", level.Stars());

        level.ball.OnResetBall();
        // No frame is needed between the reset and the next entry for it to count.
        level.BallEnters(level.ring.gameObject);
        level.Play(0.5f);
        // The second goal moves the lit star to the second place rather than adding one.
        Assert.Equal("-*-", level.Stars());
    }
}
