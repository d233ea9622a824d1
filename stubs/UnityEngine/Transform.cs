// Stand-in for the game engine (UnityEngine): Transform, an object's place in the hierarchy and its pose (world pose = parent's pose composed with the local one).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The stub defines only Self, with the engine's value 1; the engine also has World = 0. Rotate
	/// treats any value other than Self, such as (Space)0, as world space.
	/// </summary>
	public enum Space
	{
		Self = 1
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPositionValue = new Vector3(0f, 0f, 0f);
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = new Vector3(1f, 1f, 1f);
		[NonSerialized] internal Transform parentRef;
		[NonSerialized] internal readonly List<Transform> ChildList = new List<Transform>();

		internal Transform()
		{
		}

		// ---- Local pose ----

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}

		// ---- World pose ----

		public Vector3 position
		{
			get { return parentRef == null ? localPositionValue : parentRef.TransformPoint(localPositionValue); }
			set { localPositionValue = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRef == null ? localRotationValue : parentRef.rotation * localRotationValue; }
			set { localRotationValue = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Approximate, as the engine's: the product of the scales up the hierarchy.
		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScaleValue : Vector3.Scale(parentRef.lossyScale, localScaleValue); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0f, 0f, 1f); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		static float Div(float a, float b)
		{
			return Math.Abs(b) < 1E-12f ? 0f : a / b;
		}

		// ---- Moving ----

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) {
				localRotationValue = localRotationValue * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-12f) {
				rotation = Quaternion.LookRotation(d);
			}
		}

		public void LookAt(Transform target)
		{
			if (target != null) {
				LookAt(target.position);
			}
		}

		// ---- Hierarchy ----

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, parentRef)) {
				return;
			}
			for (Transform t = newParent; t != null; t = t.parentRef) {
				if (ReferenceEquals(t, this)) {
					Debug.LogError("Cannot make " + name + " a child of itself");
					return;
				}
			}
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			if (parentRef != null) {
				parentRef.ChildList.Remove(this);
			}
			parentRef = newParent;
			if (newParent != null) {
				newParent.ChildList.Add(this);
			}
			if (worldPositionStays) {
				rotation = worldRot;
				position = worldPos;
				Vector3 ps = newParent != null ? newParent.lossyScale : new Vector3(1f, 1f, 1f);
				localScaleValue = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentRef != null) {
					t = t.parentRef;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return ChildList.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= ChildList.Count) {
				throw new UnityException("Transform child out of bounds");
			}
			return ChildList[index];
		}

		// A child by name, or a path of names "a/b".
		public Transform Find(string name)
		{
			if (name == null) {
				return null;
			}
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) {
					continue;
				}
				Transform next = null;
				foreach (Transform child in t.ChildList) {
					if (!child.removed && child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			// The loop here runs over a copy of the child list, so reparenting children during a
			// foreach neither skips nor repeats any of them. Unlike this stub, the engine's
			// enumerator reads the live children by index.
			return new List<Transform>(ChildList).GetEnumerator();
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
