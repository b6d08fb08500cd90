/// <summary>
/// Daily achievement kinds stored as 0 to 2: kills, plays, object uses.
/// </summary>
public enum DailyAchievementType
{
    KILL_ZOMBIES = 0,
    TIMES_PLAYED = 1,
    USE_OBJECT = 2
}
