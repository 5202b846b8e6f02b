/*
 * Rises at riseSpeed units per second, but only once something has been made its child.
 */
using UnityEngine;

public class Ballon : MonoBehaviour
{
    public float riseSpeed = 50;

    void Update()
    {
        if (transform.childCount > 0)
        {
            transform.position += Vector3.up * riseSpeed * Time.deltaTime;
        }
    }
}
