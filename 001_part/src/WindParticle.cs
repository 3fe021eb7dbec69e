/*
 * Moves forward at a set speed with a sine wobble up and down, and destroys itself after its
 * lifetime ends.
 */
using UnityEngine;

public class WindParticle : MonoBehaviour
{
	private bool initialized;
	private float lifeTime;
	private float sinMagnitude = 1;	
	private float fSpeed = 1;
	
	public void Init()
	{
		// The lifetime is read here, so SetKillTime must come before Init. It does not move until
		// Init is called.
		Invoke("DestroyParticle", lifeTime);
		initialized = true;
	}
	
	void FixedUpdate()
	{
		if(initialized==true)
			MoveTrailTowards(fSpeed);
	}
	
	void MoveTrailTowards (float speed) 
	{
		// The wobble is sin(15 × time) scaled by the magnitude, so it is in phase for all
		// particles.
		Vector3 mov = new Vector3(0,Mathf.Sin(Time.time*15)*sinMagnitude*Time.deltaTime,0);
		mov += transform.forward * speed * Time.deltaTime;
		
		transform.position += mov;
	}
	
	public void SetWindParticleSpeed(float speed) { fSpeed = speed; }
	public void SetKillTime(float fLifeTime) { lifeTime = fLifeTime; }
	public void SetSinMagnitude(float mag) { sinMagnitude = mag; }
	
	void DestroyParticle()
	{
		Destroy(gameObject);
	}
}
