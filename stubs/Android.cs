// Stand-in of the Android device behind Unity's Java bridge (UnityEngine): no Java runs. A Java object keeps
// its class and the calls made on it; the UnityPlayer class's currentActivity keeps the intents started on it.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public readonly string className;
		public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args) => calls.Add((methodName, args));
		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		static readonly Dictionary<string, object> statics = new Dictionary<string, object> {
			["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
			["android.content.Intent.EXTRA_TEXT"] = "android.intent.extra.TEXT",
			["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("android.app.Activity"),
		};

		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) => (T)statics[className + "." + fieldName];
	}
}
