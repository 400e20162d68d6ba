// Stand-in for the Unity engine: rendering is not rebuilt. Renderers, sprites, text meshes and
// materials only hold their values, so that the host can show them.
namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		internal Renderer owner;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;

		/// <summary>
		/// Each renderer has its own material, a copy made on first use (also after cloning).
		/// </summary>
		public Material material
		{
			get {
				if (ownMaterial == null || ownMaterial.owner != this) {
					ownMaterial = new Material { color = ownMaterial == null ? Color.white : ownMaterial.color, owner = this };
				}
				return ownMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}
}
