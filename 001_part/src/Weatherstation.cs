using UnityEngine;

/*
 * Weatherstation
 * Shows the wind of the active fan: its strength as text and its side by turning the arrow.
 */
public class Weatherstation : MonoBehaviour
{
	public TextMesh windStrengthText;
	public Transform windDirectionArrow;
	
	public void SetWindStrengthDisplay(float power) {
		if (windStrengthText != null) windStrengthText.text = power.ToString();
	}
	
	public void SetWindDirectionDisplay(float directionX) {
		if (windDirectionArrow != null) windDirectionArrow.localEulerAngles = new Vector3(0, 0, directionX < 0 ? 180 : 0);
	}
}
