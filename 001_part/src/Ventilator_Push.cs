/*
 * A fan that, while active, pushes paper balls sideways along its facing direction. CreateMyAssets
 * fixes the direction to the sign of up.x on the x axis, tags the object and moves it to the
 * Ignore Raycast layer. Each active update refreshes the power popup, sets the spin speed and
 * hands GetEffectForce to a paper ball; inactive updates only sync the spin.
 */
using UnityEngine;

public class Ventilator_Push : BaseGameplayObject
{
	public Vector3 	v3DirectionOfEffect;
	
	public float fPower;

    private PaperBall ball;

    public GameObject TextEffectPrefab;
    private GameObject goTextPopUpOwner;
	
    protected override void CreateMyAssets()
    {
        base.CreateMyAssets();
		
        if (TextEffectPrefab)
        {
            goTextPopUpOwner = Instantiate(TextEffectPrefab, transform.position, Quaternion.identity) as GameObject;
            goTextPopUpOwner.GetComponent<TextMesh>().text = string.Empty;
        }
		
		// Only the sign of up.x survives. A fan tilted right gives (1, 0, 0), tilted left gives
		// (-1, 0, 0), and upright gives zero, meaning no push.
		v3DirectionOfEffect = new Vector3(transform.up.x, 0, 0).normalized;

        tag = "VentilatorCone";
        gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

		PlayVentilatorSounds();
    }

    protected override void GoForUpdate()
    {
		SynchronizeTransformComponent();
		ApplyAdditionalForce();
	}

    protected override void ResetUpdate()
    {
		SynchronizeTransformComponent();
	}
	
	private void SynchronizeTransformComponent()
	{
        if (gameObject.GetComponent<InterpolateTransform>())
        {
			// Speed is the force magnitude times 100, clamped to 250..600. Power 1 gives 250,
			// power 3 gives 300 and power 8 gives 600.
			float tempSpeed = Mathf.Clamp(GetEffectForce().magnitude * 100, 250, 600);
            gameObject.GetComponent<InterpolateTransform>().SetSpeedOfRotation(tempSpeed);
			gameObject.GetComponent<InterpolateTransform>().SetActiv(GetIsMeActive());
		}		
	}
	

    private bool ApplyAdditionalForce()
    {

        // changing the power number

        if (goTextPopUpOwner)
        {
            goTextPopUpOwner.GetComponent<TextMesh>().text = GetPowerMessage();
        }

        GameObject[] paperBalls = GameObject.FindGameObjectsWithTag("paperball");
        if (paperBalls.Length >= 1)
        {
            for (int counter = 0; counter < paperBalls.Length; counter++)
            {
                // Every pass targets the last element of the tagged array, so one ball receives
                // the force.
                paperBalls[paperBalls.Length - 1].GetComponent<PaperBall>().SetAdditionalForce(GetEffectForce());
            }
            return true;
        }

        return false;
    }
	
	
	private string GetPowerMessage()
	{
		return GetEffectForce().magnitude.ToString();
	}
	
	public void SetfPower(float t_fPower)
	{
		fPower = t_fPower;
	}
	
	public float GetfPower()
	{
		return fPower;
	}
	
    // Alle technische Berechnungen gehen hier vor, da nicht-rigidbodies besondere benoetigen.
	public Vector3 GetEffectForce()
	{
		// Inactive fans return zero, so their popup reads 0.
		if(true == GetIsMeActive())
		{
			return v3DirectionOfEffect * fPower;
		}
		return Vector3.zero;
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "ventilator.png");
	}
	
	private void OnGUI()
	{
	}
	
	private void PlayVentilatorSounds()
	{
		SoundManager soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
		
		if(soundManager != null && soundManager.IsThisSoundPlaying(soundManager.LevelFan.name) == false)
		{
		}
	}
}
