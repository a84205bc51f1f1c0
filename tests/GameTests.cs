/*
 * Drives the game from outside, as the console host does: each test rebuilds a level through
 * Program.Load or Play, runs frames of 0.02 s with buttons pressed, then finds objects in
 * Engine.live by name or tag and checks their positions, parents, scores, texts and music.
 * Program.Load resets the engine's static state first, so each test starts afresh. Until advances
 * one frame at a time while a condition is false, and later asserts catch any condition that never
 * came.
 */
using System;
using System . Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	static GameObject Find (string name) { return Engine . live . Find (o => o . name == name); }
	static T Get<T> (string tag) where T : Component { return GameObject . FindGameObjectWithTag (tag) . GetComponent<T> (); }
	static Vector3 [] Spots (Transform t) { return Enumerable . Range (0, t . childCount) . Select (i => t . GetChild (i) . position) . ToArray (); }
	/// <summary>
	/// Gives up silently after 1000 frames, 20 s of unscaled time.
	/// </summary>
	static void Until (Func<bool> done) { for (int i = 0; i < 1000 && ! done (); i++) Engine . Run (1); }

	// A key on the title starts the game, as a player does.
	static HeadBehavior Play ()
	{
		Program . Load (0);
		// Run clears the buttons at each frame's end, so "x" is held only in the first of the two
		// frames.
		Engine . Run (2, "x");
		return Get<HeadBehavior> ("Player");
	}

	// Going straight, the head runs into its own tail after one wrap.
	static void GameOver ()
	{
		Until (() => Find ("Board") != null);
		Engine . Run (1);
	}

	static float Sway (string name)
	{
		float y = Find (name) . transform . rotation . eulerAngles . y;
		// Maps 0..360 onto -180..180, so 320 becomes -40.
		return y > 180 ? y - 360 : y;
	}

	[Fact]
	public void TitleSwaysBlinksAndToggles ()
	{
		Program . Load (0);
		bool [] scales = new bool [2];
		// 1500 frames are 30 s.
		for (int i = 1; i <= 1500; i++) {
			Engine . Run (1);
			Assert . InRange (Sway ("Sway 0"), -40.01f, 40.01f);
			// The two sways mirror each other, so their angles sum to 0 within two decimals.
			Assert . Equal (0, Sway ("Sway 0") + Sway ("Sway 1"), 2);
			// Frame 150 is 3 s in, where Sway 0 should be at its 40-degree peak.
			if (i == 150) Assert . Equal (40, Sway ("Sway 0"), 1);
			float scale = Find ("Blink") . transform . localScale . x;
			Assert . True (scale == 0 || scale == 1);
			// The scale is 0 or 1, so it indexes the flags; both set means the blink showed both
			// states.
			scales [(int) scale] = true;
		}
		Assert . All (scales, Assert . True);
		GUIText title = Find ("Title") . GetComponent<GUIText> ();
		title . gameObject . SendMessage ("toggle");
		Assert . False (title . enabled);
	}

	[Fact]
	public void AnyKeyStartsTheGameAtZero ()
	{
		Program . Load (0);
		Engine . Run (1);
		Score score = Get<Score> ("Score");
		// A nonzero score, so the check below shows that starting the game resets it.
		score . score = 500;
		Assert . False (score . title . enabled);
		Engine . Run (2, "x");
		Assert . NotNull (Find ("Head"));
		// The same Score object survives the level load.
		Assert . Same (score, Get<Score> ("Score"));
		Assert . Equal ("0", score . guiText . text);
		Assert . True (score . title . enabled);
	}

	[Fact]
	public void LevelIs27BlocksInAHollowShell ()
	{
		Play ();
		Vector3 [] blocks = Spots (Find ("Level") . transform), shell = Spots (Find ("Shell") . transform);
		Assert . Equal (27, blocks . Distinct () . Count ());
		Assert . All (blocks, p => Assert . True (new [] { p . x, p . y, p . z } . All (c => c == 0 || c == 2 || c == 4)));
		// None of the 702 shell spots lies inside the 0..4 cube.
		Assert . Equal (702, shell . Distinct () . Count ());
		Assert . DoesNotContain (shell, p => new [] { p . x, p . y, p . z } . All (c => c >= 0 && c <= 4));
	}

	[Fact]
	public void HeadMovesWaitsTurnsAndWraps ()
	{
		HeadBehavior head = Play ();
		Transform t = head . transform;
		Engine . Run (5);
		Assert . Equal (4, t . position . x);
		// 4 - 3.52 = 0.48, six frames of 0.08 along -z.
		Assert . Equal (3.52f, t . position . z, 3);
		Engine . Run (1, "Right");
		// The turn is only queued; it waits until the head reaches the grid.
		Assert . True (head . toTurn && ! head . turning);
		Until (() => head . turning);
		// The head snaps to the grid spot (4, 4, 3) as the turn starts.
		Assert . Equal (new Vector3 (4, 4, 3), t . position);
		Assert . False (head . col . enabled);
		Engine . Run (1);
		// 9 degrees a frame, so the 90-degree turn takes ten frames: this one, eight more while
		// still turning, then one that ends it.
		Assert . Equal (9, t . rotation . eulerAngles . y, 2);
		Engine . Run (8);
		Assert . True (head . turning);
		Engine . Run (1);
		Assert . False (head . turning);
		Assert . True (head . col . enabled);
		// Then down, along -y, past the bottom edge.
		Engine . Run (1, "Down");
		Until (() => head . turning);
		Assert . Equal (new Vector3 (3, 4, 3), t . position);
		Engine . Run (10);
		Assert . False (head . turning);
		Until (() => t . position . y > 4.5f);
		// Leaving the cube below, the head reappears near the top, so the first frame above 4.5
		// finds y between 4.9 and 5.
		Assert . InRange (t . position . y, 4.9f, 5);
	}

	[Fact]
	public void PauseStopsTheHeadAndTime ()
	{
		HeadBehavior head = Play ();
		Engine . Run (1, "Pause");
		Vector3 at = head . transform . position;
		float time = Time . time;
		Engine . Run (10);
		Assert . Equal (at, head . transform . position);
		// With timeScale 0, deltaTime is 0 and Time.time stays put.
		Assert . Equal (time, Time . time);
		// Pause in the first of two frames unpauses, and the second frame moves the head again.
		Engine . Run (2, "Pause");
		Assert . NotEqual (at, head . transform . position);
	}

	[Fact]
	public void LeftBlocksBecomeTailUntilTheTailIsLonger ()
	{
		Play ();
		Transform tail = Find ("Tail") . transform, level = Find ("Level") . transform;
		// The level block at the head's start.
		Transform first = Enumerable . Range (0, 27) . Select (level . GetChild) . Single (b => b . position . Equals (new Vector3 (4, 4, 4)));
		CoreBlockBehavior block = first . gameObject . GetComponent<CoreBlockBehavior> ();
		Until (() => tail . childCount == 1);
		Assert . Same (tail, first . parent);
		// The first block to become tail gets number 0.
		Assert . Equal (0, block . number);
		Assert . Same (block . Snake, block . renderer . sharedMaterial);
		// The block's Inner child takes the Snake material too.
		Assert . Same (block . Snake, first . GetChild (0) . renderer . sharedMaterial);
		Until (() => first . parent == level);
		// The block goes back to the level once the tail holds two blocks, and both take back
		// their starting material.
		Assert . Equal (2, tail . childCount);
		Assert . Same (block . startMat, block . renderer . sharedMaterial);
		Assert . Same (block . startMat, first . GetChild (0) . renderer . sharedMaterial);
	}

	// Turns right at z 2, then heads along -x into the first apple at (2, 4, 2).
	static HeadBehavior IntoTheApple ()
	{
		HeadBehavior head = Play ();
		Until (() => head . transform . position . z < 2.5f);
		Engine . Run (1, "Right");
		Until (() => Get<Score> ("Score") . score > 0);
		return head;
	}

	[Fact]
	public void AnAppleScoresLengthensAndRespawns ()
	{
		IntoTheApple ();
		GameObject apple = Find ("Apple");
		Assert . Equal ("100", Get<Score> ("Score") . guiText . text);
		Assert . Equal (3, Get<TailBehavior> ("Tail") . length);
		Until (() => ! Engine . live . Contains (apple));
		// The respawned apple sits on one of the level's block spots.
		Assert . Contains (Find ("Apple") . transform . position, Spots (Find ("Level") . transform));
		// A turn started within 0.4 of an apple replaces it, and counts it only once, unless the next one lands under the head.
		HeadBehavior head = IntoTheApple ();
		apple = Find ("Apple");
		Engine . Run (1, "Up");
		Until (() => head . turning);
		// While the turn runs, the old and the new apple are both live.
		Assert . Equal (2, Engine . live . Count (o => o . tag == "Apple"));
		Engine . Run (11);
		Assert . DoesNotContain (apple, Engine . live);
		// under is 1 when the new apple lands at (2, 4, 2), under the head, which then scores it
		// too.
		int under = Find ("Apple") . transform . position . Equals (new Vector3 (2, 4, 2)) ? 1 : 0;
		Assert . Equal (100 + 100 * under, Get<Score> ("Score") . score);
		Assert . Equal (3 + under, Get<TailBehavior> ("Tail") . length);
	}

	[Fact]
	public void RunningIntoTheTailShowsTheScore ()
	{
		Play ();
		Get<Score> ("Score") . score = 300;
		GameOver ();
		Assert . Equal ("YOUR SCORE:\n300", Find ("Board") . GetComponent<GUIText> () . text);
		Assert . False (Get<Score> ("Score") . title . enabled);
	}

	[Fact]
	public void AnyKeyOnTheEndScreenRestartsAtZero ()
	{
		Play ();
		GameOver ();
		Get<Score> ("Score") . score = 300;
		Engine . Run (2, "x");
		Assert . NotNull (Find ("Head"));
		Assert . Equal (0, Get<Score> ("Score") . score);
	}

	static AudioSource Music () { return Find ("Music") . GetComponent<AudioSource> (); }

	[Fact]
	public void MusicFollowsItsPitchesAndMutes ()
	{
		Program . Load (0);
		AudioSource music = Music ();
		// It passes 6 after 17 steps of half a second.
		for (float last = 1; Time . time < 10; last = music . pitch) {
			Engine . Run (1);
			if (music . pitch != last) Assert . Equal (last > 6 ? .5f : last + .3f, music . pitch, 4);
		}
		Engine . Run (1, "Mute");
		Assert . True (music . mute);
		Engine . Run (1);
		for (int i = 0; i < 50; i++) {
			Engine . Run (1);
			float step = Music () . pitch - .75f;
			// The game music's pitch is always 0.75 plus a whole number.
			Assert . Equal (Math . Round (step), step, 4);
		}
		Engine . Run (1, "Mute");
		Assert . True (Music () . mute);
		GameOver ();
		for (int i = 0; i < 50; i++) {
			Engine . Run (1);
			// The end screen's music switches only between 0.5 and 0.8.
			Assert . Contains (Music () . pitch, new [] { .5f, .8f });
		}
		// Fetched again because the end screen built a new Music object.
		music = Music ();
		Engine . Run (1, "Mute");
		Assert . True (music . mute);
	}

	[Fact]
	public void DupeMovesForwardAndGoesAfterHalfASecond ()
	{
		Play ();
		GameObject dupe = Find ("Dupe");
		Engine . Run (20);
		// 21 frames of 0.08: the second frame of Play plus these 20.
		Assert . Equal (4 - 21 * .08f, dupe . transform . position . z, 3);
		Engine . Run (10);
		Assert . DoesNotContain (dupe, Engine . live);
	}

	[Fact]
	public void SegmentsApplesAndWrapsFollowTheirRules ()
	{
		// A segment whose number doesn't match stays on Leave.
		HeadBehavior head = Play ();
		TailBehavior tail = Get<TailBehavior> ("Tail");
		Until (() => tail . transform . childCount == 1);
		// 5 doesn't match the segment's number 0.
		tail . BroadcastMessage ("Leave", 5);
		Assert . Equal (1, tail . transform . childCount);
		// Only the player leaving an apple spawns a new one.
		GameObject apple = Find ("Apple"), other = new GameObject ("Other");
		other . AddComponent<Collider> ();
		other . transform . position = apple . transform . position;
		Engine . Run (1);
		other . transform . position = new Vector3 (9, 9, 9);
		Engine . Run (1);
		// After the other collider enters and leaves the apple, no object tagged Apple is left, so
		// its leaving spawned none.
		Assert . Null (GameObject . FindGameObjectWithTag ("Apple"));
		// Mid-turn the wrap jumps size - 1.
		head . turning = true;
		head . internalTurnY = 90;
		head . transform . position = new Vector3 (4, 4, -1.5f);
		Engine . Run (1);
		// head.size is 6, so the wrap adds 5: -1.5 + 5 = 3.5.
		Assert . Equal (3.5f, head . transform . position . z);
	}
}
