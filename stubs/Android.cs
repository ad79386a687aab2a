// Stand-in for Unity's bridge to Android's Java classes, here only the phone's share sheet: the
// objects record the calls made on them, and startActivity logs the intent they describe.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		static readonly Dictionary<string, string> constants = new Dictionary<string, string> {
			{ "ACTION_SEND", "android.intent.action.SEND" },
			{ "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "EXTRA_TEXT", "android.intent.extra.TEXT" }
		};

		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
		}

		/// <summary>
		/// Gives back this same object as T, unlike Unity, which returns the Java method's result,
		/// so any T other than AndroidJavaObject or its base types fails the cast.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args.Select(arg => arg is AndroidJavaObject ? ((AndroidJavaObject)arg).Describe() : arg)) + ")");
			if(methodName == "startActivity") {
				Debug.Log(className + " " + calls.Last());
			}
		}

		public T GetStatic<T>(string fieldName) {
			if(typeof(T) == typeof(string)) {
				return (T)(object)constants[fieldName];
			}
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		string Describe() {
			return className + " { " + string.Join(" ", calls) + " }";
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
