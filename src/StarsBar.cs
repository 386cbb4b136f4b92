/*
 * A HUD bar that shows a level timer and a star rating. On each vehicle load, LevelLoaded resets
 * the bar and reads the time flow. Update then refreshes the timer text every frame and calls
 * CheckStar, which turns the score into a star index. ManageCurrentStar moves currentStar at most
 * one step toward that index per call, swapping the on and off sprites and the blink animations.
 * When a custom scoring manager exists, OverrideScoring shows its goal text. In goal-based end
 * mode it also turns the timer into a countdown to BestTime that ends the game.
 */
using UnityEngine;
using System.Collections;
using ParkingGame.Gameplay;

public class StarsBar : MonoBehaviour
{
    [System.Serializable]
    public class Star
    {
        public GameObjectAnimation starAnimation;
        public GameObject starOff;
        public GameObject starOn;
    }

    public exSpriteFont elapsedTime;
    public Star[] stars;
    private ParkingGame.GameConfiguration.TimeFlow timeFlow;
    public exSpriteFont medalTime;

    /// <summary>
    /// Index in stars of the star shown as current. LevelLoaded sets it to stars.Length, one past
    /// the end, so the first calls step it down into range.
    /// </summary>
    private int currentStar = 2;

    [SerializeField]
    private GameObject _customScoringVisuals;
    [SerializeField]
    private exSpriteFont _customScoringText;
    private bool _overrideScoring = false;
    private bool _timeCountdown = false;

    public void OverrideScoring(bool overriden)
    {
        _overrideScoring = overriden;
        // Countdown mode applies only when scoring is overridden and the end mode is goal-based.
        _timeCountdown = overriden ? WorldCup.CustomScoringManager.Instance.EndGameMode == WorldCup.ScoringMode.GoalBased : false;

        // Flips the visuals only when their active state differs from the requested one.
        if (_customScoringVisuals.activeSelf != overriden)
        {
            _customScoringVisuals.SetActive(!_customScoringVisuals.activeSelf);
        }

        if (!overriden) return;
             
        // Removing the handler before adding it keeps repeated calls from subscribing
        // OnScoreChanged twice.
        WorldCup.CustomScoringManager.Instance.ScoreChanged -= OnScoreChanged;
        WorldCup.CustomScoringManager.Instance.ScoreChanged += OnScoreChanged;
        // The first goal text is written after a 0.1 second delay rather than at once.
        Invoke("SetTextAtStart", 0.1f);
    }

    void SetTextAtStart()
    {
        OnScoreChanged(WorldCup.CustomScoringManager.Instance.GetGoalCountAsString());
    }

    void OnScoreChanged(string text)
    {
        _customScoringText.text = text;
    }

    void Awake()
    {
        // Subscribing in Awake ensures LevelLoaded is hooked before any vehicle load can be
        // raised.
        GameManager.Instance.VehicleLoaded += LevelLoaded;
    }

    void OnDestroy()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.VehicleLoaded -= LevelLoaded;
        }

        if (WorldCup.CustomScoringManager.Instance != null)
        {
            WorldCup.CustomScoringManager.Instance.ScoreChanged -= OnScoreChanged;
        }
    }

    void Update()
    {
        if (GameManager.Instance.IsLevelLoaded)
        {
            // Decrease shows the time left. Increase shows elapsed plus penalty time, or the
            // countdown; any other flow leaves the text unchanged but still checks stars.
            switch (timeFlow)
            {
                case ParkingGame.GameConfiguration.TimeFlow.Decrease:
                    elapsedTime.text = TextUtils.TimeFormater(GameManager.Instance.TimeLeft);
                    break;
                case ParkingGame.GameConfiguration.TimeFlow.Increase:
                    if (!_timeCountdown)
                    {
                        elapsedTime.text = TextUtils.TimeFormater(GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime);
                    }
                    else
                    {
                        // With BestTime 60, elapsed 45 and penalty 5, this shows 10 seconds. At
                        // zero or below the end animation plays, and clearing _timeCountdown keeps
                        // it from playing again.
                        float secondsForNextStar = GameManager.Instance.BestTime - (GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime);
                        elapsedTime.text = TextUtils.TimeFormater(secondsForNextStar);
                        if (secondsForNextStar <= 0)
                        {
                            GameManager.Instance.PlayEndGameAnimation(WorldCup.CustomScoringManager.Instance.GetStarsCount() < 0 ? ParkingGame.Gameplay.GameResult.Lose : ParkingGame.Gameplay.GameResult.Win);
                            _timeCountdown = false;
                        }
                    }

                    // medals
                    if (medalTime != null)
                    {
                        // Star 0 shows a dash, star 1 shows twice BestTime, and higher stars show
                        // BestTime. With a BestTime of 30, star 1 shows 60.
                        if (currentStar == 0)
                        {
                            medalTime.text = "-";
                        }
                        else
                        {
                            if (currentStar == 1)
                            {
                                medalTime.text = TextUtils.TimeFormater(GameManager.Instance.BestTime * 2f);
                            }
                            else
                            {
                                medalTime.text = TextUtils.TimeFormater(GameManager.Instance.BestTime);
                            }
                        }
                    }

                    break;
            }
            CheckStar();
        }
    }

    private void CheckStar()
    {
        if (GameManager.Instance.IsGameStarted)
        {
            // Turns a star count into an index, so three stars give index 2. Goal-based override
            // uses the manager's count as the index directly.
            int newStar = GameManager.Instance.Score.CalculateStarsCount() - 1;

            if (_overrideScoring && WorldCup.CustomScoringManager.Instance.ScoringMode == WorldCup.ScoringMode.GoalBased)
            {
                newStar = WorldCup.CustomScoringManager.Instance.GetStarsCount();
            }

            // Indexes at or past the array end are ignored.
            if (newStar < stars.Length)
            {
                ManageCurrentStar(newStar);
            }
        }
    }

    private void ManageCurrentStar(int starIndex)
    {
        // Dropping a star eases its blink to the midpoint, shows its off sprite and relights the
        // star below it.
        if (currentStar > starIndex)
        {
            if ((currentStar >= 0) && (currentStar < stars.Length))
            {
                if (stars[currentStar].starAnimation != null)
                {
                    if (stars[currentStar].starAnimation.IsPlaying)
                    {
                        StartCoroutine(StopAnimationInMid(stars[currentStar].starAnimation));
                    }
                }

                if (stars[currentStar].starOff != null)
                {
                    stars[currentStar].starOff.SetActive(true);
                }

                if (stars[currentStar].starOn != null)
                {
                    stars[currentStar].starOn.SetActive(false);
                }

                if (currentStar > 0)
                {
                    stars[currentStar - 1].starOn.SetActive(true);
                }
            }

            // Decrements even when the index was out of range, which is how currentStar leaves
            // stars.Length.
            currentStar--;
        }
        else
        {
            // Rising a star switches the target star on, switches the current one off and parks
            // the target's animation at its midpoint.
            if (currentStar < starIndex)
            {
                if ((starIndex >= 0) && (currentStar < stars.Length))
                {
                    if (stars[starIndex].starOff != null)
                    {
                        stars[starIndex].starOff.SetActive(false);
                    }

                    if (stars[starIndex].starOn != null)
                    {
                        stars[starIndex].starOn.SetActive(true);
                    }

                    if (currentStar >= 0)
                    {
                        stars[currentStar].starOn.SetActive(false);
                    }

                    if (stars[starIndex].starAnimation != null)
                    {
                        if (stars[starIndex].starAnimation.IsPlaying)
                        {
                            stars[starIndex].starAnimation.Stop();
                            stars[starIndex].starAnimation.SetAnimationTime(stars[starIndex].starAnimation.animationTime * 0.5f);
                        }
                    }
                }

                currentStar++;
            }
        }

        // During a countdown the blink logic is skipped.
        if (_timeCountdown)
        {
            return;
        }

        //blink the star:
        if (GameManager.Instance.Score.CalculateStarsLimit() < 0.15f)
        {
            if ((currentStar >= 0)
            && (currentStar < stars.Length)
            && (!stars[currentStar].starAnimation.IsPlaying))
            {
                stars[currentStar].starAnimation.Play(stars[currentStar].starAnimation.animationTime * 0.5f);
            }
        }
        else
        {
            if ((currentStar >= 0) && (currentStar < stars.Length))
            {
                if (stars[currentStar].starAnimation.IsPlaying)
                {
                    stars[currentStar].starAnimation.Stop();
                    stars[currentStar].starAnimation.SetAnimationTime(stars[currentStar].starAnimation.animationTime * 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Waits until the animation crosses its halfway time in whichever direction it is heading,
    /// then stops it there, so it rests on the same midpoint used by every other reset.
    /// </summary>
    private IEnumerator StopAnimationInMid(GameObjectAnimation animation)
    {
        float animHalfTime = animation.animationTime * 0.5f;
        bool waitForDown = animation.CurrentTime > animHalfTime;

        if (waitForDown)
        {
            while (animation.CurrentTime > animHalfTime)
                yield return null;
        }
        else
        {
            while (animation.CurrentTime < animHalfTime)
                yield return null;
        }

        animation.Stop();
        animation.SetAnimationTime(animHalfTime);
    }

    private void HandleAnimationCycleFinished(GameObjectAnimation animation)
    {
        animation.AnimationCycleFinished -= HandleAnimationCycleFinished;
        animation.Stop();
    }

    private void LevelLoaded()
    {
        // Scoring mode is settled first, so countdown state is known before the bar is reset.
        OverrideScoring(WorldCup.CustomScoringManager.Instance != null);

        currentStar = stars.Length;
        // Cancels any pending StopAnimationInMid from the previous level.
        StopAllCoroutines();
        if (ParkingGame.GameConfiguration.GameConfigDataManager.Instance.Config.ScoringMode == ParkingGame.GameConfiguration.ScoringMode.Comfort)
        {
            // Comfort scoring hides the bar, which also stops Update.
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            elapsedTime.text = TextUtils.TimeFormater(0.0f);
            timeFlow = ParkingGame.GameConfiguration.GameConfigDataManager.Instance.Config.TimeSettings.TimeFlow;

            if (GameManager.Instance.IsInfiniteTime)
            {
                if (timeFlow == ParkingGame.GameConfiguration.TimeFlow.Decrease)
                {
                    // An infinite countdown has nothing to count, so Update is disabled and a
                    // fixed label is shown instead.
                    enabled = false;
                    elapsedTime.text = "NO LIMIT";
                }
                else
                {
                    enabled = true;
                }
            }
            else
            {
                enabled = true;

                elapsedTime.text = string.Empty;
                if (medalTime != null)
                {
                    medalTime.text = string.Empty;
                }
            }

            // Every star is switched off and parked at its animation midpoint, then only the last
            // star is lit.
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].starOn.SetActive(false);
                if (stars[i].starOff != null)
                {
                    stars[i].starOff.SetActive(false);
                }
                stars[i].starAnimation.Stop();
                stars[i].starAnimation.SetAnimationTime(stars[i].starAnimation.animationTime * 0.5f);
            }

            stars[stars.Length - 1].starOn.SetActive(true);
        }
    }
}
