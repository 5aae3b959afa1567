/*
 * Plays a particle burst for a destroyed ball and returns its game object to a pool after a delay.
 * StartDestroyEffect stores the pool, picks a particle material from the shared resource list by
 * ball type, and restarts a timer coroutine. When the timer ends, it calls DestroyEffect, which
 * pushes the object back into that pool. Both public entry points do nothing while the object is
 * inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallDestroyEffect : MonoBehaviour
{
    [SerializeField]
    ParticleSystemRenderer particleRenderer;

    [SerializeField]
    float time;

    GameObjectPool pool;
    
	void Start ()
    {
        
	}
    
    public void StartDestroyEffect(GameObjectPool pool ,DataMaster.BallType ballType)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        this.pool = pool;

        switch (ballType)
        {
            case DataMaster.BallType.Yellow:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[0];
                break;
            case DataMaster.BallType.Green:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[1];
                break;
            case DataMaster.BallType.Blue:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[2];
                break;
            case DataMaster.BallType.Puple:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[3];
                break;
            case DataMaster.BallType.White:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[4];
                break;
            case DataMaster.BallType.Rock:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[5];
                break;
            // Any unlisted ball type reuses the Yellow material at index 0.
            default:
                particleRenderer.material = ResourceManager.getInstance.ballParticleMaterials[0];
                break;
        }

        // Stopping earlier timers means a re-triggered effect restarts its countdown instead of
        // being pushed to the pool twice.
        StopAllCoroutines();
        StartCoroutine(PlayDestroyEffect(time));
    }

    public void DestroyEffect()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        pool.Push(gameObject);
    }

    IEnumerator PlayDestroyEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        DestroyEffect();
    }
}
