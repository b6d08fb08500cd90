/*
 * Keeps an upright object turned toward the main camera, and hides its renderer while the object
 * is behind the camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour
{
	private Transform mainCamTransform;
	private Transform cachedTransform;

	void Start()
	{
		mainCamTransform = Camera.main.transform;
		cachedTransform = transform;
	}

	void Update()
	{
		if (mainCamTransform.InverseTransformPoint(cachedTransform.position).z >= 0)
		{
			var camToObj = mainCamTransform.position - cachedTransform.position;
			// With x and z zeroed, only the height difference remains. The look target therefore
			// sits at the camera's x and z but at the object's own height, which keeps the object
			// upright.
			camToObj.z = 0;
			camToObj.x = camToObj.z;
			cachedTransform.LookAt(mainCamTransform.position - camToObj);
			
			GetComponent<Renderer>().enabled = true;
		}
		else
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
}
