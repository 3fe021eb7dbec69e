using UnityEngine;

public class DisableEffects : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		if(QualitySettings.GetQualityLevel() == 0){	

			DepthOfField34 depthOfField = GetComponent<DepthOfField34>();
			depthOfField.enabled = false;
			BloomAndLensFlares bloom = GetComponent<BloomAndLensFlares>();
			bloom.enabled = false;
				
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
