/*
 * Water-level queries by Vector3, by three coordinates, or by x and z.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterFieldState {
		float GetWaterLevel (Vector3 position);
		float GetWaterLevel (float x, float y, float z);
		float GetWaterLevel (float x, float z);
	}
}
