/*
 * Accepts 2D collisions on its object but does nothing when they happen.
 */
using UnityEngine;

public class Box : MonoBehaviour 
{
	void OnCollisionEnter2D(Collision2D colObj)
	{
	}
}
