/*
 * Unity component that carries one public scene name per object.
 */
using UnityEngine;

public class MenuNode : MonoBehaviour
{
    public string sceneName;
}
