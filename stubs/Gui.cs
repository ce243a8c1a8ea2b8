// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine): nothing is drawn; each OnGUI
// pass records what it drew, and a button answers the host's click.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle { name = "label" };
	}

	/// <summary>One thing an OnGUI pass drew: its kind, the texture's or style's name, any text, where, and any rotation.</summary>
	public class Drawn
	{
		public string kind, name, text;
		public Rect rect;
		public float angle;
		public override string ToString()
		{
			return kind + " " + name + (text != "" ? " \"" + text + "\"" : "") + " at " + rect + (angle != 0 ? " turned " + Format.Number(angle) : "");
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();

		static void Draw(string kind, string name, string text, Rect rect)
		{
			Engine.drawing.Add(new Drawn { kind = kind, name = name, text = text, rect = rect, angle = Mathf.Atan2(matrix.m10, matrix.m00) * Mathf.Rad2Deg });
		}
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", image ? image.name : "none", "", position); }
		public static void Label(Rect position, string text) { Draw("Label", skin.label.name, text, position); }
		/// <summary>True once, for the click that falls inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", style.name, text, position);
			if (Engine.click is Vector2 c && position.Contains(c))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = Mathf.Cos(angle * Mathf.Deg2Rad), s = Mathf.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 r = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c };
			r.m03 = pivot.x - c * pivot.x + s * pivot.y;
			r.m13 = pivot.y - s * pivot.x - c * pivot.y;
			GUI.matrix = r * GUI.matrix;
		}
	}
}
