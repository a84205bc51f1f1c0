/*
 * Any key press resets and shows the persistent score, then loads scene 1.
 */
using UnityEngine;

[System.Serializable]
public class ADVANCE : MonoBehaviour
{
	public virtual void Update ()
	{
		if (Input . anyKey) {
			GameObject . FindGameObjectWithTag ("Score") . SendMessage ("Enable");
			Application . LoadLevel (1);
		}
	}
}
