using ParkingGame.GameConfiguration;
using UnityEngine;
using Xunit;

public class StarsBarTests : SceneTest
{
    [Fact]
    public void ReadoutShowsElapsedPlusPenaltyTime()
    {
        WorldCupLevel level = new WorldCupLevel(false);
        level.Start();
        level.Play(10);
        Assert.Equal("00:10", level.readout.text);

        level.gameManager.AddPenaltyTime(5);
        // The penalty shows only after the next step: 10 s elapsed plus 5 s penalty gives 00:15.
        level.Play(0.25f);
        Assert.Equal("00:15", level.readout.text);
    }

    [Fact]
    public void CountdownShowsTimeLeftOrNoLimitAndComfortHidesTheBar()
    {
        GameConfig config = GameConfigDataManager.Instance.Config;
        config.TimeSettings.TimeFlow = TimeFlow.Decrease;
        WorldCupLevel level = new WorldCupLevel(false);
        level.gameManager.TimeLimit = 90;
        level.Start();
        level.Play(15);
        // The countdown shows the time left: 90 − 15 = 75 s.
        Assert.Equal("01:15", level.readout.text);

        Engine.Clear();
        level = new WorldCupLevel(false);
        level.Start();
        level.Play(1);
        // With no limit set, the readout says so and the stars bar is disabled.
        Assert.Equal("NO LIMIT", level.readout.text);
        Assert.False(level.starsBar.enabled);

        Engine.Clear();
        config.ScoringMode = ScoringMode.Comfort;
        level = new WorldCupLevel(false);
        level.Start();
        Assert.False(level.starsBar.gameObject.activeSelf);
    }

    [Fact]
    public void StarsAndMedalTimeFollowTheTimeAndTheCurrentStarBlinksNearItsLimit()
    {
        WorldCupLevel level = new WorldCupLevel(false);
        level.Start();
        level.Play(10);
        // "*" marks the current star; at 10 s it is the last one, with its medal time at 30 s.
        Assert.Equal("--*", level.Stars());
        Assert.Equal("00:30", level.medalTime.text);
        Assert.False(level.scoreText.gameObject.activeSelf);

        level.Play(16.5f);
        // At 26.5 s, near the 30 s limit, the current star blinks ("~").
        Assert.Equal("--~", level.Stars());

        level.Play(5);
        // Past 30 s one star is lost and the next medal time is 60 s.
        Assert.Equal("-*-", level.Stars());
        Assert.Equal("01:00", level.medalTime.text);

        level.Play(30);
        Assert.Equal("*--", level.Stars());
        // Past 60 s only one star is left and no medal time remains.
        Assert.Equal("-", level.medalTime.text);
    }
}
