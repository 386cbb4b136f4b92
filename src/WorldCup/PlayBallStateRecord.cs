using System;

namespace WorldCup
{
	/// <summary>
	/// One record in PlayBallState's buffer.
	/// </summary>
	[Serializable]
	public class PlayBallStateRecord
	{
	}
}
