/*
 * Drives a physics ball that is launched with an impulse, records when it spawned and when it
 * entered the goal state, and returns to its starting pose on reset. GoalTime uses 10000 to mean
 * that no goal time is recorded.
 */
using ParkingGame.Gameplay;
using UnityEngine;

namespace WorldCup
{
	[RequireComponent(typeof(Rigidbody))]
	public class PlayBall : MonoBehaviour
	{
		[SerializeField]
		private Transform _ballVisuals;
		private readonly int _vehicleLayer = 15;
		private Vector3 _startPosition = Vector3.zero;
		private AudioSource _audio; 

		public float SpawnTime { get; private set; }
		public float GoalTime { get; set; }

		private void Start()
		{
			_startPosition = transform.position;
			_audio = GetComponent<AudioSource>();
			GoalTime = 10000;
		}

		public void InitializeInstance(Vector3 force)
		{
			SpawnTime = GameManager.Instance.ElapsedTime;
			GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
		}

		public event System.Action ResetBall;

		public void OnResetBall()
		{
			SpawnTime = 0;
			GoalTime = 10000;
			transform.position = _startPosition;
			transform.rotation = Quaternion.identity;
			// PlayBallCannon subscribes here to re-arm itself and make the ball kinematic again.
			if (ResetBall != null)
			{
				ResetBall();
			}
		}

		public void SetGoalTime()
		{
		}

		public void SetGoalShot(bool kinematic)
		{
			GetComponent<Rigidbody>().isKinematic = kinematic;
			GetComponent<Collider>().isTrigger = kinematic;
			if (!kinematic)
			{
				GoalTime = 10000;
			}
			else if (GoalTime == 10000)
			{
				GoalTime = GameManager.Instance.ElapsedTime;
			}
		}

		private void OnCollisionEnter(Collision col)
		{
			_audio.Play();
			if (col.collider.gameObject.layer == _vehicleLayer)
			{

				// Hitting an object on the layer in _vehicleLayer spins the ball about a random
				// axis, scaled by up to 3600 in either direction.
				GetComponent<Rigidbody>().AddTorque(GetRandomVector() * Random.Range(-3600f, 3600f));
			}
		}

		private Vector3 GetRandomVector()
		{
			Vector3 vector = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				vector[i] = Random.Range(-1f, 1f);
			}
			return vector;
		}
	}
}
