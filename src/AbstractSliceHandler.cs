/*
 * Base component whose two overridable hooks default to doing nothing and returning true.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbstractSliceHandler : MonoBehaviour {
    public virtual void handleSlice(GameObject[] results) {}
    public virtual bool cloneAlternate(Dictionary<string, bool> hierarchyPresence) { return true; }

}
