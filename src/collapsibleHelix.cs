/*
 * On player contact, the piece unparents, falls under physics and is destroyed after five seconds.
 */
using UnityEngine;
public class collapsibleHelix : MonoBehaviour {
	private void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Player") {
			transform.parent = null;
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			Destroy(gameObject,5);
		}
	}
}
