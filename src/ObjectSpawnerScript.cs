/*
 * Once the fall starts, each frame has a 2-in-1000 chance (rolls 998 and 999) of spawning one of
 * the first three prefabs. It appears at a random x from spawnPositions, at y = -13 and z = -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectSpawnerScript : MonoBehaviour
{
    public List<GameObject> objectPrefabs;

    public List<float> spawnPositions;

    void Start()
    {
    }

    void Update()
    {
        if (SkyManager.GlobalVariables.fallStarted)
            if (Random.Range(0, 1000) > 997)
            SpawnObject();
    }

    private void SpawnObject()
    {
        int randomObject = Random.Range(0, 3);

        int randomSpawnPosition = Random.Range(0, spawnPositions.Count);

        GameObject newObject = Instantiate(objectPrefabs[randomObject]);

        newObject.transform.position = new Vector3(spawnPositions[randomSpawnPosition], -13, -1);
    }
}
