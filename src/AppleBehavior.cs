using System . Collections;
using UnityEngine;

[System.Serializable]
public class AppleBehavior : MonoBehaviour
{
	public GameObject score;

	public GameObject levelLord;

	public GameObject tail;

	public GameObject player;

	public bool eaten;

	public virtual void Start ()
	{
		score = GameObject . FindGameObjectWithTag ("Score");
		levelLord = GameObject . FindGameObjectWithTag ("Level");
		tail = GameObject . FindGameObjectWithTag ("Tail");
	}
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other . CompareTag ("Player") && ! eaten) {
			// Entering the trigger scores and grows the tail at once, once per apple; leaving it
			// spawns the next apple.
			eaten = true;
			score . SendMessage ("apple");
			tail . SendMessage ("Lengthen");
		}
	}
	public virtual void OnTriggerStay (Collider other)
	{
		if (other . CompareTag ("Player")) {
			audio . pitch = Random . Range (0.7f, 2.5f);
			audio . Play ();
		}
	}
	public virtual void OnTriggerExit (Collider other)
	{
		// Any collider leaving destroys the apple, but only the player leaving spawns a
		// replacement.
		if (other . CompareTag ("Player")) levelLord . SendMessage ("AppleSpawn");
		GameObject . Destroy (gameObject);
	}
	/// <summary>
	/// Called by the head when a turn starts within 0.4 of the apple, so an apple eaten mid-turn
	/// still counts; one the trigger has already counted is only replaced.
	/// </summary>
	public virtual IEnumerator Gotcha ()
	{
		if (! eaten) {
			score . SendMessage ("apple");
			tail . SendMessage ("Lengthen");
		}
		eaten = true;
		audio . pitch = Random . Range (0.7f, 2.5f);
		audio . Play ();
		levelLord . SendMessage ("AppleSpawn");
		// The short delay lets the sound start before the object is destroyed.
		yield return new WaitForSeconds(0.2f);
		GameObject . Destroy (gameObject);
	}
}
