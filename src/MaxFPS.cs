/*
 * Sets Application.targetFrameRate to maxFPS on enable, then disables itself.
 */
using UnityEngine;

public class MaxFPS : MonoBehaviour
{
    public int maxFPS = 60;

    void OnEnable()
    {
        Application.targetFrameRate = maxFPS;
        enabled = false;
    }
}
