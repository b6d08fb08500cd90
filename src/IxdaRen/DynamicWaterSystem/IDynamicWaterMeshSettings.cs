/*
 * Read-only flags for normal calculation, fast normals and tangent setup on meshes.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterMeshSettings {
		bool CalculateNormals { get; }
		bool UseFastNormals { get; }
		bool SetTangents { get; }
	}
}
