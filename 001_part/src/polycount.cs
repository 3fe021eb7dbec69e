/*
 * Counts vertices and triangles over the MeshFilters found once at startup, and shows the totals
 * in a box at the top-right corner of the screen.
 */
using UnityEngine;

public class polycount : MonoBehaviour {
	int vertex_count;
	int poly_count;

	void Start()
	{
		CollectData();
	}

	void Update () {
		//Do nothing
	}

	void OnGUI()
	{
		GUI.Box(new Rect(Screen.width-400,0,400,50), "Initial Vertexcount = " + vertex_count.ToString() + "\nInitial Polycount = " + poly_count.ToString());
	}

	void CollectData()
	{
		vertex_count=0;
		poly_count=0;

		MeshFilter[] meshFilters = FindObjectsOfType(typeof(MeshFilter)) as MeshFilter[];
		
		for(int i=0; i<meshFilters.Length; i++)
		{

			MeshFilter filter = meshFilters[i];

			vertex_count += filter.mesh.vertexCount;

			// The triangle list holds three indices per triangle, so 36 indices count as 12
			// triangles.
			poly_count += filter.mesh.triangles.Length/3;
		}
	}
}
