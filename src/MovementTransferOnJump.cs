using System;
using UnityEngine;

/// <summary>
/// Members number 0 to 3 in order; reordering changes serialized values.
/// </summary>
[Serializable]
public enum MovementTransferOnJump // Describes the jump transfer method
{
	None,               // Player jumps without any velocity transfer
	InitTransfer,       // Player initially gets platform velocity, but can freely move/jump away
	PermaTransfer,      // Player keeps any platform velocity as long as it keeps jumping
	PermaLocked         // Player becomes the platform // Permanently locked to the platform
}
