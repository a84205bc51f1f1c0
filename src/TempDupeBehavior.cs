/*
 * Moves along its local −z at speed, like the head, and destroys itself half a second after
 * starting.
 */
using System . Collections;
using UnityEngine;

[System.Serializable]
public class TempDupeBehavior : MonoBehaviour
{
	public float speed;
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(.5f);
		GameObject . Destroy (gameObject);
	}
	public virtual void Update ()
	{
		transform . Translate (0, 0, -speed * Time . deltaTime, Space . Self);
	}
}
