// Stand-in for UnityEngine's Animator (Unity is not on this machine). There is no animator controller asset: the
// host registers clips (AnimClip) for an animator. Each clip shows sprite frames evenly over its length and fires
// its animation events (AnimEvent) like SendMessage on the animator's object. A bool parameter set true starts the
// clip of the same name, and set false again returns to the first registered clip (the default state) if that clip
// was playing; Play(state) starts the clip of that name. A looping clip restarts at its end; any other clip holds
// its last frame. A final clip is a state without transitions out (a death): while it plays, bools start no other
// clip; Play still does. The frame shown is the Sprite named "<spriteSheet>_<frame>" on the object's SpriteRenderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// An animation event: at `time` seconds into the clip, `function` is sent to the animator's object.
	public class AnimEvent
	{
		public float time;
		public string function;

		public AnimEvent(float time, string function) { this.time = time; this.function = function; }
	}

	// An animation clip: `frames` are sprite frame numbers shown evenly over `length` seconds.
	public class AnimClip
	{
		public string name;
		public float length;
		public bool loop;
		public int[] frames;
		public bool final;
		public AnimEvent[] events;

		public AnimClip(string name, float length, bool loop, int[] frames, params AnimEvent[] events)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
			this.frames = frames;
			this.events = events;
		}
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		// Host: the sheet the frames are named after; the object's name when not set.
		public string spriteSheet;
		public float speed = 1f;
		// Host: the clips of this animator; the first is the default state.
		public List<AnimClip> clips = new List<AnimClip>();

		// Runtime state, not copied by Instantiate (a copy starts in its default state with default parameters).
		[NonSerialized] Dictionary<string, object> parameters;
		[NonSerialized] AnimClip current;
		[NonSerialized] float clipTime;
		[NonSerialized] float firedUpTo;
		[NonSerialized] int starts;

		public void AddClip(AnimClip clip) { clips.Add(clip); }

		Dictionary<string, object> Parameters { get { return parameters ?? (parameters = new Dictionary<string, object>()); } }

		T Get<T>(string name) { return Parameters.TryGetValue(name, out object v) && v is T t ? t : default(T); }

		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { Parameters[name] = value; }

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			Parameters[name] = value;
			if (current != null && current.final) return;
			if (value && !was) Start(Clip(name));
			else if (!value && was && current != null && current.name == name) Start(clips.Count > 0 ? clips[0] : null);
		}

		public void Play(string stateName)
		{
			AnimClip clip = Clip(stateName);
			if (clip != null) Start(clip);
		}

		AnimClip Clip(string name)
		{
			foreach (AnimClip clip in clips)
				if (clip.name == name) return clip;
			return null;
		}

		void Start(AnimClip clip)
		{
			if (clip == null) return;
			current = clip;
			starts++;
			clipTime = 0;
			firedUpTo = -1;
		}

		// Engine: once a frame, after Update and the coroutines and before LateUpdate, every enabled animator on an
		// active object advances.
		internal static void StepAll(float deltaTime)
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				Animator a = go.GetComponent<Animator>();	// an object has one Animator at most
				if (a != null && a.enabled) a.Advance(deltaTime * a.speed);
			}
		}

		void Advance(float dt)
		{
			if (current == null) Start(clips.Count > 0 ? clips[0] : null);
			if (current == null) return;
			AnimClip clip = current;
			clipTime += dt;
			if (clipTime >= clip.length)
			{
				if (!Fire(clip, clip.length)) return;
				if (clip.loop && clip.length > 0)
				{
					clipTime %= clip.length;
					firedUpTo = -1;
				}
				else clipTime = clip.length;
			}
			if (!Fire(clip, clipTime)) return;
			Show(clip);
		}

		// Sends the events in (firedUpTo, upTo]; false when an event started a clip or disabled the animator.
		bool Fire(AnimClip clip, float upTo)
		{
			int run = starts;
			foreach (AnimEvent e in clip.events)
			{
				if (e.time <= firedUpTo || e.time > upTo) continue;
				Messaging.Send(gameObject, e.function, null, false);
				if (starts != run || destroyed || !enabled) return false;
			}
			firedUpTo = upTo;
			return true;
		}

		void Show(AnimClip clip)
		{
			SpriteRenderer renderer = GetComponent<SpriteRenderer>();
			if (renderer == null || clip.frames == null || clip.frames.Length == 0) return;
			int index = clip.length > 0 ? (int)(clipTime / clip.length * clip.frames.Length) : 0;
			int frame = clip.frames[Math.Min(index, clip.frames.Length - 1)];
			string spriteName = (spriteSheet ?? gameObject.name) + "_" + frame;
			if (!sprites.TryGetValue(spriteName, out Sprite sprite))
				sprites[spriteName] = sprite = new Sprite { name = spriteName };
			renderer.sprite = sprite;
		}
	}
}
