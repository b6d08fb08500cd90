/// <summary>
/// The names of the special zombies (bodies 21 to DeadHunter.ultimo_id_superzombie), as the
/// mission buttons and the briefing show them, in the player's language when it has them.
/// </summary>
public static class ZombiesNames
{
	static readonly string[] names = {
		"The Butcher", "Big Mama", "The Surgeon", "Lumberjack", "The Clown", "Firefighter",
		"The Bride", "Quarterback", "The Miner", "Biker", "The Chef", "Riot Cop",
		"The Priest", "Astronaut", "The Diver", "Sumo", "The Mummy", "The Colonel"
	};

	public static string NombreDelZombie(int id) {
		int index = id - 21;
		if (index < 0 || index >= names.Length) return string.Empty;
		return LoadLanguage.gettext(names[index]);
	}
}
