// Stand-in for the Unity engine: legacy Animation. States by clip name advance each frame; a clip
// that ends starts the queued one. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public float weight = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		internal object Copy() { return MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<string> queue = new List<string>();

		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out AnimationState s) ? s : null; }
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			states[newName] = new AnimationState { clip = newClip, name = newName, wrapMode = newClip.wrapMode };
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			queue.Clear();
			Start(s, mode);
			return true;
		}

		void Start(AnimationState s, PlayMode mode)
		{
			foreach (AnimationState other in states.Values)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) other.enabled = false;
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			s.weight = 1f;
		}

		/// <summary>
		/// Every CrossFade overload ignores fadeLength. The clip starts at once at full weight and
		/// the others on its layer, or all of them with StopAll, stop at once. Unity fades them
		/// over fadeLength instead, 0.3 seconds when none is given.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }

		/// <summary>Plays the clip once the ones playing now have ended.</summary>
		public AnimationState CrossFadeQueued(string name, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			// This stub queues the clip's own state and returns it, and it starts with no fade.
			// Unity returns a separate queued copy of the state.
			if (!isPlaying && queue.Count == 0) Start(s, PlayMode.StopSameLayer);
			else queue.Add(name);
			return s;
		}

		public void Blend(string name, float targetWeight)
		{
			AnimationState s = this[name];
			if (s == null) return;
			s.enabled = true;
			// The weight is set at once, whereas Unity moves it towards targetWeight over 0.3
			// seconds by default.
			s.weight = targetWeight;
		}

		public void Stop()
		{
			queue.Clear();
			foreach (AnimationState s in states.Values) s.enabled = false;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.enabled = false;
		}

		/// <summary>
		/// Empty: Unity keeps the clips on the layer playing in step, while this stub leaves their
		/// times as they are.
		/// </summary>
		public void SyncLayer(int layer) { }

		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
				copy.states[pair.Key] = (AnimationState)pair.Value.Copy();
			copy.queue = new List<string>(queue);
			return copy;
		}

		internal override void Tick(float deltaTime)
		{
			bool ended = false;
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? s.clip.wrapMode : s.wrapMode;
				if (s.time < s.length || mode == WrapMode.Loop || mode == WrapMode.PingPong) continue;
				if (mode == WrapMode.ClampForever) s.time = s.length;
				else
				{
					s.enabled = false;
					ended = true;
				}
			}
			if (ended && !isPlaying && queue.Count > 0)
			{
				AnimationState next = this[queue[0]];
				queue.RemoveAt(0);
				Start(next, PlayMode.StopSameLayer);
			}
		}
	}
}
