/*
 * Serializable object state with no fields, usable wherever an IObjectState is needed.
 */
using System;
using UnityEngine;

namespace WorldCup
{
	[Serializable]
	public class RotatingObstacleState : IObjectState
	{
	}
}
