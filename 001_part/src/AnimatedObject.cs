/*
 * Plays the object's default animation when the object is clicked.
 */
using UnityEngine;

public class AnimatedObject : MonoBehaviour
{
    SoundManager soundManager;
    // Use this for initialization
    void Start()
    {

        soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;

    }
	
    void OnMouseDown()
    {
        // The isPlaying guard keeps repeated clicks from restarting an animation that is still
        // running.
        if (animation != null && !animation.isPlaying)
            animation.Play();
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
