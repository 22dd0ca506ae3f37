/*
 * Keeps one fruit as a child of this spawner. It spawns one at start, then waits timeDelay seconds
 * after each fruit is destroyed before spawning a replacement.
 */
using UnityEngine;

public class FruitSpawner : MonoBehaviour
{
    public GameObject typeOfFruit;
    private bool readyToSpawn;
    private GameObject spawnedFruit;
    private float lastSpawnTime;
    public float timeDelay = 3.0f;

    // Use this for initialization
    void Start()
    {
        spawnedFruit = (GameObject)Instantiate(typeOfFruit, this.transform.position, this.transform.rotation);
        spawnedFruit.transform.parent = this.transform;
        readyToSpawn = false;
        lastSpawnTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed fruit compares equal to null, so the timer only runs while no fruit exists.
        // With timeDelay 3, a fruit removed at 10 seconds returns near 13.
        if (spawnedFruit == null)
        {
            readyToSpawn = true;
            lastSpawnTime += Time.deltaTime;
        }
        if (readyToSpawn && lastSpawnTime >= timeDelay)
        {
            spawnedFruit = (GameObject)Instantiate(typeOfFruit, this.transform.position, this.transform.rotation);
            spawnedFruit.transform.parent = this.transform;
            readyToSpawn = false;
            lastSpawnTime = 0;
        }

    }
}
