/*
 * Raises AdEvent.ExitEvent on the frame the Escape key goes down.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    #region Methods
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdEvent.ExitEvent();
        }
    }
    #endregion
}
