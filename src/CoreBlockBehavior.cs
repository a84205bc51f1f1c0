/*
 * A level block turns into a tail segment once the head leaves it: it takes the snake material and
 * lines up with the head. It is numbered through the tail's iterate and reparented under the tail.
 * When a later Leave names its number, it restores its start material and returns to the level.
 * While it is tail, touching the head loads scene 2.
 */
using UnityEngine;

[System.Serializable]
public class CoreBlockBehavior : MonoBehaviour
{
	public Material Snake;

	public Material startMat;

	public GameObject tail;

	public GameObject level;

	public int number;

	private bool isTail;
	public virtual void Awake ()
	{
		// Kept so that Leave can restore the block's original look.
		startMat = renderer . sharedMaterial;
		tail = GameObject . FindGameObjectWithTag ("Tail");
		level = GameObject . FindGameObjectWithTag ("Level");
	}
	public virtual void OnTriggerExit (Collider other)
	{
		if (other . CompareTag ("Player")) {
			BroadcastMessage ("echo", Snake);
			renderer . sharedMaterial = Snake;
			transform . rotation = other . transform . rotation;
			transform . Rotate (0, -90, 0);
			tail . SendMessage ("iterate", gameObject);
			transform . parent = tail . transform;
			isTail = true;
		}
	}
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other . CompareTag ("Player") && isTail) Application . LoadLevel (2);
	}
	public virtual void Recieve (int segment)
	{
		number = segment;
	}
	public virtual void Leave (int segment)
	{
		if (number == segment) {
			renderer . sharedMaterial = startMat;
			BroadcastMessage ("echo", startMat);
			transform . parent = level . transform;
			isTail = false;
		}
	}
}
