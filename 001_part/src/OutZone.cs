using UnityEngine;

public class OutZone : MonoBehaviour {
	public GameObject ventilator;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){
		print("ball out!");
		ventilator.GetComponent<Ventilator>().PositionVentilator();
	}
}
