using UnityEngine;

public class textoffsetinfunction : MonoBehaviour
{

    public tk2dTextMesh texto;
    public int maxlength;
    // Use this for initialization
    void Start()
    {
        int curentlength = texto.text.Length;
        if (curentlength > maxlength)
        {
            // Moves one world unit right for each character over maxlength; for example 14
            // characters with maxlength 10 moves it 4 units.
            transform.position += new Vector3((curentlength - maxlength), 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
