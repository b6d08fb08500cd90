// Specifies where to align the ad in the parent view.
public enum AlignPos
{
    /// <summary>
    /// none is 0, the value of an unset field.
    /// </summary>
    none,
    upperCenter,
    upperRight,
    upperLeft,
    DownCenter,
    DownRight,
    DownLeft,

    MiddleCenter,
    MiddleLeft,
    MiddleRight,
    Manual,
    Left
} // AlignPos
