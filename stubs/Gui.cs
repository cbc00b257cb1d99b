// A plain stand-in for the Unity engine's immediate-mode GUI and render assets (GUI, GUILayout,
// GUISkin, GUIStyle, GUIStyleState, Texture, Texture2D, Mesh, MeshFilter), written for this
// project. Nothing is drawn; buttons answer to the mouse state held by Input.
namespace UnityEngine
{
	public static class GUI
	{
		private static GUISkin m_skin = new GUISkin();

		public static Color color { get; set; } = Color.white;

		// Setting null goes back to the default skin, as in the engine.
		public static GUISkin skin
		{
			get { return m_skin; }
			set { m_skin = value ?? new GUISkin(); }
		}

		public static void Box(Rect position, string text)
		{
			// Drawing only: there is no screen.
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			// Drawing only: there is no screen.
		}

		// True while mouse button 0 is held over the rect, and on the frame it is released there.
		// GUI coordinates have their origin at the top left.
		public static bool RepeatButton(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			Vector2 gui_mouse = new Vector2(m.x, Screen.height - m.y);
			return (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && position.Contains(gui_mouse);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			// Drawing only: there is no screen.
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class Texture : Object
	{
	}

	// A blank texture: images are not decoded.
	public class Texture2D : Texture
	{
	}

	// Keeps the geometry it is given; it is not rendered.
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	// Holds the mesh shown by its object.
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}
}
