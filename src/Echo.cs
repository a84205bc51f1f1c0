/*
 * Applies any material it is sent, so a block's echo broadcast also recolours its children.
 */
using UnityEngine;

[System.Serializable]
public class Echo : MonoBehaviour
{
	public virtual void echo (Material m)
	{
		renderer . sharedMaterial = m;
	}
}
