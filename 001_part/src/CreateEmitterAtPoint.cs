/*
 * Spawns a particle prefab from Resources after a delay, either where the mouse ray hits a
 * collider or at a given object's position, and later destroys it with a coroutine. Both spawn
 * methods chain two coroutines: the first waits out the delay and runs the spawn delegate, and the
 * second waits for a lifetime read from the prefab's ReturnLongestEmitTime component.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class CreateEmitterAtPoint : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnParticleEffectAtMousePosition(string prefabName, float delayBeforeSpawning)
    {
        // The mouse position is read when the delay ends, not when this method is called. Example:
        // a delay of 0.5 and an emit time of 2 spawn the effect at 0.5 s and destroy it at 2.5 s.
        StartCoroutine(WaitForDelayToEnd(delayBeforeSpawning, delegate
        {
            RaycastHit hit = GetCurrentMousePosition();
            if (hit.collider == null)
                return;

            GameObject particle = Instantiate(LoadParticleEffect(prefabName), hit.point, Quaternion.identity) as GameObject;
            StartCoroutine(DestroyParticle(particle, particle.GetComponent<ReturnLongestEmitTime>().GetLongestEmitTime()));
        }));
    }

    public void SpawnParticleEffectAtPosition(string prefabName, GameObject objectToSpawnAt, float delayBeforeSpawning)
    {
        StartCoroutine(WaitForDelayToEnd(delayBeforeSpawning, delegate
        {
            GameObject particle = Instantiate(LoadParticleEffect(prefabName), objectToSpawnAt.transform.position, Quaternion.identity) as GameObject;

            // Parenting makes the effect follow the object. Its lifetime is doubled here, so an
            // emit time of 2 keeps it alive for 4 s.
            particle.transform.parent = objectToSpawnAt.transform;

            StartCoroutine(DestroyParticle(particle, particle.GetComponent<ReturnLongestEmitTime>().GetLongestEmitTime()*2));
        }));
    }
    
    private RaycastHit GetCurrentMousePosition()
    {
        RaycastHit hit;

        Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);

        // The ray starts at the camera position and uses the mouse ray's direction. When nothing
        // is hit, hit keeps its default value with a null collider, which the caller checks.
        Physics.Raycast(Camera.mainCamera.transform.position, ray.direction, out hit, Mathf.Infinity);

        return hit;
    }

    private GameObject LoadParticleEffect(string prefabName)
    {
        // The path is relative to a Resources folder. The result is null if no GameObject prefab
        // exists there.
        GameObject particleEffect = Resources.Load("Particles/" + prefabName) as GameObject;
        return particleEffect;
    }

    private IEnumerator WaitForDelayToEnd(float delay, System.Action spawn)
    {
        yield return new WaitForSeconds(delay);
        spawn();
    }

    private IEnumerator DestroyParticle(GameObject particle, float timeTilDestruction)
    {
        yield return new WaitForSeconds(timeTilDestruction);
        Destroy(particle);
    }
}
