using UnityEngine;

public static class UtilMethods
{
    public static bool checkTag(GameObject obj, string tag)
    {
        return obj.tag == tag;
    }

    // angle in radians of the line from b to a
    public static float getAngle(Vector3 a, Vector3 b)
    {
        return Mathf.Atan2(a.y - b.y, a.x - b.x);
    }
}
