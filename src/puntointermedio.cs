/*
 * Shows a set of distinct labels on a tk2d text mesh, each with a colour prefix chosen by its
 * zombie flag; adding and deleting keep two parallel lists in step and redraw the whole text.
 */
using UnityEngine;
using System.Collections.Generic;

public class puntointermedio : MonoBehaviour
{
	public tk2dTextMesh mytext;
	public List<string> mistextos;
	public List<bool> mistextos_iszombie ;
	private string textototal = string.Empty;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void addtexto(string nuevotexto, bool zombie) {
		// Empty text means no label is shown yet, so the lists are created afresh; a label already
		// present is ignored whatever its flag.
		if (textototal == string.Empty) {
			mistextos = new List<string>();
			mistextos_iszombie = new List<bool>();
		}
		if (!mistextos.Contains(nuevotexto)) {
			mistextos.Add (nuevotexto);
			mistextos_iszombie.Add(zombie);
			update_text();
		}
	}
	
	public void deletetexto(string textoborrar, bool zombie) {
		if (mistextos.Contains(textoborrar)) {
			int index = mistextos.IndexOf(textoborrar);
			mistextos.RemoveAt(index);
			mistextos_iszombie.RemoveAt(index);
			update_text();
		}
	}
	
	private void update_text() {
		textototal = string.Empty;
		for (int i = 0; i<mistextos.Count; i++) {
			if (mistextos_iszombie[i]) {
				textototal = textototal + "^c9009"+mistextos[i] + " ";
			}
			else {
				textototal = textototal + "^c0909"+mistextos[i] + " ";
			}
		}
		mytext.text = textototal;
		mytext.Commit();
	}
}
