using UnityEngine;

public class LeftCastle : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col)
	{
		// A ball entering this trigger scores for the right side.
		if (col.gameObject.tag == "ball") {
			SingletonComponent <Controller>.Instance.RightScores ();
		}
	}

}
