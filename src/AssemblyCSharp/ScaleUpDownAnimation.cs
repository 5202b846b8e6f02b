/*
 * Pulses an object by moving its x and y scale between 1.0 and 1.1 each frame, starting from its
 * initial y scale and shrinking first. intensity is the change per second, so at 0.5 each
 * half-cycle takes 0.2 s.
 */
using UnityEngine;

public class ScaleUpDownAnimation : MonoBehaviour
{

    // Use this for initialization
    float scale;
    float offset = -1;
    public float intensity = 0.5f;
    void Start()
    {
        scale = transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        scale = scale + offset * intensity * Time.deltaTime;
        if (scale > 1.1f)
        {
            scale = 1.1f;
            offset = -1;

        }
        else if (scale < 1.0f)
        {
            scale = 1.0f;
            offset = 1;
        }
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }
}
