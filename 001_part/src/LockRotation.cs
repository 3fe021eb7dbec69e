using UnityEngine;

/// <summary>
/// Lock rotation.
/// </summary>
public class LockRotation : MonoBehaviour {

    /// <summary>
    /// The lock me.
    /// </summary>
    public Vector3 lockMe;

	void Start () {
        lockMe = transform.eulerAngles;
	}

	void Update () {
        transform.rotation = Quaternion.Euler(lockMe);
	}
}
