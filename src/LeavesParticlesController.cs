/*
 * Plays this object's ParticleSystem on a timer chosen at start: either once after firstSpawn
 * seconds and again secondSpawn seconds later, or every intervals seconds for as long as the
 * object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeavesParticlesController : MonoBehaviour
{
    public bool continuous;

    public float firstSpawn= 5f;
    public float secondSpawn= 15f;

    public float intervals= 15f;

    void Start()
    {
        if (continuous)
        {
            // The coroutine is started by its name string, so the method names must stay exactly
            // as written.
            StartCoroutine("LeavesSpawnerContinuous");
        }
        else
        {
            StartCoroutine("LeavesSpawner");
        }
    }

    IEnumerator LeavesSpawner()
    {
        yield return new WaitForSeconds(firstSpawn);
        this.gameObject.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(secondSpawn);
        this.gameObject.GetComponent<ParticleSystem>().Stop();
        // Stop before Play so the system restarts its emission; Play alone on a system that is
        // still playing would not restart it.
        this.gameObject.GetComponent<ParticleSystem>().Play();
    }

    IEnumerator LeavesSpawnerContinuous()
    {
        while (true)
        {
            yield return new WaitForSeconds(intervals);
            this.gameObject.GetComponent<ParticleSystem>().Play();
        }
    }
}
