/*
 * Bundles a mesh's triangle indices with its per-vertex position, normal, tangent, UV and color
 * arrays.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	internal struct MeshStruct {
		public int[] Triangles;

		public Vector3[] Vertices;
		public Vector3[] Normals;
		public Vector4[] Tangents;
		public Vector2[] UV;
		public Color32[] Colors32;
	}
}
