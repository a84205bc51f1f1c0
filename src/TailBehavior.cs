/*
 * Numbers each new tail segment and releases old ones, so only the latest length segments remain.
 */
using UnityEngine;

[System.Serializable]
public class TailBehavior : MonoBehaviour
{
	public int count;

	public int length;
	public TailBehavior ()
	{
		length = 2;
	}
	public virtual void iterate (GameObject obj)
	{
		obj . SendMessage ("Recieve", count);
		// For example, with count 5 and length 2, segment 3 leaves, and segments 4 and the new 5
		// stay.
		BroadcastMessage ("Leave", count - length);
		count++;
	}
	public virtual void Lengthen ()
	{
		length++;
	}
}
