/*
 * On Start it sets the TextMesh text to the localized string for stringID, or logs and removes
 * itself when there is no TextMesh. ChangedLanguage reloads the text.
 */
using UnityEngine;

public class Localize3DText : MonoBehaviour{

	private TextMesh textMesh;
	
	public string stringID = "MAIN_INTRO";

  	void Start()
  	{	
		if(!GetComponent<TextMesh>())
		{
			  print ("Localization canceled because there is no Textmesh: "+ name);
			  Destroy (this);
			  return;
		}
			  
	    	
		textMesh = GetComponent<TextMesh>();
	    	textMesh.text = Language.Get(stringID);
  	}
	
	
	
  	void ChangedLanguage(LanguageCode code)
  	{
	    	textMesh.text = Language.Get(stringID);
  	}
}
