/*
 * Plays the attached animation once when a collider tagged "paperball" enters this object's
 * trigger volume, and plays the SoundManager's hit sound whenever one is found.
 */
using UnityEngine;

public class AnimatedObjectWhenPaperballTriggers : MonoBehaviour
{
    SoundManager soundManager;
    // Use this for initialization
    void Start()
    {
        soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
    }

    /// <summary>
    /// Only fires when this object's collider is a trigger; the entering Collider is passed
    /// directly instead of a Collision.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "paperball")
            if (animation != null && !animation.isPlaying)
            {
                animation.wrapMode = WrapMode.Once;
                animation.Play();
            }
        if (soundManager != null)
        {
            soundManager.PlaySound(soundManager.HitObjectSound.name, false);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
