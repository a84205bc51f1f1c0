using UnityEngine;

/// <summary>
/// After half a second, and every half second from then on, hides the object at zero scale with
/// 3-in-10 odds and otherwise restores full scale.
/// </summary>
[System.Serializable]
public class titleScreenAnimBlink : MonoBehaviour
{
	public virtual void Start ()
	{
		InvokeRepeating ("blink", .5f, .5f);
	}
	public virtual void blink ()
	{
		if (Random . Range (0, 10) < 3) transform . localScale = new Vector3 (0, 0, 0); else transform . localScale = new Vector3 (1, 1, 1);
	}
}
