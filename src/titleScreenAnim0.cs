/*
 * Swings the y angle between −40 and 40 degrees over a six-second back-and-forth cycle.
 */
using UnityEngine;

[System.Serializable]
public class titleScreenAnim0 : MonoBehaviour
{
	public virtual void Update ()
	{
		transform . localEulerAngles = new Vector3 (0, Mathf . Lerp (-40, 40, Mathf . PingPong (Time . time / 3, 1)), 0);
	}
}
