/*
 * Spacing is the larger side divided by resolution, with both ends counted; size (10, 5),
 * resolution 4 gives spacing 2.5 and 5 by 3 nodes.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
    public static class GridMath {
        public static void CalculateGrid(int resolution, Vector2 size, out Vector2Int grid, out float nodeSize) {
            nodeSize = Mathf.Max(size.x, size.y) / resolution;
            grid.x = Mathf.FloorToInt(size.x / nodeSize + 1);
            grid.y = Mathf.FloorToInt(size.y / nodeSize + 1);
        }
    }
}
