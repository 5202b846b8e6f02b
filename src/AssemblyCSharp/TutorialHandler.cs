/*
 * Shows only the step numbered step, counting from 1: moveNext(2) shows steps[1], and 0 hides
 * every step.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour
{
    public int level;
    public GameObject[] steps;

    public void moveNext(int step)
    {
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(i == step - 1);
        }
    }
}
