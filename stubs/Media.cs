// Stand-ins of Unity's animator, audio, sprites and web helper (UnityEngine), of its UI (UnityEngine.UI) and
// of the scene-manager namespace: they keep what the scripts set on them, and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
	}

	public class AudioClip : Object {
		public float length;
	}

	// Keeps what played; a clip keeps isPlaying true for its length.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public List<AudioClip> played { get; } = new List<AudioClip>();
		float playingUntil;

		public bool isPlaying => Engine.clock < playingUntil;
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add(clip);
			playingUntil = Math.Max(playingUntil, Engine.clock + clip.length);
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class WWW {
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Slider : Component { }
}

namespace UnityEngine.SceneManagement {
	// Only the namespace is used: the scripts load levels through Application.
	public static class SceneManager { }
}
