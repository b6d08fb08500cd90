/*
 * Shows one upgrade stat of the selected weapon. updateValues reads the flagged stat from
 * WeaponsManager, lights a row of box renderers up to its upgrade level through updateBar, and
 * writes a formatted value into an optional text mesh.
 */
using UnityEngine;

public class ProgressBarSelected : MonoBehaviour {
    public Renderer[] boxes;
    public int valor;
    public bool show_power;
    public bool show_stability;
    public bool show_zoom;
    public bool show_capacity;
    public tk2dTextMesh value_text;

    void Start () 
	{
        
	}

	void Update () 
	{
	    
	}

    /// <summary>
    /// Each enabled flag overwrites the text and the bar, so if several are set the last one
    /// checked in the order power, stability, zoom, capacity wins.
    /// </summary>
    public void updateValues()
    {
        string sent_value_text=string.Empty;
        if(show_power) 
		{
            updateBar(WeaponsManager.selected_status_upgrade_power);
            sent_value_text=WeaponsManager.selected_actual_power+"";
        }
        if (show_stability) 
		{
            updateBar(WeaponsManager.selected_status_upgrade_stability);
            // Shown as an inverse percentage: a ratio of 0.3 to the maximum gives 100-30 = 70%.
            sent_value_text=(100-Mathf.CeilToInt(100*(WeaponsManager.selected_actual_stability/DeadHunter.stability_max_value)))+"%";
        }
        if (show_zoom) 
		{
            updateBar(WeaponsManager.selected_status_upgrade_zoom);
            sent_value_text=((DeadHunter.zoom_max_value-WeaponsManager.selected_actual_zoom)*.5f)+"x";
        }
        if (show_capacity) 
		{
            updateBar(WeaponsManager.selected_status_upgrade_capacity);
            sent_value_text=WeaponsManager.selected_actual_capacity+"";
        }

        if(value_text)
        {                    
            value_text.text=sent_value_text;
            value_text.Commit();
        }
        
    }


    void updateBar(int newvalue)
    {
        valor =newvalue;
        for (int i=0; i<boxes.Length; i++)
        {                        
            // Boxes 0 through valor stay on, so valor 2 with five boxes lights three and hides
            // two.
            if(valor>=i)
            {
                boxes[i].enabled=true;
            }
            else
            {
                boxes[i].enabled=false;
            }
        }    
    }
}
