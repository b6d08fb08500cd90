/*
 * Water volume contract adding transform, size, density, box collider and splash creation to
 * water-level queries.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterFluidVolume : IDynamicWaterFieldState {
		Transform transform { get; }
		Vector2 Size { get; }
		float Density { get; }
		BoxCollider Collider { get; }

		void CreateSplash (Vector3 center, float radius, float force);
	}
}
