/*
 * Bit flags in bits 24 to 26 for flipping and rotating tiles; combine them with |.
 */
using System;

[System.Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
};
