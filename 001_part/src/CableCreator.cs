/*
 * Builds a mesh at startup with one small triangle per entry of pointArray, and draws the chain of
 * points as gizmo lines in the editor.
 */
using UnityEngine;

public class CableCreator : MonoBehaviour {

	public Vector3[] pointArray;

	void Start () {
		CreateMesh();
	}

	void Update () {
	
	}

	void OnDrawGizmos()
	{
		//draw line segments between each node
		for(int i=0; i < pointArray.Length -1;++i)
		{
			Gizmos.DrawLine(transform.position + pointArray[i], transform.position + pointArray[i+1]);
		}
	}

	void CreateMesh()
	{
		Mesh tempMesh = new Mesh();
		tempMesh.name = "procMesh";
		tempMesh.Clear();

		// Each point gets three vertices and three indices, so 4 points give 12 of each; vertices
		// i, i+1 and i+2 offset point i/3 by +x, -x and +y to form its triangle.
		var verts = new Vector3[pointArray.Length*3];
		var tris = new int[pointArray.Length*3];

		//set verts and tris for mesh
		for(int i=0; i<pointArray.Length*3; i+=3)
		{
			Debug.Log("Round "+i);
			verts[i] = pointArray[i/3] + new Vector3(1f,0,0);
			tris[i]= i;
			verts[i+1] = pointArray[i/3] + new Vector3(-1f,0,0);
			tris[i+1]= i+1;
			verts[i+2] = pointArray[i/3] + new Vector3(0,1f,0);
			tris[i+2]= i+2;
		}

		tempMesh.vertices = verts;
		tempMesh.triangles = tris;

		gameObject.AddComponent<MeshFilter>().mesh = tempMesh;
	}
}
