/*
 * Spawns wind particles at random intervals while the wind speed is positive. Each spawn is set up
 * from the emitter's speed, wobble and lifetime. A looping Emit coroutine places a random offset
 * and parents each particle to the emitter before calling Init.
 */
using UnityEngine;
using System.Collections;

public class WindParticleEmitter : MonoBehaviour
{
	public bool bIsActive;
	public float delayMin;
	public float delayMax;
	public GameObject windParticlePrefab;
	public float windParticleSpeed = 1.0f;	
	public float sinMagnitude = 1.0f;
	public float particleLifetime = 5.0f;
	
	void Start()
	{
		GetValuesFromVentilator();
		StartEmitter();
	}
	
	void Update()
	{
		GetValuesFromVentilator();		
		SetActiveStateAccordingToSpeed();
	}
	
	void GetValuesFromVentilator()
	{
	}
	void SetActiveStateAccordingToSpeed()
	{
		if(windParticleSpeed <= 0)
		{
			bIsActive = false;
		}
		else if (windParticleSpeed > 0)
		{
			bIsActive = true;
		}
	}
	
	public void StartEmitter()
	{
		// Started by name so that StopCoroutine by name can stop it.
		StartCoroutine("Emit");
	}
	
	public void StopEmitter()
	{
		StopCoroutine("Emit");
	}
	
	void CreateWindParticle()
	{
		// A point in a disc of radius 0.5, applied to world y and z.
		Vector2 randomPos = Random.insideUnitCircle/2.0f;
	
		GameObject newWindParticle = (GameObject)Instantiate(windParticlePrefab, transform.position, transform.rotation);
		newWindParticle.transform.position += new Vector3(0,randomPos.x,randomPos.y);
		
		newWindParticle.transform.parent = transform;
		WindParticle script = newWindParticle.GetComponent<WindParticle>();
		// The setters must come before Init, which schedules destruction using the lifetime.
		script.SetKillTime(particleLifetime);
		script.SetSinMagnitude(sinMagnitude);
		script.SetWindParticleSpeed(windParticleSpeed);
		script.Init();
	}
	
	IEnumerator Emit()
	{
		while(true)
		{
			// When the emitter is inactive, the loop still waits between checks instead of
			// stopping.
			if(bIsActive==true)
				CreateWindParticle();
			
			float rnd = Random.Range(delayMin, delayMax);
			yield return new WaitForSeconds(rnd);
		}
		
	}
}
