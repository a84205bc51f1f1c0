/*
 * The score object persists across scene loads: Enable shows the title and resets the score to 0,
 * each apple adds 100, and die passes the total to Board on the Level-tagged object.
 */
using UnityEngine;

[System.Serializable]
public class Score : MonoBehaviour
{
	public GUIText title;

	public int score;
	public virtual void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}
	public virtual void Enable ()
	{
		title . enabled = true;
		score = 0;
		guiText . text = string . Empty + score;
	}
	public virtual void apple ()
	{
		score = score + 100;
		guiText . text = string . Empty + score;
	}
	public virtual void die ()
	{
		GameObject . FindGameObjectWithTag ("Level") . SendMessage ("Board", score);
		title . enabled = false;
	}
}
