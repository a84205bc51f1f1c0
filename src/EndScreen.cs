/*
 * On start, asks the persistent score object to report, and shows whatever score reaches Board.
 */
using UnityEngine;

[System.Serializable]
public class EndScreen : MonoBehaviour
{
	public virtual void Start ()
	{
		GameObject . FindGameObjectWithTag ("Score") . SendMessage ("die");
	}
	public virtual void Board (int score)
	{
		guiText . text = "YOUR SCORE:" + "\n" + score;
	}
}
