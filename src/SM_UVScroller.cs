/*
 * Scrolls the main texture of one material slot by adding to per-axis offsets each frame; the
 * defaults move it half a tile per second vertically and not at all horizontally.
 */
using UnityEngine;

[System.Serializable]
public class SM_UVScroller : MonoBehaviour
	{

		public int targetMaterialSlot;
		public float speedY = 0.5f;
		public float speedX;

		private float timeWentX = 0;
		private float timeWentY = 0;

		public virtual void Start ()
		{
		}

		public virtual void Update ()
		{

			timeWentY += Time.deltaTime * speedY;
			timeWentX += Time.deltaTime * speedX;

			this.GetComponent<Renderer>().materials [targetMaterialSlot].SetTextureOffset ("_MainTex", new Vector2 (timeWentX, timeWentY));


		}

		public virtual void Main ()
		{
		}
	}
