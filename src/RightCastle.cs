/*
 * Calls Controller's LeftScores when an object tagged "ball" enters this trigger.
 */
using UnityEngine;

public class RightCastle : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "ball") {
			SingletonComponent <Controller>.Instance.LeftScores ();
		}
	}

}
