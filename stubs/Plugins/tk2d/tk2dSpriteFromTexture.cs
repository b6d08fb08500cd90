// Stand-in for 2D Toolkit's tk2dSpriteFromTexture: keeps state, draws nothing.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
	public tk2dSpriteCollectionSize spriteCollectionSize = new tk2dSpriteCollectionSize();
	public tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.MiddleCenter;

	/// <summary>Keeps the arguments and shows the texture on this object's sprite, named after the texture.</summary>
	public void Create(tk2dSpriteCollectionSize spriteCollectionSize, Texture texture, tk2dBaseSprite.Anchor anchor)
	{
		this.spriteCollectionSize = spriteCollectionSize;
		this.texture = texture;
		this.anchor = anchor;
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) sprite = gameObject.AddComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(texture == null ? "" : texture.name);
	}
}
