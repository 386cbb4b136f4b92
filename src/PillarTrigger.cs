/*
 * Forwards this collider's trigger entries to the assigned pillar end-game trigger.
 */
using WorldCup;
using UnityEngine;

public class PillarTrigger : MonoBehaviour
{
	[SerializeField]
	private PillarEndGameTrigger _trigger;

	private void OnTriggerEnter(Collider collider)
	{
		_trigger.OnTriggerEnter(collider);
	}
}
