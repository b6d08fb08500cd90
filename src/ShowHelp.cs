/*
 * Each frame, shows the text object exactly while the mesh renderer is enabled.
 */
using UnityEngine;

public class ShowHelp : MonoBehaviour
{
    public MeshRenderer mr;
    public GameObject text;

    void Update()
    {
        text.SetActive(mr.enabled);
    }
}
