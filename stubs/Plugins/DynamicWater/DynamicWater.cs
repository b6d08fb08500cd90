// Stand-in for the parts of the Dynamic Water plug-in that its code in src/IxdaRen calls: the settings
// a water body hands its mesh, the native library (absent here, so the managed path runs) and the
// float/int union of the fast inverse square root.
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem
{
    /// <summary>The mesh settings, and whether the obstruction bytes are baked into the vertex colours.</summary>
    public interface IDynamicWaterSettings : IDynamicWaterMeshSettings
    {
        bool MeshBakeObstructionData { get; }
    }

    /// <summary>There is no native library here: CanUseNative is false, so UpdateMesh is never reached.</summary>
    public static class DynamicWaterNativeLibrary
    {
        public static bool CanUseNative => false;

        public static void UpdateMesh(bool calculateNormals, bool useFastNormals, float nodeSize, int gridX, int gridY,
            float[] field, byte[] fieldObstruction, Vector3[] vertices, Vector3[] normals) =>
            throw new NotSupportedException("The native water library is not present.");
    }

    public static class FastFunctions
    {
        /// <summary>A float and an int over the same four bytes.</summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FloatIntUnion
        {
            [FieldOffset(0)] public float f;
            [FieldOffset(0)] public int i;
        }
    }
}
