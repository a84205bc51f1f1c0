/*
 * Every half second, plays its clip at a climbing pitch; Mute toggles the sound.
 */
using UnityEngine;

[System.Serializable]
public class Musak1 : MonoBehaviour
{
	public virtual void Start ()
	{
		InvokeRepeating ("dowop", 0, .5f);
	}
	public virtual void dowop ()
	{
		// The pitch rises by 0.3 each beat, for example 0.5, 0.8 and on to about 6.2, then drops
		// back to 0.5.
		if (audio . pitch > 6f) audio . pitch = 0.5f; else audio . pitch = audio . pitch + .3f;
		audio . Play ();
	}
	public virtual void Update ()
	{
		if (Input . GetButtonDown ("Mute")) audio . mute = ! audio . mute;
	}
}
