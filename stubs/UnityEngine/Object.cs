// Stand-in for the Unity engine: the base of every engine object, with names, cloning,
// destruction and Unity's null rule (a destroyed object compares equal to null).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Unity can clone any object, but this stub casts the original to GameObject, so only
		/// whole game objects can be cloned here.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = (GameObject)(Object)original;
			return (T)(Object)Clone(source, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Unity destroys the object after the current frame's updates. This stub removes the
		/// component or hierarchy at once, and does nothing for targets that are neither game
		/// objects nor components.
		/// </summary>
		public static void Destroy(Object target)
		{
			if (target is GameObject) {
				((GameObject)target).DestroyHierarchy();
			} else if (target is Component) {
				Component part = (Component)target;
				part.gameObject.components.Remove(part);
				part.destroyed = true;
			}
		}

		/// <summary>
		/// Copies the hierarchy and every field of every component. References into the copied
		/// hierarchy are pointed at their copies; others keep their value.
		/// </summary>
		static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObjects(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component) {
					CopyFields((Component)pair.Key, (Component)pair.Value, copies);
				}
			}
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) {
				copy.AwakeHierarchy();
			}
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component part in source.components) {
				if (!(part is Transform)) {
					Component partCopy = (Component)Activator.CreateInstance(part.GetType(), true);
					partCopy.gameObject = copy;
					copy.components.Add(partCopy);
					copies[part] = partCopy;
				}
			}
			copy.transform.SetParentLocal(parent);
			foreach (Transform child in source.transform.children) {
				CopyObjects(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Unity copies only serialized fields, but here every instance field of the component type
		/// chain is copied.
		/// </summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.Name == "children" || field.Name == "parentRef") {
						continue;
					}
					object value = field.GetValue(source);
					if (value is Object && copies.ContainsKey((Object)value)) {
						value = copies[(Object)value];
					} else if (value is Object[]) {
						Object[] items = (Object[])((Object[])value).Clone();
						for (int i = 0; i < items.Length; i++) {
							if (!ReferenceEquals(items[i], null) && copies.ContainsKey(items[i])) {
								items[i] = copies[items[i]];
							}
						}
						value = items;
					}
					field.SetValue(copy, value);
				}
			}
		}
	}
}
