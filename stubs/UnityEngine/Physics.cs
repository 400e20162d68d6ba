// Stand-in for the Unity engine: cameras without projection, box colliders and rays that hit
// the box nearest the camera.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Holds(Vector3 point)
		{
			Vector3 middle = transform.position + Vector3.Scale(center, transform.lossyScale);
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			return System.Math.Abs(point.x - middle.x) <= System.Math.Abs(half.x) && System.Math.Abs(point.y - middle.y) <= System.Math.Abs(half.y);
		}
	}

	/// <summary>
	/// A screen point (x, y) is the world point (x, y) plus the camera's own x and y.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get {
				foreach (GameObject item in Engine.objects) {
					Camera found = item.GetComponent<Camera>();
					if (found != null && item.activeInHierarchy && item.tag == "MainCamera") {
						return found;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return new Vector3(screen.x + transform.position.x, screen.y + transform.position.y, screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray { origin = new Vector3(screen.x + transform.position.x, screen.y + transform.position.y, transform.position.z) };
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Among active box colliders on a layer of the mask that hold the ray's point, the one
		/// nearest the camera (smallest z) is hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			foreach (GameObject item in Engine.objects.ToArray()) {
				BoxCollider box = item.GetComponent<BoxCollider>();
				if (box != null && item.activeInHierarchy && (layerMask & (1 << item.layer)) != 0 && box.Holds(ray.origin)
					&& (hit.collider == null || item.transform.position.z < hit.collider.transform.position.z)) {
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
