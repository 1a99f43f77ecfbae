// Stand-in for the Unity engine: the immediate GUI, which records each draw of the frame
// (the texture's name or the quoted text, its rectangle, its rotation) instead of painting it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
	}

	public struct Drawn
	{
		public string what;
		public Rect rect;
		public float angle;
		public Vector2 pivot;
		public float alpha;

		public override string ToString() =>
			$"{what} {rect.x:0},{rect.y:0},{rect.width:0},{rect.height:0}" + (angle != 0 ? $" turned {angle:0.#} about {pivot.x:0},{pivot.y:0}" : "") + (alpha < 1 ? $" alpha {alpha:0.##}" : "");
	}

	public static class GUI
	{
		public static Color color = Color.white;
		// what this frame drew, in order
		public static List<Drawn> drawn = new List<Drawn>();
		internal static float angle;
		internal static Vector2 pivot;

		static void Draw(string what, Rect rect) { drawn.Add(new Drawn { what = what, rect = rect, angle = angle, pivot = pivot, alpha = color.a }); }

		public static void DrawTexture(Rect position, Texture2D image) { Draw(image.name, position); }

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { Draw(image.name, position); }

		public static void Label(Rect position, string text, GUIStyle style) { Draw("\"" + text + "\"", position); }

		// the scripts draw their labels with it and read the touches themselves
		public static void Button(Rect position, string text, GUIStyle style) { Draw("\"" + text + "\"", position); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.angle += angle;
			GUI.pivot = pivotPoint;
		}
	}
}
