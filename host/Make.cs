// The host's helpers for building scenes the way the Unity editor's scene files would hold them:
// objects, components, blank placeholder textures, silent clips and filled-in inspector fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Make
{
	public static GameObject Object(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static GameObject Object(string name, Transform parent) { return Object(name, parent, parent == null ? Vector3.zero : parent.position); }

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static T Child<T>(string name, Transform parent, Vector3 position) where T : Component
	{
		return Object(name, parent, position).AddComponent<T>();
	}

	public static Texture2D Texture(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	public static AnimationClip Anim(string name, float length, WrapMode wrapMode)
	{
		return new AnimationClip { name = name, length = length, wrapMode = wrapMode };
	}

	/// <summary>An Animation holding the given clips, the first one its default.</summary>
	public static Animation Animation(GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
			if (clip != null) animation.AddClip(clip, clip.name);
		animation.clip = clips.Length > 0 ? clips[0] : null;
		return animation;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Fills every empty Texture2D, Texture2D[] and GUIStyle field of an inspector: arrays get the
	/// count given (names from the table, else field[i]), styles are named after their field.
	/// </summary>
	public static void Inspector(object target, Dictionary<string, string[]> arrays, Func<string, (int, int)> size)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(target) != null) continue;
			(int w, int h) = size(f.Name);
			if (f.FieldType == typeof(Texture2D)) f.SetValue(target, Texture(f.Name, w, h));
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(target, new GUIStyle { name = f.Name, fixedWidth = w, fixedHeight = h });
			else if (f.FieldType == typeof(Texture2D[]) && arrays.TryGetValue(f.Name, out string[] names))
			{
				Texture2D[] textures = new Texture2D[names.Length];
				for (int i = 0; i < names.Length; i++) textures[i] = Texture(names[i] ?? f.Name + "[" + i + "]", w, h);
				f.SetValue(target, textures);
			}
		}
	}

	public static string[] Count(int count) { return new string[count]; }
}
