/*
 * Serializable state holding a fixed-size buffer of ball records, each preallocated so no slot is
 * null.
 */
using System;
using UnityEngine;

namespace WorldCup
{
	[Serializable]
	public class PlayBallState : IObjectState
	{
		public PlayBallStateRecord[] records;

		public PlayBallState(int recordsBufferSize)
		{
			records = new PlayBallStateRecord[recordsBufferSize];
			for (int i = 0; i < recordsBufferSize; i++) records[i] = new PlayBallStateRecord();
		}
	}
}
