/*
 * Each toggle message flips whether this object's GUI text is shown.
 */
using UnityEngine;

[System.Serializable]
public class MainScreenOn : MonoBehaviour
{
	public virtual void toggle ()
	{
		guiText . enabled = ! guiText . enabled;
	}
}
