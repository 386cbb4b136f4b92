/*
 * Builds one World Cup level, or the garage's vehicle name label, out of GameObjects and
 * components, and sets private serialized fields through Engine.SetSerializedField. WorldCupLevel
 * keeps a public reference to each part it wires, so the example can drive those parts and read
 * them back. Start runs one frame, then calls LoadLevel and StartGame. Play runs whole 0.25 s
 * frames. Building a level runs the Awake methods of GameManager, PlayerInput,
 * CameraSettingsManager and, when asked for, CustomScoringManager, and each of these sets its
 * static Instance, so the level built last holds them.
 */
using System.Linq;
using Garage;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;
using WorldCup;

/// <summary>
/// A World Cup level as its Unity scene holds it, wired as the scene wires it.
/// </summary>
public class WorldCupLevel
{
    /// <summary>
    /// This value is exact in binary, so Play's running sum never drifts and each call plays a
    /// whole number of frames.
    /// </summary>
    public const float FrameTime = 0.25f;

    public GameManager gameManager;
    public CustomScoringManager scoring;
    public CameraSettingsManager cameras;
    public Rigidbody vehicle;
    public StarsBar starsBar;
    public exSpriteFont readout;
    public exSpriteFont medalTime;
    public exSpriteFont scoreText;
    public StarsBar.Star[] stars;
    public GearStick gearStick;
    public exSprite stick;
    public PlayBall ball;
    public PlayBallCannon cannon;
    public PillarEndGameTrigger goal;
    public PillarTrigger ring;
    public Transform pillar;
    public ScalableObstacle obstacle;

    /// <summary>
    /// The level, with a CustomScoringManager or without one. Its best time is 30 s and it has no
    /// time limit.
    /// </summary>
    public WorldCupLevel(bool customScoring)
    {
        gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        // This is the default the example relies on; the goals scenario replaces it with 60 before
        // Start.
        gameManager.BestTime = 30;
        if (customScoring)
        {
            // A level built without this component leaves scoring null.
            scoring = new GameObject("CustomScoringManager").AddComponent<CustomScoringManager>();
        }
        new GameObject("PlayerInput").AddComponent<PlayerInput>();
        cameras = new GameObject("Cameras").AddComponent<CameraSettingsManager>();

        GameObject car = new GameObject("Vehicle");
        car.layer = 15;
        vehicle = car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        // Vehicle.Velocity reads the Rigidbody on this same object, so setting vehicle.velocity
        // sets the speed the gear stick sees.
        gameManager.Vehicle = car.AddComponent<Vehicle>();

        starsBar = new GameObject("StarsBar").AddComponent<StarsBar>();
        // This chained assignment gives StarsBar and this class the same font object, so readout
        // shows what StarsBar writes.
        starsBar.elapsedTime = readout = new GameObject("ElapsedTime").AddComponent<exSpriteFont>();
        starsBar.medalTime = medalTime = new GameObject("MedalTime").AddComponent<exSpriteFont>();
        stars = new StarsBar.Star[3];
        for (int i = 0; i < stars.Length; i++)
        {
            // Each star has an on object, an off object and a blinking animation, and Stars()
            // reads all three.
            stars[i] = new StarsBar.Star { starOn = new GameObject("Star" + i + "On"), starOff = new GameObject("Star" + i + "Off"), starAnimation = new GameObject("Star" + i).AddComponent<GameObjectAnimation>() };
        }
        starsBar.stars = stars;
        GameObject scoringVisuals = new GameObject("CustomScoringVisuals");
        // The scoring visuals start inactive; activeSelf tells whether StarsBar showed them.
        scoringVisuals.SetActive(false);
        scoreText = scoringVisuals.AddComponent<exSpriteFont>();
        Engine.SetSerializedField(starsBar, "_customScoringVisuals", scoringVisuals);
        Engine.SetSerializedField(starsBar, "_customScoringText", scoreText);

        gearStick = new GameObject("GearStick").AddComponent<GearStick>();
        // The states run from 0 to 1, because minState keeps its default of 0.
        gearStick.maxState = 1;
        gearStick.startState = 1;
        // The widths come from the Renderer bounds: 2.0 for the background and 0.5 for the stick.
        gearStick.backgroundModel = Sprite("GearBackground", 2.0f);
        gearStick.stickModel = stick = Sprite("Stick", 0.5f);

        GameObject ballObject = new GameObject("PlayBall");
        // The ball starts kinematic, and the example prints whether the shot changes that.
        ballObject.AddComponent<Rigidbody>().isKinematic = true;
        ballObject.AddComponent<Collider>();
        ballObject.AddComponent<AudioSource>();
        ball = ballObject.AddComponent<PlayBall>();

        // The goal comes before the cannon, so that on a reset the cannon holds the ball last.
        GameObject torus = new GameObject("Torus");
        // The torus collider is a trigger, so the ring receives OnTriggerEnter reports.
        torus.AddComponent<Collider>().isTrigger = true;
        ring = torus.AddComponent<PillarTrigger>();
        goal = new GameObject("PillarGoal").AddComponent<PillarEndGameTrigger>();
        // The goal and the level share the same pillar Transform, and EditElements moves and
        // scales it.
        Engine.SetSerializedField(goal, "_pillar", pillar = new GameObject("Pillar").transform);
        Engine.SetSerializedField(goal, "_torus", torus.transform);
        Engine.SetSerializedField(goal, "_ball", ball);
        Engine.SetSerializedField(ring, "_trigger", goal);

        cannon = new GameObject("PlayBallCannon").AddComponent<PlayBallCannon>();
        // This is a unit quaternion (0, sin 45°, 0, cos 45°), a 90 degree turn about y.
        cannon.transform.rotation = new Quaternion(0, 0.70710678f, 0, 0.70710678f);
        Engine.SetSerializedField(cannon, "_ballInstance", ball);
        Engine.SetSerializedField(cannon, "_shootTime", 2f);
        Engine.SetSerializedField(cannon, "_shootForce", new Vector3(0, 5, 10));

        obstacle = new GameObject("Obstacle").AddComponent<ScalableObstacle>();
    }

    private static exSprite Sprite(string name, float width)
    {
        GameObject sprite = new GameObject(name);
        sprite.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(width, 0.5f, 0) };
        return sprite.AddComponent<exSprite>();
    }

    /// <summary>
    /// Changes the elements' values, as the level editor would.
    /// </summary>
    public void EditElements()
    {
        // Each value here differs from the value the constructor set, for example shoot time 2
        // becomes 3 and force (0, 5, 10) becomes (1, 2, 3), so a value lost between a save and a
        // load shows up in the comparison.
        cannon._shotByTrigger = true;
        Engine.SetSerializedField(cannon, "_shootTime", 3f);
        Engine.SetSerializedField(cannon, "_shootForce", new Vector3(1, 2, 3));
        obstacle.transform.localScale = new Vector3(2, 3, 4);
        pillar.localScale = new Vector3(1, 4, 1);
        pillar.localPosition = new Vector3(5, 0, 0);
        ring.transform.localScale = new Vector3(2, 2, 1);
        ring.transform.localPosition = new Vector3(5, 4, 0);
        // This is a unit quaternion, since 0.6² + 0.8² = 1, a turn about z.
        ring.transform.localRotation = new Quaternion(0, 0, 0.6f, 0.8f);
    }

    public LevelElement[] Elements
    {
        // The array is new on each get but always in the order cannon, obstacle, goal, so the same
        // index names the same element in two levels.
        get { return new LevelElement[] { cannon, obstacle, goal }; }
    }

    /// <summary>
    /// Plays the scene's first frame, then loads the level and starts the game.
    /// </summary>
    public void Start()
    {
        // GameManager.Update counts nothing in this frame, because IsGameStarted is still false;
        // LoadLevel then zeroes the times in any case.
        Engine.Frame(FrameTime);
        gameManager.LoadLevel();
        gameManager.StartGame();
    }

    public void Play(float seconds)
    {
        // Frames run while the sum is below seconds, so the time is rounded up: 1.75 gives 7
        // frames, 0.3 gives 2 and 0 gives none.
        for (float played = 0; played < seconds; played += FrameTime)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// The physics engine's report of the ball entering a trigger collider.
    /// </summary>
    public void BallEnters(GameObject trigger)
    {
        // SendMessage gives the trigger's OnTriggerEnter the ball's collider, as a physics contact
        // would.
        trigger.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
    }

    /// <summary>
    /// The lit stars, * on and - off, with ~ for a blinking one.
    /// </summary>
    public string Stars()
    {
        // A blinking star wins over its on state; for example, two lit stars and a third blinking
        // read "**~".
        return string.Concat(stars.Select(star => star.starAnimation.IsPlaying ? "~" : star.starOn.activeSelf ? "*" : "-"));
    }
}

/// <summary>
/// The garage scene's vehicle name label.
/// </summary>
public static class GarageScene
{
    public static Label Build()
    {
        GameObject labelObject = new GameObject("VehicleName");
        // The Label and SetGarageVehicleName go on the same GameObject, and the label's Text is
        // what the example prints.
        Label label = labelObject.AddComponent<Label>();
        labelObject.AddComponent<SetGarageVehicleName>();
        return label;
    }
}
