/*
 * Runs a step-by-step tutorial over the ModeEditorLocal editor. Start hides most editor buttons
 * and panels; each step then shows one steps_tutorial panel and advances when the player releases
 * a given button or selects a given spawn point. Button steps subscribe the next step to a
 * tk2dUIItem's OnRelease and unsubscribe inside that handler, sharing the single button_item
 * field. Point steps leave one spawn collider enabled and poll points_selected every 0.1 s until
 * the wanted number appears. The chain runs tutorial_1 through tutorial_9 in order.
 */
using UnityEngine;

public class TutorialEditor : MonoBehaviour
{
    public GameObject btn_addzombie;
    public GameObject btn_addhuman;
    public GameObject btn_savecharacter;
    ModeEditorLocal myeditor;
    /// <summary>
    /// Holds the button currently being waited on; each handler unsubscribes itself and clears it
    /// before the next button is assigned.
    /// </summary>
    tk2dUIItem button_item;
    /// <summary>
    /// Panels are shown one at a time with indices 0 to 9, so the array needs at least ten entries.
    /// </summary>
    public GameObject[] steps_tutorial;
    public GameObject step0a;
	// Use this for initialization
	void Start ()
    {
        GetComponentes();
        // The hidetutEditor flag is stored as 1 when the tutorial starts, not when it finishes.
        PlayerPrefs.SetInt("hidetutEditor",1);
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    /// <summary>
    /// When an editor exists, copies its three button references and hides its controls. Otherwise
    /// it only finds the three buttons by hierarchy path and hides nothing.
    /// </summary>
    void GetComponentes()
    {
        myeditor = FindObjectOfType<ModeEditorLocal>();
        if (myeditor)
        {
            btn_addzombie = myeditor.btn_addzombie;
            btn_addhuman = myeditor.btn_addhuman;
            btn_savecharacter = myeditor.btn_savecharacter;

            myeditor.btn_addzombie.SetActive(false);
            myeditor.btn_addhuman.SetActive(false);
            myeditor.btn_savemission.SetActive(false);
            myeditor.ui_infopanel.SetActive(false);
            myeditor.btn_back.SetActive(false);
            myeditor.ui_player_parameters.SetActive(false);
            myeditor.ui_zombielist_parameters.SetActive(false);
        }
        else
        {
            btn_addzombie = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/upperleft/btn_newzombie");
            btn_addhuman = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/upperleft/btn_newhuman");
            btn_savecharacter = GameObject.Find("MODE_EDITOR/CameraGUIEditor/ui/uidownright/ui_CHARACTER/btn_savezombie");
        }
    }

    /// <summary>
    /// Enables the collider only on the spawn whose name parses to activarspawn, so only that point
    /// can be picked. Every child of spawn_container must have an integer name, since int.Parse
    /// throws on any other; with children "26", "106" and "219" and activarspawn 106, only "106"
    /// stays clickable.
    /// </summary>
    void desactivarSpawnsMenos(int activarspawn)
    {
        foreach (Transform spawn in myeditor.spawn_container)
        {
            int spawndata = int.Parse(spawn.name);
            if (spawndata != activarspawn)
            {
                spawn.GetComponent<Collider>().enabled = false;
            }
            else
            {
                spawn.GetComponent<Collider>().enabled = true;
            }
        }
    }

    void activarSpawns()
    {
        foreach (Transform spawn in myeditor.spawn_container)
        {
            spawn.GetComponent<Collider>().enabled = true;
        }
    }

    void tutorial_1()
    {
        step0a.SetActive(false);
        steps_tutorial[0].SetActive(true);
        myeditor.btn_addhuman.SetActive(true);
        myeditor.CamEditorTBPan.FlyTo(new Vector3(0,0,0));
        // button_item comes from btn_addhuman, the field filled in GetComponentes.
        button_item = btn_addhuman.GetComponentInChildren<tk2dUIItem>();
        button_item.OnRelease += tutorial_2;
    }

    void tutorial_2()
    {
        // Unsubscribing first keeps this handler from firing again on a later release of the same
        // button.
        button_item.OnRelease -= tutorial_2;
        button_item = null;
        steps_tutorial[0].SetActive(false);
        steps_tutorial[1].SetActive(true);
        desactivarSpawnsMenos(106);
        // Polls every 0.1 s, starting after 0.1 s, until spawn 106 is among the selected points.
        InvokeRepeating("checkpoints_selected_0",.1f,.1f);
    }

    void checkpoints_selected_0()
    {
        foreach (int pos in myeditor.points_selected)
        {
            Debug.Log("puntos:" + pos);
            if (pos == 106)
            {
                // CancelInvoke stops further polls, so this check stops repeating once the wanted
                // point is found.
                CancelInvoke("checkpoints_selected_0");
                tutorial_3();
            }
        }
    }

    void tutorial_3()
    {
        steps_tutorial[1].SetActive(false);
        steps_tutorial[2].SetActive(true);
        myeditor.btn_cancelsavecharacter.SetActive(false);
        // If btn_savecharacter was never found, no handler is attached and the tutorial stays on
        // this step.
        if (btn_savecharacter)
        {
            button_item = btn_savecharacter.GetComponentInChildren<tk2dUIItem>();
            button_item.OnRelease += tutorial_4;
        }
        myeditor.btn_addhuman.SetActive(false);
    }

    void tutorial_4()
    {
        button_item.OnRelease -= tutorial_4;
        button_item = null;        
        steps_tutorial[2].SetActive(false);
        steps_tutorial[3].SetActive(true);
        myeditor.btn_addzombie.SetActive(true);
        Invoke("tutorial_4b", 0.02f);
        // button_item was cleared above and is reused for the add-zombie button, whose release
        // leads to tutorial_5.
        button_item = btn_addzombie.GetComponentInChildren<tk2dUIItem>();
        button_item.OnRelease += tutorial_5;
    }
  
    void tutorial_4b()
    {
        myeditor.btn_addhuman.SetActive(false);
    }


    void tutorial_5()
    {
        myeditor.CamEditorTBPan.FlyTo(new Vector3(-13,0,10));
        button_item.OnRelease -= tutorial_5;
        button_item = null;        
        steps_tutorial[3].SetActive(false);
        steps_tutorial[4].SetActive(true);
        // Hides the parent of the character parameters panel while points are chosen; tutorial_8
        // shows it again.
        myeditor.ui_character_parameters.transform.parent.gameObject.SetActive(false);
        // Steps 5 to 7 require points 219, 26 and 106 in turn, each time with only that spawn
        // clickable.
        desactivarSpawnsMenos(219);
        InvokeRepeating("checkpoints_selected_1",.1f,.1f);
    }

    void checkpoints_selected_1()
    {
        foreach (int pos in myeditor.points_selected)
        {
            Debug.Log("puntos:" + pos);
            if (pos == 219)
            {
                CancelInvoke("checkpoints_selected_1");
                tutorial_6();
            }
        }
    }

    void tutorial_6()
    {
        myeditor.btn_cancelsavecharacter.SetActive(false);
        steps_tutorial[4].SetActive(false);
        steps_tutorial[5].SetActive(true);
        desactivarSpawnsMenos(26);
        InvokeRepeating("checkpoints_selected_2", .1f, .1f);
    }

    void checkpoints_selected_2()
    {
        foreach (int pos in myeditor.points_selected)
        {
            Debug.Log("puntos:" + pos);
            if (pos == 26)
            {
                CancelInvoke("checkpoints_selected_2");
                tutorial_7();
            }
        }
    }

    void tutorial_7()
    {
        steps_tutorial[5].SetActive(false);
        steps_tutorial[6].SetActive(true);
        desactivarSpawnsMenos(106);
        InvokeRepeating("checkpoints_selected_3", .1f, .1f);
    }

    void checkpoints_selected_3()
    {
        foreach (int pos in myeditor.points_selected)
        {
            Debug.Log("puntos:" + pos);
            if (pos == 106)
            {
                CancelInvoke("checkpoints_selected_3");
                tutorial_8();
            }
        }
    }

    void tutorial_8()
    {
        myeditor.ui_character_parameters.transform.parent.gameObject.SetActive(true);
        steps_tutorial[6].SetActive(false);
        steps_tutorial[7].SetActive(true);        
        // Both the collider and the object are turned off; tutorial_9 turns the collider back on
        // but leaves the object inactive.
        myeditor.btn_cancelsavecharacter.GetComponent<Collider>().enabled = false;
        myeditor.btn_cancelsavecharacter.SetActive(false);
        if (btn_savecharacter)
        {
            button_item = btn_savecharacter.GetComponentInChildren<tk2dUIItem>();
            button_item.OnRelease += tutorial_9;
        }        
    }

    void tutorial_9()
    {
        myeditor.btn_cancelsavecharacter.GetComponent<Collider>().enabled = true;
        button_item.OnRelease -= tutorial_9;        
        button_item = null;
        // Restores the two panels hidden in GetComponentes.
        myeditor.ui_player_parameters.SetActive(true);
        myeditor.ui_zombielist_parameters.SetActive(true);
        steps_tutorial[7].SetActive(false);
        steps_tutorial[8].SetActive(true);         
    }

    void tutorial_10()
    {
        // Shows the buttons hidden in GetComponentes; tutorial_11 then restores every spawn
        // collider and the info panel and hides the last step panel.
        myeditor.btn_back.SetActive(true);
        myeditor.btn_addzombie.SetActive(true);
        myeditor.btn_addhuman.SetActive(true);
        myeditor.btn_savemission.SetActive(true);
        steps_tutorial[8].SetActive(false);
        steps_tutorial[9].SetActive(true);         
    }

    void tutorial_11()
    {
        activarSpawns();
        myeditor.ui_infopanel.SetActive(true);
        steps_tutorial[9].SetActive(false);        
    }
}
