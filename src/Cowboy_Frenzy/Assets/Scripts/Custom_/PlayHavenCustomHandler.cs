/*
 * Logs the game launch, then after 0.02 seconds loads the MainMenu scene additively over this one.
 */
using UnityEngine;

public class PlayHavenCustomHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("********************GAME LAUNCH******************");
		Invoke ("CustomLoad", 0.02F);
	}
	
	public void CustomLoad()
	{
		Application.LoadLevelAdditive ("MainMenu");
	}
}
