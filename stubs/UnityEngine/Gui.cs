// Stand-in of the engine: the immediate-mode GUI records what it draws for the host to read.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public float fixedWidth, fixedHeight;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public static class Screen
	{
		public static int width = 640, height = 480;
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Engine.guiAngle += angle;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text)
		{
			Engine.gui.Add(new GUIItem { rect = position, text = text, angle = Engine.guiAngle });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void Label(Rect position, Texture image)
		{
			Engine.gui.Add(new GUIItem { rect = position, image = image ? image.name : string.Empty, angle = Engine.guiAngle });
		}

		// True in the frame where the host's pending click lies inside the button.
		public static bool Button(Rect position, string text)
		{
			Engine.gui.Add(new GUIItem { rect = position, text = text, angle = Engine.guiAngle, button = true });
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}
	}
}
