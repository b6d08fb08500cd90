using UnityEngine;

public class ShowPack : MonoBehaviour
{
    // Use this for initialization	
    void Start()
    {

    }

    // Update is called once per frame	
    void Update()
    {
        // Child 0 shows only when it is the only child; at least one child is required.
        if (transform.childCount > 1)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
