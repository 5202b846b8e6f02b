/*
 * Explodes every enemy-tagged object whose Enemy component is still alive; tagged objects without
 * an Enemy component are skipped.
 */
using UnityEngine;

public class AirstrikeScript : MonoBehaviour
{
    public void launchStrike()
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("enemy"))
        {
            Enemy enemy = obj.GetComponent<Enemy>();
            if (enemy != null && enemy.isAlive)
            {
                enemy.explode();
            }
        }
    }
}
