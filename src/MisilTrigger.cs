/*
 * Runs a missile's blast: a sphere trigger grows on a timer until it reaches a radius set by the
 * selected weapon's capacity. Every person it touches is pushed, and living zombies and humans hit
 * along the way are counted. When growth stops the outcome is settled once. Any human hit ends the
 * game as a loss; otherwise the zombies are credited to the mission goal and to the statistics,
 * and reaching the goal ends the game as a win.
 */
using UnityEngine;
using System.Collections.Generic;

public class MisilTrigger : MonoBehaviour
{
    public SphereCollider col;
    public AutoFireCS myautofire;
    private Transform mytr;

    private bool unavez;
    private int humanos_alcanzados = 0;
    private int zombies_alcanzados = 0;

    /// <summary>
    /// Zombies already counted, so a zombie whose several colliders enter the sphere adds one hit.
    /// </summary>
    private List<PersonControl2> zombies_control;

    public ParticleSystem[] ondasystem;

    /// <summary>
    /// Replaced in Start by capacity * 0.75; a capacity of 20 stops the blast at 15 units.
    /// </summary>
    private float radio_onda = 5;
    /// <summary>
    /// Added every 0.025 s, so the radius grows 20 units per second; growing from 0 to 15 would
    /// take 30 ticks, about 0.75 s.
    /// </summary>
    private float ratio_crecimiento = 0.5f;

    void Start()
    {
        mytr = transform;
        zombies_control = new List<PersonControl2>();
        myautofire = GameObject.FindObjectOfType <AutoFireCS>();
        // Particle start sizes are multiplied by the upgrade level, floored at 1 so a level of 0
        // leaves them unchanged.
        int capacity_lvl = Mathf.Max(1, WeaponsManager.selected_status_upgrade_capacity);
        Debug.Log("muliplier_bomba:"+WeaponsManager.selected_actual_capacity);
        radio_onda = WeaponsManager.selected_actual_capacity * 0.75f;
        foreach(ParticleSystem p in ondasystem)
        {
            p.startSize *= capacity_lvl;
        }
        InvokeRepeating("grow", 0.01f, 0.025f);
    }
    void grow()
    {
        col.radius += ratio_crecimiento;
        // Hits are settled only once the sphere is full size, and the collider is then disabled so
        // no further trigger events arrive.
        if (col.radius >= radio_onda)
        {
            CancelInvoke("grow");
            check_resultado();
            col.enabled = false;
        }
    }
    private void check_resultado()
    {
		Debug.Log("check_resultaod"+zombies_alcanzados);
        if (unavez) return;

        unavez = true;//llamado una sola vez
        // Humans take precedence: one human hit means a loss even if zombies were hit as well.
        if (humanos_alcanzados > 0)
        {//si hemos alcanzado a personas en vez de zombies, hemos perdido
            DeadHunter.has_disparado_humano = true;
            Debug.Log("HAS ALCANZADO  A UN HUMANO CON EL MISIL!!");
            myautofire.final(false);
            myautofire.endgame = true;
        }
        else if (zombies_alcanzados > 0)
        {//la onda ha alcanzado zombies  

            DeadHunter.zombies_objetivo += zombies_alcanzados;
            DeadHunter.zombies_died += zombies_alcanzados;
            // Example: goal 10, progress 8 and 5 zombies hit give 13, clamped to 10, while
            // zombies_died still gains all 5.
            DeadHunter.zombies_objetivo = Mathf.Min(DeadHunter.zombies_objetivo, LoadMission.mission_zombies_objetive);//para q no se pase
            Metricas.estadisticas_saveIntIncremental ("zombies_killed_bymissiles", zombies_alcanzados);//total stats ganados con misiles
            Metricas.estadisticas_saveIntIncremental ("zombies_killed", zombies_alcanzados);//total stats de zombies matados
            //activar la info de preuptade
            SaveLoadData.saveIntIncremental("zombies_killed", zombies_alcanzados);
            myautofire.alerta_panel_zombies();

            // The endgame check keeps an already finished game from ending twice; the autofire's
            // repeating disparar is cancelled before the win screen.
            if (DeadHunter.zombies_objetivo >= LoadMission.mission_zombies_objetive && !myautofire.endgame ) {
                myautofire.endgame = true;
                myautofire.CancelInvoke ("disparar");
                Debug.Log ("OBJETIVO ALCANZADO CON MISILES");
                myautofire.final (true);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {//ha alcanzado a alguien

            PersonControl2 pc = other.transform.root.GetComponent<PersonControl2>();
            if (pc)
            {
                // The 5-unit upward offset tilts the push upward, and normala is that vector
                // scaled to length 1.
                Vector3 relativePos = other.transform.position - mytr.position + new Vector3(0, 5f, 0);
                float distance = relativePos.magnitude;
                Vector3 normala = relativePos / distance;
                if (!pc.isdead)
                {
                    // Dead bodies are never counted; humans count only while the game has not
                    // ended, and any count above zero decides the result.
                    if (!pc.ishuman && !zombies_control.Contains(pc))
                    {//si aun no se ha contabilizado como alcanzado
                        zombies_control.Add(pc);
                        zombies_alcanzados++;
                    }
                    else if (pc.ishuman && !myautofire.endgame)
                    {
                        humanos_alcanzados++;
                    }
                }
                // Every hit person with PersonControl2 on its root receives the impulse, alive or
                // dead, scaled by 1.5 times the selected weapon's shot force.
                pc.activaBody(WeaponsManager.selected_actual_power, 2f, 1.5f*WeaponsManager.forceShoot[WeaponsManager.id_arma_selected] * normala, pc.pecho, mytr.position, 3);//2f ->5f ->2f
            }
        }
    }
    void Update()
    {
    }
}
