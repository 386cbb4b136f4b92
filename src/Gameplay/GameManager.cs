/*
 * Runs one level's clock and result. LoadLevel resets time, penalty and result and raises
 * VehicleLoaded then LevelLoaded, StartGame lets Update add each frame's Time.deltaTime to
 * ElapsedTime, and PlayEndGameAnimation stores the result and stops the count. Awake publishes the
 * instance and builds the Score that reads these times, so Score is null before Awake.
 */
using System;
using UnityEngine;

namespace ParkingGame.Gameplay
{
    public enum GameResult
    {
        Win,
        Lose
    }

    /// <summary>
    /// Runs a level: loads it, starts the game, counts its time and ends it with a result.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance { get; private set; }

        public event Action VehicleLoaded;
        public event Action LevelLoaded;

        /// <summary>
        /// The level's values, as a scene or level holds them. A time limit of 0 means none.
        /// </summary>
        public float BestTime { get; set; }
        public float TimeLimit { get; set; }
        public Vehicle Vehicle { get; set; }

        public Score Score { get; private set; }
        public bool IsLevelLoaded { get; private set; }
        public bool IsGameStarted { get; private set; }
        public float ElapsedTime { get; private set; }
        public float PenaltyTime { get; private set; }
        public GameResult? Result { get; private set; }

        public bool IsInfiniteTime
        {
            // A negative limit also counts as none.
            get { return TimeLimit <= 0; }
        }

        /// <summary>
        /// Penalties count as elapsed time.
        /// </summary>
        public float TimeLeft
        {
            // Example: a limit of 90 with 10 s elapsed and a 5 s penalty leaves 75.
            get { return TimeLimit - (ElapsedTime + PenaltyTime); }
        }

        void Awake()
        {
            Instance = this;
            Score = new Score(this);
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void LoadLevel()
        {
            ElapsedTime = 0;
            PenaltyTime = 0;
            // Result stays null until PlayEndGameAnimation, so null means the game has not ended.
            Result = null;
            IsGameStarted = false;
            IsLevelLoaded = true;
            // VehicleLoaded listeners always run before LevelLoaded listeners.
            if (VehicleLoaded != null)
            {
                VehicleLoaded();
            }
            if (LevelLoaded != null)
            {
                LevelLoaded();
            }
        }

        public void StartGame()
        {
            IsGameStarted = true;
        }

        public void AddPenaltyTime(float seconds)
        {
            // Neither the sign nor the game state is checked, so a penalty also adds before
            // StartGame or after the end.
            PenaltyTime += seconds;
        }

        public void PlayEndGameAnimation(GameResult result)
        {
            Result = result;
            // Clearing IsGameStarted freezes ElapsedTime at the end of the game.
            IsGameStarted = false;
        }

        void Update()
        {
            if (IsGameStarted)
            {
                // No time counts before StartGame or after PlayEndGameAnimation.
                ElapsedTime += Time.deltaTime;
            }
        }
    }
}
