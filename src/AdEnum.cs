/// <summary>
/// Panel and game-state kinds, numbered 1 to 7, that select an ad event.
/// </summary>
public enum AdEnum
{
	MissionPanel = 1,
	LevelUpPanel = 2,
	EquipPanel = 3,
	ShopPanel = 4,
	SettingPanel = 5,
	Pause = 6,
	GameEnd = 7
}
