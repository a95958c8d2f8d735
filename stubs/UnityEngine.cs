// Stand-in for the Unity engine: only what the plug-in calls. Input and GUI take the actions that the start
// reads; with no screen, each window, label and button prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static implicit operator bool(Object o) { return o != null; }
	}
	public class GameObject : Object
	{
		List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; }
		public Component AddComponent(Type type) { Component c = (Component)Activator.CreateInstance(type); c.gameObject = this; components.Add(c); return c; }
		/// <summary>
		/// Searches only this object's own components; Unity also searches child objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component { return (T)components.Find(c => c is T); }
	}
	public class Component : Object
	{
		public GameObject gameObject;
		/// <summary>
		/// Each component gets its own Transform here; in Unity every component of a GameObject
		/// shares one.
		/// </summary>
		public Transform transform = new Transform();
		public T GetComponent<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Transform { public Vector3 position; }
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public struct Rect { public Rect(float x, float y, float width, float height) { } }
	public enum Color { white, red, green, cyan }
	public enum KeyCode { Mouse1, Escape }
	public enum CursorLockMode { None, Locked }
	public enum FontStyle { Bold }
	public enum TextAnchor { MiddleCenter }
	public static class Input
	{
		public static string keyDown;
		public static bool GetKeyDown(KeyCode key) { return key.ToString() == keyDown; }
	}
	public static class Cursor
	{
		public static CursorLockMode lockState = CursorLockMode.Locked;
		public static bool visible;
	}
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; normal.textColor = other.normal.textColor; hover.textColor = other.hover.textColor; }
	}
	public class GUISkin { public GUIStyle button = new GUIStyle(), label = new GUIStyle(); }
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static Color backgroundColor;
		public static GUISkin skin = new GUISkin();
		public static string click;
		public static Rect Window(int id, Rect rect, WindowFunction func, string text) { Console.WriteLine("window " + text); func(id); return rect; }
		public static void DragWindow(Rect rect) { }
		public static bool Button(Rect rect, string text, GUIStyle style)
		{
			text = text.Replace("\n", "\\n");
			Console.WriteLine("button " + text + " " + style.normal.textColor);
			return text == click;
		}
	}
	public static class GUILayout
	{
		public static int dragSlider = -1;
		public static float dragValue;
		static int slider;
		public static void BeginArea(Rect rect) { slider = 0; }
		public static void EndArea() { }
		public static void Label(string text, GUIStyle style) { Console.WriteLine("label " + text.Trim()); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue) { return slider++ == dragSlider ? Math.Max(leftValue, Math.Min(rightValue, dragValue)) : value; }
	}
}
