// Stand-in for Unity's Transform and RectTransform: position, rotation and scale in a parent
// hierarchy, moved in local axes. Scale does not reach children here.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// A new parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			// Unity also divides out the parent's scale when setting a world position; this setter
			// ignores it, so a scaled parent gives a different localPosition here.
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		internal void SetParentRaw(Transform value) {
			if(parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if(value != null) {
				value.children.Add(this);
			}
		}

		internal virtual void CopyFrom(Transform original) {
			localPosition = original.localPosition;
			localRotation = original.localRotation;
			localScale = original.localScale;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;

		/// <summary>
		/// Corners around a centred pivot: bottom left, top left, top right, bottom right.
		/// </summary>
		public void GetLocalCorners(Vector3[] fourCornersArray) {
			float x = sizeDelta.x / 2, y = sizeDelta.y / 2;
			fourCornersArray[0] = new Vector3(-x, -y, 0);
			fourCornersArray[1] = new Vector3(-x, y, 0);
			fourCornersArray[2] = new Vector3(x, y, 0);
			fourCornersArray[3] = new Vector3(x, -y, 0);
		}

		internal override void CopyFrom(Transform original) {
			base.CopyFrom(original);
			sizeDelta = ((RectTransform)original).sizeDelta;
		}
	}
}
