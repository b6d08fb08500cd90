/*
 * Declares an empty MonoBehaviour that is also marked to run in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]

public class drawgizmocar : MonoBehaviour {

}
