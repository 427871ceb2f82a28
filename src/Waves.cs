/*
 * Spawns enemy clones in waves at random spawn points, with a random delay between spawns, and
 * pauses spawning while the hive holds 15 or more enemies. Once a wave's quota is spawned and the
 * hive is empty, a pause begins. After the pause, the round advances, the enemy template grows
 * stronger, the quota rises by five and the HUD is told.
 */
using UnityEngine;

public class Waves : MonoBehaviour
{

    public Transform[] spawnPoints;
    public GameObject enemy;
    public Hive hive;
    public HUD hud; 
    [Header("Properties")]
    public int spawnPerWave;
    public Vector2 spawnDelayRange;
    public float waveStartDelay;
    public int round;
    float spawnDelay;
    int spawnIndex;
    float waveStartDelta;
    bool waveStart = true;

	// Use this for initialization
	void Start()
    {
        hud.newRound();
	}
	
	// Update is called once per frame
	void Update()
    {
        waveStartDelta -= Time.deltaTime;
        spawnDelay -= Time.deltaTime;
        if(waveStartDelta <= 0 && hive.enemies.Count < 15 && waveStart)
        {
            if(spawnDelay <= 0 && spawnIndex < spawnPerWave)
            {
                spawnDelay = Random.Range(spawnDelayRange.x, spawnDelayRange.y);
                Vector3 spawn = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
                // Use the template's height rather than the spawn point's.
                spawn.y = enemy.transform.position.y;
                GameObject clone = Instantiate(enemy) as GameObject;
                clone.SetActive(true);
                clone.transform.position = spawn;
                spawnIndex += 1;
                
            }
        }
        if(spawnIndex >= spawnPerWave && hive.enemies.Count <= 0)
        {
            spawnIndex = 0;
            waveStart = false;
            waveStartDelta = waveStartDelay;
        }
        //start another round
        if (!waveStart && waveStartDelta <= 0)
        {
            waveStart = true;
            round += 1;
            // Edits the template itself, so every later clone inherits them; health rises 25 per
            // round.
            Enemy e = enemy.GetComponent<Enemy>();
            e.health += 25;
            e.attackStrength += 5;
            UnityEngine.AI.NavMeshAgent nav = enemy.GetComponent<UnityEngine.AI.NavMeshAgent>();
            // Speed grows 0.3 per round, capped at 5.
            nav.speed = Mathf.Min(nav.speed + .3f, 5);
            spawnPerWave += 5;
            
            hud.newRound();
        }
    }
}
