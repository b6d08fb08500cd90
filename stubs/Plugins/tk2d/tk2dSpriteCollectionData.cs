// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: keeps state, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	// One list for all collections, so that a name has the same id in every collection and any
	// sprite's name can be read back from its spriteId.
	static readonly List<string> names = new List<string>();

	/// <summary>The names asked for so far; a name's id is its index.</summary>
	public IReadOnlyList<string> spriteNames => names;

	public int GetSpriteIdByName(string name)
	{
		name = name ?? "";
		int id = names.IndexOf(name);
		if (id < 0) { id = names.Count; names.Add(name); }
		return id;
	}
}
