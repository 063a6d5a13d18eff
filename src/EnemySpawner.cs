/*
 * Spawns random enemies from the list at spawnPoint, with a random vertical offset. Each gap is a
 * random time between minBTime and maxBTime, and the spawner waits during game over or pause.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    public enum SpawnCriteria { AfterDeathOfLastEnemy, AfterBirthOfLastEnemy };

    public GameObject[] enemies;
    public Transform spawnPoint;
    public float minBTime = 2, maxBTime = 4;
    public SpawnCriteria spawnCriteria;
    public EnemyMoveDirection enemyMoveDirection = EnemyMoveDirection.Right;
    private GameObject lastEnemy;
    private float bTime, bTimer;
    public float initialDelay;
    public float heightRandomness;

	void Start () {
        // initialDelay is added only to the first gap.
        bTime = Random.Range(minBTime, maxBTime) + initialDelay;
	}
	
	void Update () {
        if (GameState.state == GameState.States.Over || GameState.state == GameState.States.Pause)
            return;
        // With AfterDeathOfLastEnemy the clock runs only once the last enemy is destroyed, because
        // Unity's null check treats a destroyed object as null. With AfterBirthOfLastEnemy it
        // always runs.
        if (lastEnemy == null || spawnCriteria==SpawnCriteria.AfterBirthOfLastEnemy)
            bTimer += Time.deltaTime;
        if (bTimer >= bTime)
        {
            bTimer = 0;
            MakeNewEnemy();
        }
	}

    void MakeNewEnemy()
    {
        // The integer Random.Range excludes its upper bound, so any list index can come up.
        lastEnemy = (GameObject)Instantiate(enemies[Random.Range(0, enemies.Length)]);
        lastEnemy.SetActive(true);
        lastEnemy.transform.position = spawnPoint.position + Vector3.up * Random.Range(-heightRandomness, heightRandomness);
        // Tells the new enemy which way to face, through EnemyController.SetDirection.
        lastEnemy.SendMessage("SetDirection", enemyMoveDirection, SendMessageOptions.DontRequireReceiver);
        bTime = Random.Range(minBTime, maxBTime);
    }
}
