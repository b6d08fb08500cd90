// Event
public enum GameEventType
{
    ZOMBIE_KILLED = 0,
    /// <summary>
    /// Members after ZOMBIE_KILLED take implicit values 1 to 5 in declaration order.
    /// </summary>
    HOLLOW_BULLET,
    DOG,
    RADAR,
    SPANKY,
    MISSION_COMPLETED
}
