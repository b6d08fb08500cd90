/*
 * Serializable MonoBehaviour whose only member is an empty, overridable Main.
 */
using System;
using UnityEngine;

[Serializable]
public class mraid : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
