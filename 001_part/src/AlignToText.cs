/*
 * Every frame, moves this object to a fixed local offset chosen by the current language code, on
 * the axis named in axis, leaving the other two local coordinates as they are. An axis value of
 * "z" or "x" picks that axis, and any other value picks y.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlignToText : MonoBehaviour {
	public GameObject textObject;
	public string axis = "z";

	private float newX;
	private float newX2;
	private float ts;
	private Vector3 newPos;
	public Dictionary<string,float> distances;
	
	// Use this for initialization
	void Start () {
		// Offsets are keyed by the language code string. A language missing from this table makes
		// the lookup in updatePosition throw KeyNotFoundException.
		distances = new Dictionary<string,float>();

		distances["ES"] = -0.2330f;
		distances["IT"] = -0.3030f;
		distances["FR"] = -0.2910f;
		distances["RU"] = -0.1450f;
		distances["DE"] = -0.1150f;
		distances["EN"] = -0.1910f;
	
	}
	
	// Update is called once per frame
	void Update () {
		updatePosition ();
	
	}
	
	void updatePosition () {
		var mesh = GetComponent<MeshFilter>().mesh;
		var vertices  = mesh.vertices;
		var uvs = new Vector2[vertices.Length];
		var bounds = mesh.bounds;
		var bounds2 = textObject.GetComponent<Renderer>().bounds;

		if (axis == "z") {
			newPos = new Vector3(transform.localPosition.x,transform.localPosition.y,distances[Language.CurrentLanguage().ToString ()]);
		} else if (axis == "x") {
			newPos = new Vector3(distances[Language.CurrentLanguage().ToString ()],transform.localPosition.y,transform.localPosition.z);
		} else {
			newPos = new Vector3(transform.localPosition.x,distances[Language.CurrentLanguage().ToString ()],transform.localPosition.z);
		}
		transform.localPosition = newPos;
	}
}
