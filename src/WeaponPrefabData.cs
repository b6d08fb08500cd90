using UnityEngine;

/**
 * MonoBehaviour defined to hold a weapon prefab
 * This 'root ' is just needed to set the accesories
 */
public class WeaponPrefabData : MonoBehaviour
{
    //Name of the animation to play when the weapon is on scene
    public const string DEFAULT_ANIM = "idle_rifle_1";

    public string AnimName;

    //Reference points to the prefab where the weapon should appear
    public Transform refPoint;

    // Root transform of the weapon within the prefab
    public Transform weaponRoot;

    // Selected whether the PrefabData is being pooled.
    // If prefab data is pooled, we don't want to remove it from memory
    // since the prefab will be used at the end of the game in order to 
    // change the weapon
    private bool pooled = false;

    /// <summary>
    /// Setting true marks the object to survive scene loads; setting false afterwards does not undo
    /// that.
    /// </summary>
    public bool Pooled {
        get {
            return pooled;
        }
        set
        {
            pooled = value;
            if (pooled)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }

    /// <summary>
    /// Copies the reference point's local pose onto the weapon root; both should share the same
    /// parent space.
    /// </summary>
    public void SynchWithAvatar()
    {
        weaponRoot.transform.localPosition = refPoint.localPosition;
        weaponRoot.transform.localRotation = refPoint.localRotation;
        weaponRoot.transform.localScale = refPoint.localScale;
    }

    void OnDestroy()
    {
        Debug.Log("Destroying the weapon data, is it possible? " + !pooled);
    }
}
