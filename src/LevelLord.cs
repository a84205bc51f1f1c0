using UnityEngine;

[System.Serializable]
public class LevelLord : MonoBehaviour
{
	public int size;

	public GameObject block;

	public GameObject apple;
	public virtual void Start ()
	{
		// Blocks sit 2 units apart, so size 3 fills 0 to 4 on each axis.
		for (int i = 0; i < size; ++i) for (int j = 0; j < size; ++j) for (int k = 0; k < size; ++k) {
					GameObject tempBlock = (GameObject)Instantiate (block, new Vector3 (2 * i, 2 * j, 2 * k), Quaternion . identity);
					tempBlock . transform . parent = gameObject . transform;
				}
	}
	public virtual void AppleSpawn ()
	{
		// An apple appears on a random level block, never on the tail, whose blocks are moved under it.
		Instantiate (apple, transform . GetChild (Random . Range (0, transform . childCount)) . position, Quaternion . identity);
	}
}
