// Stand-in for 2D Toolkit's tk2dSpriteCollectionSize: keeps state, draws nothing.
[System.Serializable]
public class tk2dSpriteCollectionSize
{
}
