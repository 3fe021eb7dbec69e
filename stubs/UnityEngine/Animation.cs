// Stand-in for Unity's Animation, AnimationState and AnimationClip (the Unity engine is not
// available here): clips by name and length, states whose time runs on scaled time with their
// speed (also backwards), Once and Loop wrapping, Play, Stop, Blend. A clip may carry a local
// position that it moves its own object's transform to over its length, from where the transform
// stood when it was played; the position holds at the end. No other property is animated.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		/// <summary>The local position the clip moves its object's transform to, if it has one.</summary>
		public Vector3? localPosition;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		internal Vector3 fromPosition;
		public float length { get { return clip.length; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 1f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		/// <summary>Clips set up by the host, added as states on first use.</summary>
		public AnimationClip[] clips = new AnimationClip[0];
		[System.NonSerialized] List<AnimationState> states;
		bool autoPlayed;

		static Animation() { Engine.BeforeUpdate += StepAll; }

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					if (clip != null) AddClip(clip, clip.name);
					foreach (var c in clips) if (c != null && this[c.name] == null) AddClip(c, c.name);
				}
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { var s = this[name]; return s == null ? null : s.clip; }
		public bool isPlaying { get { return States.Any(s => s.enabled); } }

		public void AddClip(AnimationClip newClip, string newName)
		{
			if (newClip == null) return;
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState { name = newName, clip = newClip, wrapMode = newClip.wrapMode });
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			var state = this[animation];
			if (state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var s in States) if (s != state) { s.enabled = false; s.time = 0; }
			state.enabled = true;
			state.weight = 1f;
			state.fromPosition = transform.localPosition;
			return true;
		}
		public void Blend(string animation, float targetWeight)
		{
			var state = this[animation];
			if (state == null) return;
			state.enabled = true;
			state.weight = targetWeight;
		}
		public void Stop()
		{
			foreach (var s in States) { s.enabled = false; s.time = 0; }
		}

		static void StepAll()
		{
			foreach (Animation a in Engine.FindObjects(typeof(Animation)))
				if (a.enabled) a.Step(Time.deltaTime);
		}

		void Step(float dt)
		{
			if (!autoPlayed) { autoPlayed = true; if (playAutomatically && clip != null && !isPlaying) Play(); }
			foreach (var s in States.Where(x => x.enabled))
			{
				s.time += dt * s.speed;
				if (s.clip.localPosition.HasValue)
					transform.localPosition = s.fromPosition + (s.clip.localPosition.Value - s.fromPosition) * (s.length > 0 ? Mathf.Clamp01(s.time / s.length) : 1f);
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				bool past = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
				if (!past) continue;
				if (mode == WrapMode.Loop && s.length > 0) s.time = ((s.time % s.length) + s.length) % s.length;
				else if (mode != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
			}
		}
	}
}
