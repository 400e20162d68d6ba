// Stand-in for the Unity engine's UI module: a text element and the canvas scaler, as the menu
// uses them. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class CanvasScaler : MonoBehaviour
	{
	}
}
