/*
 * Every quarter second, plays its clip at pitch 0.5 or 0.8, mostly alternating; Mute toggles the
 * sound.
 */
using UnityEngine;

[System.Serializable]
public class Musak2 : MonoBehaviour
{
	public bool a;
	public virtual void Start ()
	{
		InvokeRepeating ("dowop", 0, .25f);
	}
	public virtual void dowop ()
	{
		if (a) audio . pitch = .5f; else audio . pitch = .8f;
		audio . Play ();
		// The roll is an integer from 0 to 3, so 0, 1 and 2 flip the pitch: three chances in four.
		if (Random . Range (0, 4) < 2.5f) a = ! a;
	}
	public virtual void Update ()
	{
		if (Input . GetButtonDown ("Mute")) audio . mute = ! audio . mute;
	}
}
