/*
 * Shows integer values as rows of lit boxes, one row for each array.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

	public Renderer[] boxes;
	public Renderer[] boxes_yellow;
	public int valor;
	public int valor_yellow;

	void Start () {
	
	}

	void Update () {

	}

	public void updateBar(int newvalue) {
		valor = newvalue;
		for(int i=0; i < boxes.Length; i++) {
			// Lights every index up to and including the value. A value of 2 lights boxes 0 to 2,
			// 0 lights one box, and -1 lights none.
			if(valor >= i) {
				boxes[i].enabled = true;
			}
			else {
				boxes[i].enabled = false;
			}
		}
	}
	public void updateBarYellow(int newvalue) {
		valor_yellow = newvalue;
		for(int i=0; i < boxes_yellow.Length; i++) {
			if(valor_yellow >= i) {
				boxes_yellow[i].enabled = true;
			}
			else {
				boxes_yellow[i].enabled = false;
			}
		}
	}
}
