/*
 * Destroys its GameObject lifetime seconds after it wakes; lifetime is set in the Inspector.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	
	public float lifetime;
	
	void Awake () {
		Destroy (gameObject, lifetime);
	}
	
}
