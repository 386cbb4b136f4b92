/*
 * Launches its assigned ball once a configured delay has passed, counted either from elapsed time
 * zero or from a time reported by OnPlayerEnteredTrigger. The shoot settings persist through
 * elementParameters. The force is applied in the cannon's local frame. When the ball resets, it
 * raises ResetBall, which re-arms the cannon and makes the ball kinematic until the next shot.
 */
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace WorldCup
{
	public class PlayBallCannon : LevelElement
	{
		[SerializeField]
		private PlayBall _ballInstance;
		[SerializeField]
		private float _shootTime;
		[SerializeField]
		private Vector3 _shootForce;
		public bool _shotByTrigger;
		private bool _isShotOut;
		private float _startTime;

		protected override void ElementParametersSaving()
		{
			elementParameters["TRIGGERED"] = _shotByTrigger;
			elementParameters["SHOOT_TIME"] = _shootTime;
			elementParameters["SHOOT_FORCE"] = new float[] { _shootForce.x, _shootForce.y, _shootForce.z };
			base.ElementParametersSaving();
		}

		protected override void ElementParametersLoaded()
		{
			if (elementParameters.ContainsKey("TRIGGERED"))
			{
				_shotByTrigger = (bool)elementParameters["TRIGGERED"];
			}
			if (elementParameters.ContainsKey("SHOOT_TIME"))
			{
				_shootTime = (float)elementParameters["SHOOT_TIME"];
			}
			if (elementParameters.ContainsKey("SHOOT_FORCE"))
			{
				float[] forceArray = (float[])elementParameters["SHOOT_FORCE"];
				_shootForce = new Vector3(forceArray[0], forceArray[1], forceArray[2]);
			}
			base.ElementParametersLoaded();
		}

		private void Start()
		{
			// A triggered cannon starts with a far-off start time so it waits for
			// OnPlayerEnteredTrigger; otherwise the delay counts from elapsed time zero.
			_startTime = _shotByTrigger ? 10000 : 0;
			if (_ballInstance != null)
			{
				_ballInstance.ResetBall += OnResetBall;
			}
		}

		private void OnDestroy()
		{
			if (_ballInstance != null)
			{
				_ballInstance.ResetBall -= OnResetBall;
			}
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.gray;
			Gizmos.DrawCube(transform.position, Vector3.one);
			Gizmos.color = Color.red;
			// The red line previews the shot's world-space direction and strength.
			Gizmos.DrawLine(transform.position, transform.position + transform.rotation * _shootForce);
		}

		private void Update()
		{
			if (_isShotOut) return;

			// With _shootTime 2 and _startTime 5, the ball fires on the first frame where elapsed
			// time reaches 7.
			if (_shootTime <= GameManager.Instance.ElapsedTime - _startTime)
			{
				_isShotOut = true;
				// The body must stop being kinematic before the impulse, because a kinematic
				// Rigidbody ignores forces.
				_ballInstance.GetComponent<Rigidbody>().isKinematic = false;
				_ballInstance.InitializeInstance(transform.rotation * _shootForce);
				DoShootEffects();
			}
		}

		private void DoShootEffects()
		{
		}

		public void OnResetBall()
		{
			_isShotOut = false;
			if (_ballInstance != null)
			{
				_ballInstance.GetComponent<Rigidbody>().isKinematic = true;
			}
		}

		public void OnPlayerEnteredTrigger(float time)
		{
			_startTime = time;
		}
	}
}
