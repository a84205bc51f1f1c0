/*
 * Mirrors titleScreenAnim0: 1 − t/3 starts it at 40 degrees, so it swings opposite.
 */
using UnityEngine;

[System.Serializable]
public class titleScreenAnim1 : MonoBehaviour
{
	public virtual void Update ()
	{
		transform . localEulerAngles = new Vector3 (0, Mathf . Lerp (-40, 40, Mathf . PingPong (1 - Time . time / 3, 1)), 0);
	}
}
