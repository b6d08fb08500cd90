using UnityEngine;

/// <summary>
/// A box of the bonus round (MODEBONUS throws them in). The shot that hits it (AutoFireCS, layer
/// 20) opens it: MODEBONUS.addpremio counts one prize of its kinds, 1 money, 2 gold, 3 spankys,
/// 4 hollow bullets, 5 radar cells, 6 dogs, of premios[kind-1] times the prize category (the days
/// played in a row plus one, at most 5, as MODEBONUS shows it). Kinds above money come at most
/// max_specialitems times a round; past that a box holds money. Then the box is gone.
/// </summary>
public class bonusbox : MonoBehaviour {

	public int[] premios = { 50, 1, 1, 1, 1, 1 };
	public int max_specialitems = 5;

	public void activarCaja(Vector3 direction, Vector3 point) {
		MODEBONUS bonus = FindObjectOfType<MODEBONUS>();
		if (bonus) {
			int tipo = Random.Range(1, premios.Length + 1);
			if (tipo > 1) {
				if (bonus.counter_specialitems < max_specialitems)
					bonus.counter_specialitems++;
				else
					tipo = 1;
			}
			bonus.addpremio(tipo, premios[tipo - 1] * Mathf.Min(5, DeadHunter.dayslogged + 1));
		}
		Destroy(gameObject);
	}
}
