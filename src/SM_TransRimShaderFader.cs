/*
 * Lowers the material's _AllPower from startStr each frame; with the defaults it falls 6 per
 * second and reaches zero after a third of a second.
 */
using UnityEngine;

[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
	{

		public float startStr = 2.0f;
		public float speed = 3.0f;

		private float timeGoes = 0;
		private float currStr;

		public virtual void Update ()
		{

			timeGoes += Time.deltaTime * speed * startStr;

			currStr = startStr - timeGoes;

			this.GetComponent<Renderer>().material.SetFloat ("_AllPower", currStr);
		}

		public virtual void Main ()
		{
		}
	}
