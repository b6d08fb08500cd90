/*
 * Advances a height field one step of a discrete wave equation over a row-major grid. Velocity is
 * updated in place in fieldSpeed, and the new heights go to a separate fieldNew array. Border
 * nodes and nodes with obstruction byte 0 are never written in either array. The largest absolute
 * new height is returned through maxValue.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
    public static class LinearWaveEqueationSolver {
        public const float MaxDt = 1.412f;

        /// <summary>
        /// Solves linear wave equation using finite difference method
        /// </summary>
        /// <param name="field">Old field</param>
        /// <param name="fieldNew">New field</param>
        /// <param name="fieldSpeed">Field speed</param>
        /// <param name="gridSize">Grid size</param>
        /// <param name="timeDelta">Delta time</param>
        /// <param name="maxValue">
        /// Maximum absolute height of any node in fieldNew.
        /// </param>
        public static void Solve(
            float[] field,
            float[] fieldNew,
            float[] fieldSpeed,
            byte[] fieldObstruction,
            Vector2Int gridSize,
            float timeDelta,
            float damping,
            out float maxValue
        ) {
            // maxValue stays negative infinity when no interior node is updated, for example when
            // either grid dimension is 2 or less or every node is obstructed.
            maxValue = Mathf.NegativeInfinity;
            bool isFieldObstructionNull = fieldObstruction == null;
            // Without obstruction data this scale stays 1 for every node. Otherwise each node sets
            // it from its own byte before it is used.
            float damping_scaled = 1.0f; // When obstruction is disabled

            for (int z = 0; z < gridSize.y; z++) {
                int i = z * gridSize.x;
                for (int x = 0; x < gridSize.x; x++) {
                    // Interior nodes only, because the stencil reads one neighbour on each side.
                    if (x > 0 && z > 0 && x < gridSize.x - 1 && z < gridSize.y - 1) {
                        if (isFieldObstructionNull || fieldObstruction[i] != 0) {
                            // Obstruction byte b scales damping by b / 255, so 255 keeps full
                            // damping and smaller values settle faster.
                            if (!isFieldObstructionNull) {
                                // Byte to float
                                damping_scaled = fieldObstruction[i] * (1.0f / 255.0f);
                            }
                            // This is the average of the four neighbours minus the centre. For
                            // neighbours 1, 0, 0, 0 and centre 0 it gives 0.25.
                            float deltaField = (field[i - 1] + field[i + 1] + field[i + gridSize.x] + field[i - gridSize.x]) * 0.25f - field[i];
                            fieldSpeed[i] += deltaField * timeDelta;
                            // With timeDelta 1 in that example, speed grows by 0.25 and the new
                            // height is 0.25 * damping * damping_scaled.
                            fieldNew[i] = (field[i] + fieldSpeed[i]) * damping * damping_scaled;

                            float newFieldAbs;
                            if (fieldNew[i] > 0) {
                                newFieldAbs = fieldNew[i];
                            } else {
                                newFieldAbs = -fieldNew[i];
                            }

                            if (newFieldAbs > maxValue) {
                                maxValue = newFieldAbs;
                            }
                        }
                    }

                    i++;
                }
            }
        }
    }
}
