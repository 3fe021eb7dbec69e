/*
 * Plays the attached animation once when a collider tagged "paperball" collides with this object,
 * and plays the SoundManager's hit sound when one exists and isPlaySound is set.
 */
using UnityEngine;

public class AnimatedObjectWhenPaperballHits : MonoBehaviour
{
    SoundManager soundManager;
    public bool isPlaySound = true;
    // Use this for initialization
    void Start()
    {
        soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag == "paperball")
            if (animation != null && !animation.isPlaying)
            {
                // Forcing WrapMode.Once makes the animation end after one pass, so isPlaying turns
                // false and the next hit can start it again.
                animation.wrapMode = WrapMode.Once;
                animation.Play();
            }
        if (soundManager != null && isPlaySound == true)
        {
            soundManager.PlaySound(soundManager.HitObjectSound.name, false);
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
