/*
 * Spawns traps at random entries of trapPoint, removing each used point so that no point is
 * reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    public GameObject trapObj;
    public List<Transform> trapPoint;
    private int randCount;
    private bool spawn;
    private bool startSpawn;
    int c;

    void Start()
    {
        randCount = Random.Range(0, trapPoint.Count);
        startSpawn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (startSpawn == true)
        {
            if (c < 2)
            {
                c = 0;
                // Traced from the start: spawn is false, so the first Spawn does nothing, and the
                // next three calls each place a trap, giving three traps; c ends at 2, so later
                // frames skip this.
                while (c < 2)
                {
                    Spawn();

                    spawn = true;

                    Spawn();

                    spawn = true;

                    c++;
                }
            }
        }
    }

    void Spawn()
    {
        if(spawn == true && trapPoint.Count > 0)
        {
            Instantiate(trapObj, trapPoint[randCount].position, trapObj.transform.rotation);
            trapPoint.RemoveAt(randCount);
            randCount = Random.Range(0, trapPoint.Count);
            spawn = false;
        }
    }

}
