/*
 * Sways an object by blending a "wind" clip over a looping "idle" clip with a weight equal to the
 * wind strength, and turns it toward the wind direction.
 */
using UnityEngine;

public class AnimationBlend : MonoBehaviour
{
    public float maxWindStrength;
    public float windStrength;
    public float windDir;

    AnimationClip baseClip;
    AnimationClip clipToBlendOverWith;

    void Start()
    {
        // The Animation component must contain states named "idle" and "wind", otherwise these
        // lookups fail.
        baseClip = animation["idle"].clip;
        clipToBlendOverWith = animation["wind"].clip;
        animation.Play(baseClip.name);
    }

    void Update()
    {

        // Clamping each frame also limits values set through SetWindStrength: with maxWindStrength
        // 1, a strength of 3 becomes 1 and -0.5 becomes 0.
        windStrength = Mathf.Clamp(windStrength, 0, maxWindStrength);
        animation.Blend(clipToBlendOverWith.name, windStrength);

        // Only the sign of windDir counts: positive eases toward 90 degrees yaw, negative toward
        // -90, zero back to 0; at 60 fps each frame covers about a sixth of the remaining angle.
        if (windDir > 0)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 10);
        else if (windDir < 0)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -90, 0), Time.deltaTime * 10);
        else if (windDir == 0)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 10);
    }

    public void SetWindStrength(float strength)
    {
        windStrength = strength;
    }

    public void SetWindDir(float dir)
    {
        windDir = dir;
    }
}
