/*
 * Shows the translated text for textKey on a tk2dTextMesh. When the translation is longer than
 * maxCharacters, it squeezes the text horizontally back to the label's width captured in Awake.
 */
using UnityEngine;

public class SetLanguageText : MonoBehaviour {
    public string textKey;
    public tk2dTextMesh tk2dtext;
    public bool repeatontime;
    public float maxCharacters=70;
    Bounds mybound;

		/// <summary>
		/// Refreshes on every enable. With repeatontime set, it refreshes once more 0.1 s later.
		/// </summary>
		void OnEnable(){
			updatetext();
        if(repeatontime){
            Invoke("updatetext", 0.1f);
        }
	}

    void Awake() {
        // Captured before any text change; later shrinking uses this width as the target.
        mybound = tk2dtext.GetComponent<Renderer>().bounds;
    }
	// Use this for initialization
	void Start () {
        updatetext();

	}


    public void updatetext() {

        string temp = LoadLanguage.gettext(textKey);
        int chars = temp.Length;
        if (tk2dtext)
        {
            tk2dtext.text = temp;
            tk2dtext.Commit();

            if(temp.Length > maxCharacters)
			{
                float originalsizex = tk2dtext.GetComponent<Renderer>().bounds.size.x;
                // New x scale is target width times current scale over rendered width. For
                // example, a target of 2, scale 1 and rendered width 4 give 0.5.
                float temp_x = (mybound.size.x * tk2dtext.scale.x) / originalsizex;
				tk2dtext.scale = new Vector3(temp_x, tk2dtext.scale.y, tk2dtext.scale.z);
                tk2dtext.Commit();
			}
        }
    }

}
