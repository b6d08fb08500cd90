using UnityEngine;

public class ShowNews : MonoBehaviour
{
    public NewsUI newsUI;
    public GameObject uiOfer;
    
    // Use this for initialization	
    void Start()
    {
        // This replaces any inspector reference with this object's own NewsUI.
        newsUI = GetComponent<NewsUI>();
    }

    // Update is called once per frame	
    void Update()
    {
        // Forced on every frame, so turning either off elsewhere lasts one frame.
        newsUI.enabled = true;
        uiOfer.SetActive(true);
    }
}
