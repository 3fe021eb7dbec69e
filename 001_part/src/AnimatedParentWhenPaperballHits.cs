/*
 * Plays the parent object's animation once when a collider tagged "paperball" hits this child, so
 * the parent can use a separate collider and still animate as a whole.
 */
using UnityEngine;

public class AnimatedParentWhenPaperballHits : MonoBehaviour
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
            if (transform.parent.gameObject.animation != null && !transform.parent.gameObject.animation.isPlaying)
            {
                transform.parent.gameObject.animation.wrapMode = WrapMode.Once;
                transform.parent.gameObject.animation.Play();
            }
        // isPlaySound lets individual children stay silent while still animating the parent.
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
