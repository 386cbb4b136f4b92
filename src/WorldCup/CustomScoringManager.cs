using System;
using UnityEngine;

namespace WorldCup
{
	public enum ScoringMode
	{
		Standard,
		GoalBased
	}

	/// <summary>
	/// Counts a level's goals. ScoringMode decides the stars and EndGameMode how the game ends, as
	/// the level sets them. Instance is null when the level has none.
	/// </summary>
	public class CustomScoringManager : MonoBehaviour
	{
		public static CustomScoringManager Instance { get; private set; }

		public ScoringMode ScoringMode { get; set; }
		public ScoringMode EndGameMode { get; set; }

		public event Action<string> ScoreChanged;

		private int _goalCount;

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			Instance = null;
		}

		public void CountGoal()
		{
			_goalCount++;
			if (ScoreChanged != null)
			{
				ScoreChanged(GetGoalCountAsString());
			}
		}

		public string GetGoalCountAsString()
		{
			return _goalCount.ToString();
		}

		/// <summary>
		/// The index of the star to light: goals less one, negative with no goal.
		/// </summary>
		public int GetStarsCount()
		{
			return _goalCount - 1;
		}
	}
}
