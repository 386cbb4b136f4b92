// The start: plays Unity's part for the game's scripts and prints what they did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Garage;
using ParkingGame.GameConfiguration;
using ParkingGame.IntroCameraAnimation;
using UnityEngine;
using WorldCup;

public static class Program
{
    public static void Main()
    {
        // Floats, including those written by Describe, print with a dot on any machine, since
        // string formatting uses the current culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // GameConfigDataManager and GarageConfigDataManager are static objects that outlive each
        // scenario, so Timer puts back the settings it changes.
        Timer();
        Gears();
        Cannon();
        Goals();
        SaveAndLoad();
        VehicleName();
    }

    /// <summary>
    /// Every WorldCupLevel scenario starts here: Engine.Clear first, then the heading, then a level
    /// built with or without a CustomScoringManager.
    /// </summary>
    private static WorldCupLevel Level(string title, bool customScoring)
    {
        Engine.Clear();
        Console.WriteLine("\n== " + title);
        return new WorldCupLevel(customScoring);
    }

    private static void Report(WorldCupLevel level)
    {
        // Result is a nullable GameResult: it stays null until the game ends and prints as an
        // empty field.
        Console.WriteLine("  at {0}s, penalty {1}s: readout {2}, medal {3}, stars {4}, score {5}, result {6}", level.gameManager.ElapsedTime, level.gameManager.PenaltyTime, level.readout.text, level.medalTime.text, level.Stars(), level.scoreText.text, level.gameManager.Result);
    }

    private static void Timer()
    {
        // Score compares elapsed plus penalty time with BestTime 30. With the 5 s penalty added
        // after the first step, it counts 3 stars up to 25 s elapsed and 2 stars up to 55 s. The
        // steps bring play to 10, 10.25, 21.25, 25.25, 26.25, 51.25 and 56.25 s, which falls on
        // both sides of each limit.
        WorldCupLevel level = Level("Timer and stars: best time 30 s, no CustomScoringManager", false);
        level.Start();
        Console.WriteLine("  custom scoring visuals shown: " + level.scoreText.gameObject.activeSelf);
        foreach (float seconds in new float[] { 10, 0.25f, 11, 4, 1, 25, 5 })
        {
            level.Play(seconds);
            Report(level);
            // The penalty is added after the 10 s report, so it shows from the 10.25 s report on.
            if (seconds == 10) level.gameManager.AddPenaltyTime(5);
        }

        // Config is the single object behind the static readonly Instance, so this change holds
        // for every level built until TimeFlow is set back below.
        GameConfig config = GameConfigDataManager.Instance.Config;
        config.TimeSettings.TimeFlow = TimeFlow.Decrease;
        foreach (float limit in new float[] { 90, 0 })
        {
            level = Level("Countdown level with a limit of " + limit + " s", false);
            // The limit is set before Start so it is in place for the first frame and LoadLevel. A
            // limit of 0 makes IsInfiniteTime true, so the second pass is a countdown with no
            // limit.
            level.gameManager.TimeLimit = limit;
            level.Start();
            level.Play(10);
            Console.WriteLine("  readout {0}, stars bar updating: {1}", level.readout.text, level.starsBar.enabled);
        }
        // TimeFlow is set back to Increase so no later scenario runs as a countdown.
        config.TimeSettings.TimeFlow = TimeFlow.Increase;

        // Comfort is set before Level so it is in place when the level is built and started, and
        // it is set back to Standard right after.
        config.ScoringMode = ParkingGame.GameConfiguration.ScoringMode.Comfort;
        level = Level("Comfort mode", false);
        level.Start();
        Console.WriteLine("  stars bar shown: " + level.starsBar.gameObject.activeSelf);
        config.ScoringMode = ParkingGame.GameConfiguration.ScoringMode.Standard;
    }

    private static void Gear(WorldCupLevel level, string action, bool tap = true)
    {
        // A tap is a touch-up on the stick's collider; with tap false the state prints as it
        // stands.
        if (tap) level.gearStick.HandleColliderTouchUp(new ObserverTouch());
        Console.WriteLine("  {0}: state {1}, {2}, camera {3}, stick at {4:0.###}", action, level.gearStick.State, PlayerInput.Instance.IsReverse ? "reverse" : "drive", level.cameras.CameraPosition, level.stick.transform.position.x);
    }

    private static void Gears()
    {
        WorldCupLevel level = Level("Gear stick: states 0 to 1, background 2.0 and stick 0.5 wide", false);
        level.Start();
        // There is no tap here, so this prints the state the stick reached through Start, with
        // startState 1.
        Gear(level, "level loaded", false);
        Gear(level, "tap");
        Gear(level, "tap");
        // The cabin camera is chosen for one tap only and then put back to Outside.
        level.cameras.CurrentCamType = ParkingGame.Cameras.CameraType.Cabin;
        Gear(level, "tap with the cabin camera");
        level.cameras.CurrentCamType = ParkingGame.Cameras.CameraType.Outside;

        // Vehicle.Velocity is the Rigidbody's speed, so (0, 0, 8) reads as 8 and (0, 0, 3) reads
        // as 3.
        level.gearStick.lockWhileCarMoving = true;
        level.vehicle.velocity = new Vector3(0, 0, 8);
        Gear(level, "tap, locked while the car moves at 8");
        level.vehicle.velocity = new Vector3(0, 0, 3);
        // Its Awake makes it GameStateRecorder.Instance, and it stays for the rest of this
        // scenario, set back to Recording.
        GameStateRecorder recorder = new GameObject("Recorder").AddComponent<GameStateRecorder>();
        recorder.State = GameStateRecorder.RecorderState.Replaying;
        Gear(level, "tap at 3 while the recorder replays");
        recorder.State = GameStateRecorder.RecorderState.Recording;
        // IntroCameraAnimations.Instance holds this one animation. Play(0) sets IsPlaying, and
        // only Stop clears it, as StopAllAnimations does for each animation.
        GameObjectAnimation intro = new GameObject("IntroCamera").AddComponent<GameObjectAnimation>();
        new GameObject("Intro").AddComponent<IntroCameraAnimations>().animations = new[] { intro };
        intro.Play(0);
        Gear(level, "tap at 3 during the intro");
        Console.WriteLine("  intro playing: " + intro.IsPlaying);

        // Each drag moves the touch along x in world units, first by the stick's width and then by
        // six times it, and the state prints without a tap.
        foreach (float delta in new float[] { -0.5f, -3 })
        {
            level.gearStick.HandleColliderMoving(new ObserverTouch { deltaWorldPosition = new Vector3(delta, 0, 0) });
            Gear(level, "drag by " + delta, false);
        }
        Gear(level, "tap");
        // The stick's GameObject goes off and on again with no touch, and its state prints
        // afterwards.
        level.gearStick.gameObject.SetActive(false);
        level.gearStick.gameObject.SetActive(true);
        Gear(level, "disabled and enabled", false);
        // LoadLevel zeroes the times, clears the result and raises VehicleLoaded and LevelLoaded,
        // the same calls Start made.
        level.gameManager.LoadLevel();
        Gear(level, "level loaded again", false);
    }

    private static void Ball(WorldCupLevel level, string action)
    {
        Rigidbody body = level.ball.GetComponent<Rigidbody>();
        Console.WriteLine("  {0}: at {1}s kinematic {2}, spawn time {3}, velocity {4}, spin {5}, sound {6}", action, level.gameManager.ElapsedTime, body.isKinematic, level.ball.SpawnTime, body.velocity, body.angularVelocity, level.ball.GetComponent<AudioSource>().isPlaying);
    }

    private static void Cannon()
    {
        WorldCupLevel level = Level("Cannon: shoot time 2, force (0, 5, 10), turned 90 degrees", false);
        level.Start();
        // 1.75 s is seven 0.25 s frames, and the next Play adds one more, which brings play to the
        // 2 s shoot time.
        level.Play(1.75f);
        Ball(level, "before the shot");
        level.Play(0.25f);
        Ball(level, "shot");
        // SendMessage calls the ball's OnCollisionEnter: first with a bare wall collider, then
        // with the collider on the vehicle's GameObject.
        level.ball.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = new GameObject("Wall").AddComponent<Collider>() });
        Ball(level, "hits a wall");
        level.ball.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = level.vehicle.GetComponent<Collider>() });
        Ball(level, "hits the car");
        // The ball is moved away first so the print shows where OnResetBall puts it.
        level.ball.transform.position = new Vector3(10, 5, 0);
        level.ball.OnResetBall();
        Ball(level, "reset to " + level.ball.transform.position);
        level.Play(0.25f);
        Ball(level, "shot again");
        // Only the call is made; nothing prints from it.
        level.cannon.gameObject.SendMessage("OnDrawGizmos");

        level = Level("Cannon fired by trigger at 4, shoot time 2", false);
        // Trigger firing is set before Start. OnPlayerEnteredTrigger gets the elapsed time at the
        // trigger, and the 2 s after it match the shoot time.
        level.cannon._shotByTrigger = true;
        level.Start();
        level.Play(4);
        Ball(level, "before the trigger");
        level.cannon.OnPlayerEnteredTrigger(level.gameManager.ElapsedTime);
        level.Play(2);
        Ball(level, "2 s after the trigger");
        Console.WriteLine("  PlayBallState(3) records: " + new PlayBallState(3).records.Count(record => record != null));
    }

    private static void Goal(WorldCupLevel level, GameObject reporter)
    {
        // The reporter's OnTriggerEnter gets the ball's collider, then two 0.25 s frames pass
        // before the print.
        level.BallEnters(reporter);
        level.Play(0.5f);
        Console.WriteLine("  ball reported by {0}: frozen {1}, goal time {2}", reporter.name, level.ball.GetComponent<Collider>().isTrigger, level.ball.GoalTime);
        Report(level);
    }

    private static void Goals()
    {
        // GoalBased is set for both stars and end, and BestTime 60 replaces the constructor's 30
        // before Start.
        WorldCupLevel level = Level("Goals, goal-based stars and end: best time 60", true);
        level.scoring.ScoringMode = WorldCup.ScoringMode.GoalBased;
        level.scoring.EndGameMode = WorldCup.ScoringMode.GoalBased;
        level.gameManager.BestTime = 60;
        level.Start();
        level.Play(2.25f);
        Console.WriteLine("  custom scoring visuals shown: " + level.scoreText.gameObject.activeSelf);
        Report(level);
        // The ring on the torus and the pillar goal each report the ball, then the ball is reset
        // and the ring reports it once more.
        Goal(level, level.ring.gameObject);
        Goal(level, level.goal.gameObject);
        level.ball.OnResetBall();
        Console.WriteLine("  ball reset: frozen " + level.ball.GetComponent<Collider>().isTrigger);
        Goal(level, level.ring.gameObject);
        // 45 - ElapsedTime plays up to 45 s elapsed, rounded up to whole frames. With the 5 s
        // penalty, Score sees 50 s there, within BestTime 60, and it sees more than 60 s after the
        // next 10.25 s.
        level.gameManager.AddPenaltyTime(5);
        level.Play(45 - level.gameManager.ElapsedTime);
        Report(level);
        level.Play(10.25f);
        Report(level);

        // Only EndGameMode is GoalBased here, and 31 s of play passes the constructor's 30 s best
        // time with no goal reported.
        level = Level("No goal before the countdown to 30 s ends", true);
        level.scoring.EndGameMode = WorldCup.ScoringMode.GoalBased;
        level.Start();
        level.Play(31);
        Report(level);

        // Both modes keep their default, Standard, the first member of WorldCup.ScoringMode.
        level = Level("A goal with the standard end of game", true);
        level.Start();
        level.Play(2);
        Goal(level, level.ring.gameObject);
    }

    // The parameters by name, arrays written out, to compare two sets as text.
    public static string Describe(Dictionary<string, object> parameters)
    {
        // Keys are sorted, so dictionary order does not matter. Float arrays are joined with
        // spaces and other values use ToString; for example B=1 and A=float[]{1, 2.5} give "A=[1
        // 2.5], B=1".
        return string.Join(", ", parameters.OrderBy(parameter => parameter.Key).Select(parameter => parameter.Key + "=" + (parameter.Value is float[] ? "[" + string.Join(" ", (float[])parameter.Value) + "]" : parameter.Value)));
    }

    private static void SaveAndLoad()
    {
        WorldCupLevel level = Level("Saving the level's elements", false);
        // EditElements moves each value away from its default, so a value lost on load would show
        // as a difference.
        level.EditElements();
        Dictionary<string, object>[] saved = level.Elements.Select(element => element.SaveParameters()).ToArray();

        WorldCupLevel copy = Level("Loading them into a fresh copy", false);
        // Elements keeps a fixed order, so saved[i] and copy.Elements[i] are the same element.
        for (int i = 0; i < saved.Length; i++)
        {
            copy.Elements[i].LoadParameters(saved[i]);
            // The check is true when the copy, loaded with the saved values, saves them back as
            // the same text.
            Console.WriteLine("  saved {0}\n    loaded and saved again, same values: {1}", Describe(saved[i]), Describe(copy.Elements[i].SaveParameters()) == Describe(saved[i]));
        }
        // The empty dictionary has no SCALE key, and the line prints the obstacle's scale after
        // that load.
        copy.obstacle.LoadParameters(new Dictionary<string, object>());
        Console.WriteLine("  obstacle loaded without SCALE keeps its scale " + copy.obstacle.transform.localScale);
    }

    private static void VehicleName()
    {
        Engine.Clear();
        Console.WriteLine("\n== Garage vehicle name");
        GarageConfig config = GarageConfigDataManager.Instance.Config;
        // 42 is cast to VehicleType even though it names no member.
        foreach (VehicleType atStart in new[] { VehicleType.Car2, (VehicleType)42 })
        {
            Engine.Clear();
            // The setter raises CurrentGarageVehicleTypeChanged only on a change, and the
            // selection is set before the label is built.
            config.CurrentVehicleType = atStart;
            Label label = GarageScene.Build();
            // One frame runs before the label's text is read.
            Engine.Frame(0.25f);
            Console.WriteLine("  selected {0} at start: {1}", atStart, label.Text);
            foreach (VehicleType selected in new[] { VehicleType.Car9, (VehicleType)42 })
            {
                // Each value here differs from the one set before it, so every assignment raises
                // the change event.
                config.CurrentVehicleType = selected;
                Console.WriteLine("  garage selects {0}: {1}", selected, label.Text);
            }
            UnityEngine.Object.Destroy(label.gameObject);
            // Car3 differs from the 42 just set, so the change is still raised after the label is
            // destroyed, and the print shows that label's Text.
            config.CurrentVehicleType = VehicleType.Car3;
            Console.WriteLine("  label destroyed, garage selects Car3: " + label.Text);
        }
    }
}
