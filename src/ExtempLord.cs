/*
 * Builds a hollow shell of blocks, spaced 2 apart and parented here, out of a grid of 3·size cells
 * per side.
 */
using UnityEngine;

[System.Serializable]
public class ExtempLord : MonoBehaviour
{
	public int size;

	public GameObject block;
	public virtual void Start ()
	{
		// A cell is kept only if at least one index lies outside the middle band; for example,
		// size 1 gives 27 cells minus 1 = 26 blocks.
		for (int i = 0; i < size * 3; ++i) for (int j = 0; j < size * 3; ++j) for (int k = 0; k < size * 3; ++k) if (i < size || i >= size * 2 || j < size || j >= size * 2 || k < size || k >= size * 2) {
						GameObject tempBlock = (GameObject)Instantiate (block, new Vector3 (-size * 2 + 2 * i, -size * 2 + 2 * j, -size * 2 + 2 * k), Quaternion . identity);
						tempBlock . transform . parent = gameObject . transform;
					}
	}
}
