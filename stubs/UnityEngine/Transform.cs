// Stand-in for the Unity engine: positions in a parent/child hierarchy. World position is the
// parent's world position plus the parent's world scale times the local position; rotation is
// stored, not applied.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Setting parent saves the world position, relinks both children lists through SetParentLocal,
	/// then writes that position back, converting it to local coordinates.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		public Quaternion rotation = Quaternion.identity;
		Transform parentRef;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentRef; }
			set {
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.position + Vector3.Scale(parentRef.lossyScale, localPosition); }
			set {
				if (parentRef == null) {
					localPosition = value;
				} else {
					Vector3 scale = parentRef.lossyScale;
					Vector3 offset = value - parentRef.position;
					localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
				}
			}
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		internal void SetParentLocal(Transform newParent)
		{
			if (parentRef != null) {
				parentRef.children.Remove(this);
			}
			parentRef = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
		}

		static float Divide(float value, float scale)
		{
			return scale == 0f ? 0f : value / scale;
		}
	}
}
