// Stand-in for the Unity engine's frame, screen, input, camera and drawing (a renderer is not
// rebuilt): the host sets the screen and the input; GUI calls are recorded for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets the mouse, the touches and the tilt before a frame.</summary>
	public static class Input
	{
		private static bool held;
		private static bool down;
		private static bool up;

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		/// <summary>Presses or lets go of the left button; a change shows as Down or Up for one frame.</summary>
		public static void SetMouseButton(bool pressed)
		{
			down |= pressed && !held;
			up |= !pressed && held;
			held = pressed;
		}

		internal static void EndFrame()
		{
			down = false;
			up = false;
		}
	}

	/// <summary>
	/// A plain top-down orthographic view: screen x/y are world x/z around the camera at a fixed
	/// number of pixels a unit, screen depth is the height below the camera, rays point straight down.
	/// </summary>
	public class Camera : Behaviour
	{
		public const float pixelsPerUnit = 20f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects.ToArray())
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera && camera.enabled && go.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public RenderTexture targetTexture { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - c.x) * pixelsPerUnit, Screen.height / 2f + (position.z - c.z) * pixelsPerUnit, c.y - position.y);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / pixelsPerUnit, c.y - position.z, c.z + (position.y - Screen.height / 2f) / pixelsPerUnit);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, -1f, 0f));
		}

		/// <summary>No pixels are drawn.</summary>
		public void Render()
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			name = "Texture2D";
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			name = "RenderTexture " + width + "x" + height;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Records what is drawn where, one line a call, for the host to print.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("DrawTexture " + Name(image) + " " + position);
		}

		public static void Label(Rect position, Texture image)
		{
			drawn.Add("Label " + Name(image) + " " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("Label \"" + text + "\" " + position);
		}

		/// <summary>True when the host's click of this frame falls in the rect (GUI y runs down).</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("Button \"" + text + "\" " + position);
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		private static string Name(Texture image)
		{
			return image ? image.name : "none";
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }

		public override string ToString()
		{
			return text;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}
}
