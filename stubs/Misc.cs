// Stand-in for the rest of UnityEngine that the game calls: Debug (to standard output),
// PlayerPrefs (kept in a text file in the working folder), Animator, MeshRenderer, Sprite and the
// script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) {
		}
	}

	/// <summary>
	/// Ints and floats by key, loaded from PlayerPrefs.txt at first use; Save writes them all.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if(prefs == null) {
					prefs = new Dictionary<string, object>();
					foreach(string[] line in File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t')) : new string[0][]) {
						prefs[line[0]] = line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
					}
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) {
			return Prefs.ContainsKey(key);
		}

		public static int GetInt(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value;
		}

		public static float GetFloat(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static void SetFloat(string key, float value) {
			Prefs[key] = value;
		}

		public static void DeleteAll() {
			Prefs.Clear();
		}

		public static void Save() {
			File.WriteAllLines(file, Prefs.Select(pref => pref.Key + "\t" + (pref.Value is int ? "int" : "float") + "\t" + ((IFormattable)pref.Value).ToString(null, CultureInfo.InvariantCulture)));
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		/// <summary>
		/// Only stores the value in this stub; Unity also passes it to the animation state machine,
		/// which can change state.
		/// </summary>
		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class Sprite : Object {
	}

	public class HideInInspector : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored in this stub, unlike Unity, where adding the component also adds the
		/// required one.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}
}
