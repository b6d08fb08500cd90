/*
 * Shows this object's active children one at a time for five seconds each, looping forever. Start
 * delays getNews by 0.1 seconds; getNews records which children are active at that moment and
 * starts rotateNews, which hides them all before cycling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewsManager : MonoBehaviour {

	public List<GameObject> newsList;

	// Use this for initialization
	void Start () {
		
		StopCoroutine ("rotateNews");
		Invoke ("getNews", 0.1f);

	} //	Start
	
	void getNews () {
		
		newsList.Clear();
		for (int i = 0; i < this.transform.childCount; i ++) {
			
			if (this.transform.GetChild(i).gameObject.activeSelf) {
				newsList.Add(this.transform.GetChild(i).gameObject);
			}

		} //	Loop
		
		StartCoroutine ("rotateNews");

	} //	getNews

	IEnumerator rotateNews () {
		
		for (int i = 0; i < newsList.Count; i ++) {
			newsList[i].SetActive(false);
		} //	Loop
		
		// With no active children nothing is shown and the coroutine simply ends.
		if (newsList.Count == 0) {
			yield break;
		}
		
		for (int i = 0; ; i ++) {
			
			newsList[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(5);
			newsList[i].gameObject.SetActive(false);
			
			if (i >= newsList.Count - 1) {
				// Set to -1 so the loop's i++ wraps back to the first item.
				i = -1;
			}
			
		} //	Loop
		
	} //	RotateNews

} //	Main
