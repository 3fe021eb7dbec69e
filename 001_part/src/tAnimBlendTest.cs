/*
 * Starts baseClip at normal time scale, then each frame blends clipToBlendOverWith toward weight
 * power.
 */
using UnityEngine;

public class tAnimBlendTest : MonoBehaviour {

	public AnimationClip baseClip;
	
	public AnimationClip clipToBlendOverWith;
	
	public float power;
	
	// Use this for initialization
	void Start () {
		 Time.timeScale = 1f;
		animation.Play(baseClip.name);
	}
	
	// Update is called once per frame
	void Update () {
		animation.Blend(clipToBlendOverWith.name,power);
	}
}
