/*
 * Every quarter second, plays its clip at a random pitch; Mute toggles the sound.
 */
using UnityEngine;

[System.Serializable]
public class Musak : MonoBehaviour
{
	public virtual void Start ()
	{
		InvokeRepeating ("dowop", 0, .25f);
	}
	public virtual void dowop ()
	{
		// Integer division yields 0 to 9, so the pitch is 0.75, 1.75, up to 9.75.
		audio . pitch = .75f + Random . Range (0, 100) / 10;
		// Skips a beat when the roll is 1, on average one time in five.
		if (Random . Range (0, 5) != 1) audio . Play ();
	}
	public virtual void Update ()
	{
		if (Input . GetButtonDown ("Mute")) audio . mute = ! audio . mute;
	}
}
