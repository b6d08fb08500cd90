/*
 * Read access to a solver field value sampled at an x, z position.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterSolverFieldState {
		float GetFieldValue (float x, float z);
	}
}
