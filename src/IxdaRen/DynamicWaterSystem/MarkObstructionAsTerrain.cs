/*
 * An empty MonoBehaviour with no members, so it adds no behaviour.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {

    public class MarkObstructionAsTerrain : MonoBehaviour {
    }

}
