/*
 * Holds the launch force for each power step of the radial emitter, and draws one wire sphere per
 * step around this object in the editor.
 */
using UnityEngine;

public class LaneDataContainerRadial : MonoBehaviour {
    
	private const float gravity=9.81f;
	public float[] maxLaunchForce;
    public float[] radiusGizmos;

	void Start () {
	}

	void Update () {
	}

    void OnDrawGizmos()
    {
        // The loop runs over maxLaunchForce's length, so radiusGizmos needs at least that many
        // entries.
        for (int i = 0; i < GetLengthOfHitpointsArray(); i++)
        {
            Gizmos.DrawWireSphere(transform.position, radiusGizmos[i]);
        }
    }


    public int GetLengthOfHitpointsArray()
    {
        return maxLaunchForce.Length;
    }

    public float GetForceToThrowBall(int i)
    {
        return maxLaunchForce[i];
    }
}
