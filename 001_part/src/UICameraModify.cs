using UnityEngine;

/// <summary>
/// New UI Camera.
/// Will be standard for all screens with a forground menu.
/// </summary>
[RequireComponent(typeof(Camera))]
public class UICameraModify : MonoBehaviour
{
	private Camera _uiCamera;
	public LayerMask NoImageEffects = 0;
	
	void Awake()
	{
		_uiCamera = this.camera;
		_uiCamera.clearFlags = CameraClearFlags.Depth;;
		_uiCamera.cullingMask = this.NoImageEffects;
	}
}
