/*
 * Moves the head forward along its local −z and reads the direction keys. A turn is queued in
 * toTurn and starts only when the head sits within 0.1 of whole coordinates on every axis. Update
 * snaps the position there and may credit a nearby apple. FixedUpdate then rotates in steps until
 * the heading is axis-aligned again, and the collider stays off in between. Positions that leave
 * the play box wrap to the other side.
 */
using UnityEngine;

[System.Serializable]
public class HeadBehavior : MonoBehaviour
{
	public float speed;

	public int size;

	public bool turning;

	public int turnX;

	public int turnY;

	public Collider col;

	public bool toTurn;

	public bool paused;

	public GameObject apple;

	public int internalTurnX;

	public int internalTurnY;
	public virtual void Update ()
	{
		// Looked up every frame because an eaten apple is destroyed and LevelLord spawns a new
		// one.
		apple = GameObject . FindGameObjectWithTag ("Apple");
		if (Input . GetButtonDown ("Pause")) {
			paused = ! paused;
			// A time scale of 0 stops movement through deltaTime and halts the FixedUpdate
			// rotation, but key presses are still read.
			if (paused) Time . timeScale = 0; else Time . timeScale = 1;
		}
		if (! turning && ! paused) transform . Translate (0, 0, -speed * Time . deltaTime, Space . Self);
		// Presses are ignored mid-turn; if several arrive in one frame, the branch tested last
		// wins, so Right beats Left, Down and Up.
		if (Input . GetButtonDown ("Up") && ! turning) {
			turnX = 90;
			turnY = 0;
			toTurn = true;
		}
		if (Input . GetButtonDown ("Down") && ! turning) {
			turnX = -90;
			turnY = 0;
			toTurn = true;
		}
		if (Input . GetButtonDown ("Left") && ! turning) {
			turnX = 0;
			turnY = -90;
			toTurn = true;
		}
		if (Input . GetButtonDown ("Right") && ! turning) {
			turnX = 0;
			turnY = 90;
			toTurn = true;
		}
		// The fractional part must be under 0.1 or over 0.9 on x, y and z alike. For example, x =
		// 2.95 passes and is rounded to 3 below, so the turn starts exactly on the grid.
		if (toTurn) if (transform . position . x - Mathf . Floor (transform . position . x) < 0.1f || transform . position . x - Mathf . Floor (transform . position . x) > 0.9f) if (transform . position . y - Mathf . Floor (transform . position . y) < 0.1f || transform . position . y - Mathf . Floor (transform . position . y) > 0.9f) if (transform . position . z - Mathf . Floor (transform . position . z) < 0.1f || transform . position . z - Mathf . Floor (transform . position . z) > 0.9f) {
						turning = true;
						col . enabled = false;
						internalTurnX = turnX;
						internalTurnY = turnY;
						// Gotcha lets the apple count even though the collider is about to be
						// switched off.
						if (Vector3 . Distance (gameObject . transform . position, apple . transform . position) < 0.4f) apple . SendMessage ("Gotcha");
						toTurn = false;
						transform . position = new Vector3 (Mathf . Round (transform . position . x), Mathf . Round (transform . position . y), Mathf . Round (transform . position . z));
					}
		// Wraps by size, or by size − 1 while turning; with size 5, z = 5.02 becomes 0.02. The
		// upper bounds z, y and x are checked before the lower ones.
		if (transform . position . z >= 5) if (! turning) transform . position = new Vector3 (transform . position . x, transform . position . y, transform . position . z - size); else transform . position = new Vector3 (transform . position . x, transform . position . y, transform . position . z - (size - 1));
		if (transform . position . y >= 5) if (! turning) transform . position = new Vector3 (transform . position . x, transform . position . y - size, transform . position . z); else transform . position = new Vector3 (transform . position . x, transform . position . y - (size - 1), transform . position . z);
		if (transform . position . x >= 5) if (! turning) transform . position = new Vector3 (transform . position . x - size, transform . position . y, transform . position . z); else transform . position = new Vector3 (transform . position . x - (size - 1), transform . position . y, transform . position . z);
		if (transform . position . z <= -1) if (! turning) transform . position = new Vector3 (transform . position . x, transform . position . y, transform . position . z + size); else transform . position = new Vector3 (transform . position . x, transform . position . y, transform . position . z + (size - 1));
		if (transform . position . y <= -1) if (! turning) transform . position = new Vector3 (transform . position . x, transform . position . y + size, transform . position . z); else transform . position = new Vector3 (transform . position . x, transform . position . y + (size - 1), transform . position . z);
		if (transform . position . x <= -1) if (! turning) transform . position = new Vector3 (transform . position . x + size, transform . position . y, transform . position . z); else transform . position = new Vector3 (transform . position . x + (size - 1), transform . position . y, transform . position . z);
	}
	public virtual void FixedUpdate ()
	{
		if (turning) {
			// Integer division gives 9 degrees per fixed step, so a ±90 turn takes 10 steps.
			transform . Rotate (internalTurnX / 10, internalTurnY / 10, 0);
			toTurn = false;
			// The turn ends once both rounded Euler angles are multiples of 90, and the collider
			// is re-enabled then.
			if (Mathf . Round (transform . rotation . eulerAngles . x) % 90 == 0) if (Mathf . Round (transform . rotation . eulerAngles . y) % 90 == 0) {
						turning = false;
						col . enabled = true;
					}
		}
	}
}
