// Stand-in for 2D Toolkit's tk2dBaseSprite: keeps state, draws nothing.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int _spriteId;
	tk2dSpriteCollectionData collection;

	public Color color { get => _color; set => _color = value; }
	public Vector3 scale { get => _scale; set => _scale = value; }
	/// <summary>An id from the collection's GetSpriteIdByName; Collection.spriteNames[spriteId] is its name.</summary>
	public int spriteId { get => _spriteId; set => _spriteId = value; }

	/// <summary>The sprite's collection; one is added to this object when none was set.</summary>
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null) collection = GetComponent<tk2dSpriteCollectionData>();
			if (collection == null) collection = gameObject.AddComponent<tk2dSpriteCollectionData>();
			return collection;
		}
		set => collection = value;
	}

	public int GetSpriteIdByName(string name) => Collection.GetSpriteIdByName(name);
}
