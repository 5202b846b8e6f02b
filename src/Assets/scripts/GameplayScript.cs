/*
 * Counts live enemies as enemy-tagged objects whose Enemy component is alive, skipping tagged
 * ragdoll parts. When a kill leaves none, OnEnemyKilled marks the level complete once and saves
 * the next level of the current episode as open.
 */
using UnityEngine;

public class GameplayScript : MonoBehaviour
{
    public HUDScript hud;
    public bool isLevelComplete;

    public int getTotalEnemies()
    {
        int count = 0;
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("enemy"))
        {
            Enemy enemy = obj.GetComponent<Enemy>();
            if (enemy != null && enemy.isAlive)
            {
                count++;
            }
        }
        return count;
    }

    public void OnEnemyKilled()
    {
        if (getTotalEnemies() == 0 && !isLevelComplete)
        {
            isLevelComplete = true;
            PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1, true);
            Debug.Log("Level complete");
        }
    }
}
