using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;

namespace WorldCup
{
	/// <summary>
	/// A goal: the level's ball entering it is frozen there and counted, and unless goals decide
	/// the end of the game, it wins the game. A reset of the ball lets it go.
	/// </summary>
	public class PlayBallEndGameTrigger : LevelElement
	{
		[SerializeField]
		private PlayBall _ball;

		protected void Start()
		{
			_ball.ResetBall += OnBallReset;
		}

		protected void OnDestroy()
		{
			_ball.ResetBall -= OnBallReset;
		}

		protected void OnTriggerEnter(Collider collider)
		{
			PlayBall ball = collider.GetComponent<PlayBall>();
			// A frozen ball's collider is a trigger, so a ball already in the goal counts once.
			if (ball == null || collider.isTrigger)
			{
				return;
			}

			ball.SetGoalShot(true);
			CustomScoringManager scoring = CustomScoringManager.Instance;
			if (scoring != null)
			{
				scoring.CountGoal();
			}
			if (scoring == null || scoring.EndGameMode != ScoringMode.GoalBased)
			{
				GameManager.Instance.PlayEndGameAnimation(GameResult.Win);
			}
		}

		private void OnBallReset()
		{
			_ball.SetGoalShot(false);
		}
	}
}
