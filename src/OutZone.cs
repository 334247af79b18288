using UnityEngine;

public class OutZone : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col)
	{
		// A ball entering this trigger is out: no point.
		if (col.gameObject.tag == "ball") {
			SingletonComponent <Controller>.Instance.Out ();
		}
	}

}
