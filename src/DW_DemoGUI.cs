using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// - DEMO CODE ONLY, NOT PRODUCTION READY -
/// Abstract class for demo GUIs.
/// </summary>
public abstract class DW_DemoGUI : MonoBehaviour {
  public Texture2D Logo;

  protected bool visible = true;

  protected virtual void OnLevelWasLoaded(int level) {
    DW_CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0.5f);
  }

  protected virtual void Start() {
    // Turns off Unity's OnGUI layout pass, so subclasses must use only GUI calls with explicit
    // rects, not GUILayout.
    useGUILayout = false;
  }

  protected virtual void Update() {
    // Escape key pressed
    if (Input.GetKeyDown(KeyCode.Escape)) {
      // The menu load is passed in as the callback instead of being called straight away.
      DW_CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0.0f, () => SceneManager.LoadScene("DW_Menu"));
    }

    // Either key flips the flag, so a second press shows the GUI again.
    if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Return)) {
      visible = !visible;
    }
  }
}
