using UnityEngine;

/// <summary>
/// 
/// \ingroup script_components
/// Switches the particle emitter on and off together with the ventilator.
/// </summary>

public class OrientParticleEmitDirection : MonoBehaviour {

    public Ventilator_Push ventilator;
    public ParticleEmitter emitter;

	
	
		void Start () {
		
			ventilator = transform.parent.GetComponent<Ventilator_Push>();
			emitter = GetComponent<ParticleEmitter>();
		
		}
		

    void Update()
    {     	
        emitter.emit = ventilator.GetIsMeActive();
    }
	
}
