/*
 * Reloads quest data and, when the button is activated, writes the quest's target score into its
 * TextMesh.
 */
using UnityEngine;

public class Info3DButton : Click3DButton_ReadData {
	
	public Info3DButton() : base()
	{
		
	}
	
	public override void SetActive(bool t_bActive)
	{
		RenewQuestData();
		
		if(this.GetComponent<TextMesh>() && t_bActive)
		{
			this.GetComponent<TextMesh>().text = ("Reach " + baseHelper.GetQuestData().MainConditionScore + " Points to win");
		}

		base.SetActive(t_bActive);
	}
	
}
