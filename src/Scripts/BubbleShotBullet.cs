/*
 * Makes a balloon at the target, puts the target under it so it rises, then recycles this shot.
 */
using UnityEngine;

public class BubbleShotBullet : MonoBehaviour
{
    public Ballon BallonPrefab;

    public void attachBaloon(GameObject target)
    {
        Ballon ballon = (Ballon)Instantiate(BallonPrefab, target.transform.position, target.transform.localRotation);
        target.transform.parent = ballon.transform;
        this.Recycle();
    }
}
