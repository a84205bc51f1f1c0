// The start: does the host's part on the engine stand-in. It builds the three levels (0 title, 1 game, 2 end)
// from src/'s classes, loads the title, and runs frames with the buttons typed on standard input.
using System;
using System . Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		// Loading the title before the first line is read means the first frame already has a
		// scene to run.
		Load (0);
		for (string line; (line = Console . ReadLine ()) != null;) {
			// Buttons pressed in the first frame, then the number of frames (1 when none is given).
			string [] words = line . Split (' ', StringSplitOptions . RemoveEmptyEntries);
			int frames;
			// The last word counts as a frame count when it parses as an integer, so "Right 5"
			// presses Right in the first of 5 frames, "7" runs 7 frames with no button, and an
			// empty line runs 1 frame with no button; a button named by a bare number can't be
			// given last.
			if (words . Length > 0 && int . TryParse (words [^1], out frames)) words = words [..^1]; else frames = 1;
			Engine . Run (frames, words);
			// Only root objects are printed; their children show up only in the child count.
			foreach (GameObject o in Engine . live . Where (o => o . transform . parent == null)) {
				GUIText text = o . GetComponent<GUIText> ();
				AudioSource audio = o . GetComponent<AudioSource> ();
				Console . WriteLine (o . name + " " + V (o . transform . position) + " " + V (o . transform . rotation . eulerAngles) + " " + V (o . transform . localScale) + " " + o . transform . childCount
					+ (text != null && text . enabled ? " \"" + text . text ?. Replace ("\n", " ") + "\"" : "")
					+ (audio != null ? " pitch " + audio . pitch + " plays " + audio . plays + " mute " + audio . mute : ""));
			}
		}
	}

	/// <summary>
	/// At most two decimals, so 3.52 prints as 3.52 and 4 as 4.
	/// </summary>
	static string V (Vector3 v) { return $"({v . x:0.##}, {v . y:0.##}, {v . z:0.##})"; }

	// Starts the engine afresh on one level.
	public static void Load (int level)
	{
		Engine . Reset ();
		// The array index is the number Application.LoadLevel uses: 0 builds the title, 1 the
		// game, 2 the end screen.
		Engine . levels = new Action [] { Title, Game, End };
		Engine . levels [level] ();
	}

	static T Add<T> (string name, string tag = null) where T : Component, new ()
	{
		// The initializer sets the tag before AddComponent, so the new component's Awake already
		// sees it.
		return new GameObject (name) { tag = tag } . AddComponent<T> ();
	}

	static void Music<T> () where T : Component, new ()
	{
		// The AudioSource goes on first, so the behaviour added after it reaches it through audio
		// even in its Awake.
		Add<AudioSource> ("Music") . gameObject . AddComponent<T> ();
	}

	static void Title ()
	{
		Score score = Add<Score> ("Score", "Score");
		score . gameObject . AddComponent<GUIText> ();
		score . title = Add<GUIText> ("Score title");
		score . title . text = "SCORE";
		score . title . enabled = false;
		// Engine keeps a level-load survivor's whole subtree (Kept walks up parents), so the
		// parent link lets the hidden title share the Score object's fate.
		score . title . transform . parent = score . transform;
		Add<titleScreenAnim0> ("Sway 0");
		Add<titleScreenAnim1> ("Sway 1");
		Add<titleScreenAnimBlink> ("Blink");
		GUIText title = Add<GUIText> ("Title");
		title . text = "PRESS ANY KEY";
		title . gameObject . AddComponent<MainScreenOn> ();
		Add<ADVANCE> ("Advance");
		Music<Musak1> ();
	}

	static void Game ()
	{
		// A prefab: it gets no Awake, frames or triggers and isn't found by tag; each Instantiate
		// copies its components and children and only then sends Awake.
		GameObject block = new GameObject ("Block", true);
		block . AddComponent<Renderer> () . sharedMaterial = new Material ("Block");
		block . AddComponent<Collider> ();
		block . AddComponent<CoreBlockBehavior> () . Snake = new Material ("Snake");
		block . transform . localScale = new Vector3 (2, 2, 2);
		GameObject inner = new GameObject ("Inner", true);
		inner . AddComponent<Renderer> ();
		inner . AddComponent<Echo> ();
		// Copy places each child at the same offset from the copy as from the original.
		inner . transform . parent = block . transform;
		// Copy keeps the tag, so each copied apple is found by the tag "Apple" while the prefab
		// itself never is.
		GameObject apple = new GameObject ("Apple", true) { tag = "Apple" };
		apple . AddComponent<AppleBehavior> ();
		apple . AddComponent<Collider> ();
		apple . AddComponent<AudioSource> ();
		LevelLord level = Add<LevelLord> ("Level", "Level");
		// The tests expect 27 blocks at coordinates 0, 2 and 4.
		level . size = 3;
		level . block = block;
		level . apple = apple;
		ExtempLord shell = Add<ExtempLord> ("Shell");
		shell . size = 3;
		shell . block = new GameObject ("Shell block", true);
		shell . block . AddComponent<Renderer> ();
		Add<TailBehavior> ("Tail", "Tail");
		HeadBehavior head = Add<HeadBehavior> ("Head", "Player");
		head . speed = 4;
		head . size = 6;
		head . col = head . gameObject . AddComponent<Collider> ();
		// Starts on the block at (4, 4, 4), at half a block's size.
		head . transform . position = new Vector3 (4, 4, 4);
		head . transform . localScale = new Vector3 (.5f, .5f, .5f);
		// The first apple, which the tests steer into by turning right at z 2.
		GameObject . Instantiate (apple, new Vector3 (2, 4, 2), Quaternion . identity);
		TempDupeBehavior dupe = Add<TempDupeBehavior> ("Dupe");
		// Same start and speed as the head; at 4 a second and 0.02 s a frame that is 0.08 a frame.
		dupe . speed = head . speed;
		dupe . transform . position = head . transform . position;
		Music<Musak> ();
	}

	static void End ()
	{
		Add<GUIText> ("Board", "Level") . gameObject . AddComponent<EndScreen> ();
		Add<ADVANCE> ("Advance");
		Music<Musak2> ();
	}
}
