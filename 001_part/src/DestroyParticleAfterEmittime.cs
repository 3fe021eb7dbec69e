using UnityEngine;

public class DestroyParticleAfterEmittime : MonoBehaviour {
	// Use this for initialization
    float startTime;
	void Start () {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time >= startTime + particleEmitter.maxEnergy)
        {
            DestroyParticle();
        }
	}


    private void DestroyParticle()
    {
        particleEmitter.emit = false;
    }
}
