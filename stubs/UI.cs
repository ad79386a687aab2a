// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the controls keep
// their values and call what the scene wired to them; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void Invoke() {
			foreach(UnityAction call in calls.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			calls.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach(UnityAction<T0> call in calls.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;

		public void SetNativeSize() {
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();

		/// <summary>
		/// A press does nothing unless the button is interactable and active.
		/// </summary>
		public void Press() {
			if(interactable && enabled && gameObject.activeInHierarchy) {
				onClick.Invoke();
			}
		}
	}

	/// <summary>
	/// A new value calls onValueChanged, as a drag would.
	/// </summary>
	public class Slider : Behaviour {
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value {
			get { return current; }
			set {
				if(current != value) {
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Toggle : Behaviour {
		bool on = true;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn {
			get { return on; }
			set {
				if(on != value) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}
