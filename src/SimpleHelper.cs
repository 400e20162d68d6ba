/*
 * Sets one world coordinate of a Transform, rebuilding the position since Vector3 comes back as a
 * copy.
 */
using UnityEngine;

public class SimpleHelper {

	public static void SetX(Transform target, float x) {
		Vector3 position = target.position;
		target.position = new Vector3(x, position.y, position.z);
	}

	public static void SetY(Transform target, float y) {
		Vector3 position = target.position;
		target.position = new Vector3(position.x, y, position.z);
	}
}
