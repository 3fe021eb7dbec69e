/*
 * Keeps one of the scene's Ventilator_Push fans active at a time and sets its power.
 * CreateMyAssets collects all fans and removes this component if there are none. Otherwise it
 * finds the display objects, fills a ShuffleBag from shuffleValues and activates fan
 * activeVentilator. SwitchVentilator advances the index, randomly or in order, and reactivates.
 * That powers the chosen fan, fades it in, fades the others out and updates the weather station
 * and wind hose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VentilatorManager : BaseGameplayObject
{
	// Benutzen von Shufflebag

	[System.Serializable]
	public class fPowerShuffleValue
	{
		public int Size;
		public float Value;
	}
	
	// Array mit Ventilatoren
	private Ventilator_Push[] arr_Ventilators;
	// Sollte der AKTUELLE sein
	public int activeVentilator = 0;
	// Wechseln in der Liste legen
	public bool isSwitchRandom;
	// Staerke in der Liste legen
	private ShuffleBag shuffleBag;
	public List<fPowerShuffleValue> shuffleValues;

	private Weatherstation weatherstation;
	private AnimationBlend windHoseAnim;
	
	private GameObject activeVentilatorGameobject;
	
	public bool isRandom = false;
	public float randomStart;
	public float 	randomEnd;

    protected override void CreateMyAssets()
    {
		arr_Ventilators = FindObjectsOfType(typeof(Ventilator_Push)) as Ventilator_Push[];
		
        base.CreateMyAssets();

        if (arr_Ventilators.Length <= 0)
        {
            // kein Ventilator vorhanden, darum das Script loeschen
            Destroy(GetComponent<VentilatorManager>());
        }
        else
        {
        	// hole dir die anzeige als refrenze
			weatherstation = FindObjectOfType(typeof(Weatherstation)) as Weatherstation;
        	windHoseAnim	= FindObjectOfType(typeof(AnimationBlend)) as AnimationBlend;
        	
			// shuffle bag einfach ueberschreien
			shuffleBag = GetComponent<ShuffleBag>();
			// An existing ShuffleBag on this object is reused; otherwise one is added.
			if(shuffleBag == null)
			{
				shuffleBag = gameObject.AddComponent<ShuffleBag>();
			}
			
			LoadValuesIntoShufflebag();
			ActivateVentilator();
        }
    }
	
	private void LoadValuesIntoShufflebag()
	{
		// With no configured values, the bag gets a single 0.0 entry with size 0 instead.
		if(shuffleValues.Count < 1)
		{
			shuffleBag.Add(0.0f, 0);
		}
		
		foreach(fPowerShuffleValue item in shuffleValues)
		{
			shuffleBag.Add(item.Value, item.Size);
		}
	}
	
    protected override void GoForUpdate()
    {
    }

    protected override void ResetUpdate()
    {
    }

    private void ResetObject()
    {
    }
	
	public void SwitchVentilator()
	{
		SwitchToNext();
		ActivateVentilator();
	}
	
	private void SwitchToNext()
	{
        if (isSwitchRandom == true)
        {
            // The random path can pick any index, including the current one. The ordered path
            // wraps, so with 3 fans index 2 goes to 0.
            activeVentilator = Mathf.FloorToInt(Random.Range(0, arr_Ventilators.Length));

            // handelt es sich vielleicht doch wieder um ein Grossmaul?
            if (activeVentilator == arr_Ventilators.Length)
                activeVentilator = arr_Ventilators.Length - 1;
        }
        else
        {
            // Normales inkrementieren
            activeVentilator++;
            if (activeVentilator > arr_Ventilators.Length - 1)
                activeVentilator = 0;
        }
    }	
	
	public GameObject GetActiveVentilator()
	{
		return(activeVentilatorGameobject);
	}
	
	public void SetActiveVentilator(GameObject ventilator)
	{
		activeVentilatorGameobject = ventilator;
	}
	
	private void ActivateVentilator()
	{
		for(int i=0; i<arr_Ventilators.Length; i++)
		{
			if(i == activeVentilator)
			{
				// A value is drawn from the bag even when isRandom replaces it. For example, a
				// random 2.347 becomes 2.3 after rounding to one decimal.
				float power = shuffleBag.GetNumber();
				
				// Random Power Generation
				if(isRandom == true)
				{
					double value = UnityEngine.Random.Range(randomStart, randomEnd);
					power = (float)System.Math.Round(value, 1);
				}
				
				arr_Ventilators[i].SetfPower(power);
				arr_Ventilators[i].SetActive(true);
				SetActiveVentilator(arr_Ventilators[i].gameObject);

				StartCoroutine(FadeAlpha(arr_Ventilators[i].gameObject, true));
				
				// The wind hose is updated only when a weather station exists too. The direction
				// shown is the fan's x direction, or, if that is 0, the sign of its current up.x
				// as -1, 0 or 1.
				if(weatherstation != null)
				{
					weatherstation.SetWindStrengthDisplay(power);
					if(windHoseAnim != null)
					{
						windHoseAnim.SetWindStrength(power);
						windHoseAnim.SetWindDir(arr_Ventilators[i].v3DirectionOfEffect.x);
					}
					
					if(arr_Ventilators[i].v3DirectionOfEffect.x != 0)
					{
						weatherstation.SetWindDirectionDisplay(arr_Ventilators[i].v3DirectionOfEffect.x);
					}
					else
					{
						weatherstation.SetWindDirectionDisplay(new Vector3(arr_Ventilators[i].transform.up.x, 0, 0).normalized.x);
					}
				}				
			}
			else
			{
				arr_Ventilators[i].SetActive(false);
				StartCoroutine(FadeAlpha(arr_Ventilators[i].gameObject, false));
			}
		}
	}
	
	/// <summary>
	/// Fades every mesh renderer under the fan's parent, so the fan needs a parent and its own
	/// renderer. The alpha step is Time.deltaTime * 5, taken once at the start, which is about
	/// 0.083 at 60 frames per second. The loop runs until the fan's own alpha leaves the 0 to 1
	/// range. Renderers whose material lacks _Color are switched on or off instead of faded.
	/// Reading renderer.material gives each renderer its own material instance.
	/// </summary>
	public static IEnumerator FadeAlpha(GameObject objectToFade, bool fadeIn)
	{
		Transform[] children = objectToFade.transform.parent.gameObject.GetComponentsInChildren<Transform>();
		
		Color fadeValue = new Color (0,0,0, Time.deltaTime * 5);
		
		if(fadeIn == true)
		{
			while(objectToFade.renderer.material.color.a <= 1.0f)
			{
				foreach (Transform child in children)
				{
					if (child.gameObject.GetComponent<MeshRenderer>())
					{
						if (child.gameObject.renderer.material.HasProperty ("_Color") == true)
						{
							child.gameObject.renderer.material.color += fadeValue;
						}else{
							child.gameObject.renderer.enabled = true;
						}
					}
				}
				yield return null;
			}
		}
		else
		{
			while(objectToFade.renderer.material.color.a > 0.0f)
			{
				foreach (Transform child in children)
				{
					if (child.gameObject.GetComponent<MeshRenderer>())
					{
						if (child.gameObject.renderer.material.HasProperty ("_Color") == true)
						{
							child.gameObject.renderer.material.color -= fadeValue;
						}else{
							child.gameObject.renderer.enabled = false;
						}
					}
				}
				yield return null;
			}
		}
	}
}
