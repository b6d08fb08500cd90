/*
 * Keeps a container object alive across scene loads and holds game objects parented under it, with
 * a name list kept in step by index. Each scene load deactivates them, and destroying the
 * container destroys them too.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllocateObjects : MonoBehaviour {

    public List<string> allocate_weapons_name;
    public List<GameObject> allocate_weapons;
    public Transform myparent;

	// Use this for initialization
	void Start () {
        // Start replaces both lists, so objects must be added after it runs.
        myparent = transform;
        allocate_weapons = new List<GameObject>();
        allocate_weapons_name = new List<string>();
        DontDestroyOnLoad(this);
	}

    void OnLevelWasLoaded(int level)
    {
        //DEZACTUVACION POR SI ACASO
        foreach (GameObject g in allocate_weapons)
        {
            // The bool cast uses Unity's null test, so objects already destroyed are skipped.
            if ((bool)g && g.activeSelf) g.SetActive(false);
        }
    }

    public void addobject(GameObject obj, string nombre) {
    	allocate_weapons.Add(obj);
        allocate_weapons_name.Add(nombre);
		obj.transform.parent = myparent;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        foreach (GameObject g in allocate_weapons)
        {
            Destroy(g);
        }
    }
}
