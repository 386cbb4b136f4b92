/*
 * Extends the ball end-game trigger with a pillar and a torus whose local transforms persist in
 * the shared elementParameters dictionary. Saving writes each transform part as a float array
 * before the base class saves. Loading restores only the keys that are present, then lets the base
 * class finish. Collider entries arrive through the public OnTriggerEnter, which PillarTrigger
 * calls from a separate collider.
 */
using UnityEngine;

namespace WorldCup
{
	public class PillarEndGameTrigger : PlayBallEndGameTrigger
	{
		[SerializeField]
		private Transform _pillar;
		[SerializeField]
		private Transform _torus;
		 
		protected override void ElementParametersSaving()
		{
			elementParameters["PILLAR_SCALE"] = VectorToArray(_pillar.localScale);
			elementParameters["PILLAR_POSITION"] = VectorToArray(_pillar.localPosition);
			elementParameters["TORUS_SCALE"] = VectorToArray(_torus.localScale);
			elementParameters["TORUS_POSITION"] = VectorToArray(_torus.localPosition);
			// The quaternion is stored as four floats in index order x, y, z, w, which is the
			// order ArrayToQuaternion reads back.
			elementParameters["TORUS_ROTATION"] = QuaternionToArray(_torus.localRotation);
			base.ElementParametersSaving();
		}

		protected override void ElementParametersLoaded()
		{
			// A missing key leaves that transform as it was set in the scene, so data saved
			// without it still loads.
			if (elementParameters.ContainsKey("PILLAR_SCALE"))
			{
				_pillar.localScale = ArrayToVector((float[])elementParameters["PILLAR_SCALE"]);
			}

			if (elementParameters.ContainsKey("PILLAR_POSITION"))
			{
				_pillar.localPosition = ArrayToVector((float[])elementParameters["PILLAR_POSITION"]);
			}

			if (elementParameters.ContainsKey("TORUS_SCALE"))
			{
				_torus.localScale = ArrayToVector((float[])elementParameters["TORUS_SCALE"]);
			}

			if (elementParameters.ContainsKey("TORUS_POSITION"))
			{
				_torus.localPosition = ArrayToVector((float[])elementParameters["TORUS_POSITION"]);
			}

			if (elementParameters.ContainsKey("TORUS_ROTATION"))
			{
				_torus.localRotation = ArrayToQuaternion((float[])elementParameters["TORUS_ROTATION"]);
			}
			base.ElementParametersLoaded();
		}

		private void Start()
		{
			base.Start();
		}

		private void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Hides the base method with new and makes it public so PillarTrigger can forward entries
		/// from another collider.
		/// </summary>
		public new void OnTriggerEnter(Collider collider)
		{
			base.OnTriggerEnter(collider);
		}

		private Vector3 ArrayToVector(float[] array)
		{
			// Expects at least three elements; a shorter array throws IndexOutOfRangeException.
			return new Vector3(array[0], array[1], array[2]);
		}

		private float[] VectorToArray(Vector3 vector)
		{
			return new float[] { vector.x, vector.y, vector.z };
		}

		private Quaternion ArrayToQuaternion(float[] array)
		{
			return new Quaternion(array[0], array[1], array[2], array[3]);
		}

		private float[] QuaternionToArray(Quaternion quaternion)
		{
			return new float[] { quaternion[0], quaternion[1], quaternion[2], quaternion[3] };
		}
	}
}
