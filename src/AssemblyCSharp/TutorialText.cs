/*
 * Gives a TextMesh a typing effect. At Start it takes the mesh's text and clears it, then a
 * coroutine adds one character at a time, spreading the whole string over time seconds.
 */
using UnityEngine;
using System.Collections;

public class TutorialText : MonoBehaviour {

    public float time;
	// Use this for initialization
	void Start () 
    {
        
        TextMesh myText = gameObject.GetComponent<TextMesh>();
        string tempStr = myText.text;
        myText.text = string.Empty;
        AnimateTextString(myText, tempStr, time);
	}

    public void AnimateTextString(TextMesh txt, string text, float time)
    {
        StartCoroutine(animateTextCoroutine(txt, text, time));
    }

    IEnumerator animateTextCoroutine(TextMesh txt, string text, float time)
    {
        //type animation
        float interval = time / text.Length;

        txt.text = string.Empty;
        // The interval is time divided by length, so 2 s over 20 characters shows one every 0.1 s.
        // An empty string skips the loop and leaves the mesh empty.
        for (int i = 0; i < text.Length; ++i)
        {
            txt.text += text[i];
            yield return new WaitForSeconds(interval);
        }
        txt.text = text;

    }
	
}
