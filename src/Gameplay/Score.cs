namespace ParkingGame.Gameplay
{
    /// <summary>
    /// Stars by time, penalties included: 3 up to BestTime, 2 up to twice BestTime, then 1.
    /// </summary>
    public class Score
    {
        private readonly GameManager gameManager;

        public Score(GameManager gameManager)
        {
            this.gameManager = gameManager;
        }

        private float Time
        {
            get { return gameManager.ElapsedTime + gameManager.PenaltyTime; }
        }

        public int CalculateStarsCount()
        {
            if (Time <= gameManager.BestTime)
            {
                return 3;
            }
            return Time <= gameManager.BestTime * 2f ? 2 : 1;
        }

        /// <summary>
        /// The share of BestTime left before the current star is lost. The last star cannot be lost.
        /// </summary>
        public float CalculateStarsLimit()
        {
            int stars = CalculateStarsCount();
            if (stars == 1)
            {
                return float.PositiveInfinity;
            }
            return (gameManager.BestTime * (4 - stars) - Time) / gameManager.BestTime;
        }
    }
}
