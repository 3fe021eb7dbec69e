/*
 * Steps a single AnimationState by hand: PlayAnimation sets up and enables the state, and each
 * Update adds a delta time from SingletonBootstrap's transit object and writes the accumulated
 * time into the state until it loops or stops.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationManager : MonoBehaviour {
	
	float _timeAtLastFrame      = 0.0f;
	float _timeAtCurrentFrame  = 0.0f;
	float deltaTime;
    public AnimationState _currState;
	
	bool isPlaying = false;
	bool isLooping = false;
	float _accumTime = 0.0f;
	
	// Update is called once per frame
	void Update () {
        // The delta time comes from the transit object rather than Time.deltaTime, and is read
        // every frame even when nothing is playing.
        deltaTime = SingletonBootstrap.GetSingletonTransit().GetAlternativeDeltaTime();
		
		if(isPlaying){
			AnimationUpdate();
		}
	}
	
	void AnimationUpdate(){
		
		
		if(_currState){
			
			_accumTime += deltaTime;        
            // The written time never exceeds the clip length: with length 2 and _accumTime 2.03,
            // time becomes 2.
            _currState.time = Mathf.Clamp(_accumTime, 0, _currState.length);
        
			
            // A looping state restarts at 0 and drops the overshoot; a non-looping one stops once
            // the accumulated time reaches the length.
            if(_accumTime >= _currState.length && isLooping){
                _accumTime = 0.0f;
            } else if(_accumTime >= _currState.length && !isLooping){
				StopAnimation();
			}
		}else{
		}
	}
	
	/// <summary>
	/// Zeroing the weight and disabling the state stops it from affecting the pose; the time is
	/// rewound to 0.
	/// </summary>
	public void StopAnimation(){
		OnAnimationCompleted();
        if (_currState != null)
        {
            _currState.weight = 0.0f;
            _currState.enabled = false;
            _currState.time = 0.0f;
        }
		
		isPlaying = false;
	}
	
	public void StartLoopingAnimation(){
		
	}
	
	/// <summary>
	/// animName must name a state in the Animation component, otherwise _currState is null and the
	/// next line throws.
	/// </summary>
	public void PlayAnimation(string animName, bool loop){
		
		if(isPlaying){
			StopAnimation();
		}
		
		_accumTime = 0.0f;
		
		isPlaying = true;
		isLooping = loop;
        _currState = animation[animName];
		_currState.weight = 1.0f;
        _currState.speed = 1;
        _currState.blendMode = AnimationBlendMode.Blend;
		
		if(isLooping){
			_currState.wrapMode = WrapMode.Loop;
		}else{
			_currState.wrapMode = WrapMode.Once;
		}

        // The state starts from the beginning and is enabled, and from then on AnimationUpdate
        // overwrites its time every frame.
        _currState.normalizedTime = 0;
        _currState.enabled = true;
		
	}
	
	internal void OnAnimationCompleted(){
	}
	
	public bool GetIsAnimPlaying(){
		return isPlaying;
	}
}
