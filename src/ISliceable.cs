/*
 * Contract for objects sliced along a world-space plane, returning the resulting objects.
 */
using UnityEngine;

public interface ISliceable {

	GameObject[] Slice(Vector3 positionInWorldSpace, Vector3 normalInWorldSpace
		);

} //	ISliceable Main
