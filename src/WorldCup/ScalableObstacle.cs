/*
 * Level element whose only persisted setting is its own local scale, written as three floats under
 * SCALE and restored before the base class finishes loading.
 */
using ParkingGame.Levels;
using UnityEngine;

namespace WorldCup
{
	public class ScalableObstacle : LevelElement
	{
		protected override void ElementParametersSaving()
		{
			elementParameters["SCALE"] = VectorToArray(transform.localScale);
			base.ElementParametersSaving();
		}

		protected override void ElementParametersLoaded()
		{
			// Without a SCALE entry, the scale set in the scene is kept.
			if (elementParameters.ContainsKey("SCALE"))
			{
				transform.localScale = ArrayToVector((float[])elementParameters["SCALE"]);
			}
			base.ElementParametersLoaded();
		}

		private Vector3 ArrayToVector(float[] array)
		{
			return new Vector3(array[0], array[1], array[2]);
		}

		private float[] VectorToArray(Vector3 vector)
		{
			return new float[] { vector.x, vector.y, vector.z };
		}
	}
}
