// Stand-in for 2D Toolkit's tk2dSprite: keeps state, draws nothing.
public class tk2dSprite : tk2dBaseSprite
{
}
