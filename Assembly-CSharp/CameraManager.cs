/*
 * Places up to two copies of cameraObj at different, randomly chosen cameraPoint positions on the
 * first Update. Spawn uses up a point by removing it from the list and picking a new index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public GameObject cameraObj;
    public List<Transform> cameraPoint;
    int randCount;
    bool spawn;
    bool startSpawn;
    int c;

    void Start()
    {
        randCount = Random.Range(0, cameraPoint.Count);
        startSpawn = true;
    }


    void Update()
    {
        if(startSpawn)
        {
            if(c >= 2)
            {
                return;
            }
            // In each pass only the second Spawn call does anything, because spawn is false for
            // the first. Two passes give two cameras, and c ends at 2 so later frames return
            // early.
            for (c = 0; c < 2; c++)
            {
                Spawn();
                spawn = true;
                Spawn();
                spawn = false;
            }
        }
        
    }

    void Spawn()
    {
        if(spawn && cameraPoint.Count > 0 )
        {
            Instantiate(cameraObj, cameraPoint[randCount].position, cameraPoint[randCount].transform.rotation);

            cameraPoint.RemoveAt(randCount);
            randCount = Random.Range(0, cameraPoint.Count);
            spawn = false;
        }
        
    }
   
}
