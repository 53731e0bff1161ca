// Stand-in for the parts of the Unity engine (UnityEngine) that the editor scripts call.
// Its immediate-mode GUI draws as text lines on standard output, each control numbered [N] in drawing order.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public enum FontStyle { Normal, Italic }

    public enum FocusType { Keyboard }

    public class Texture
    {
        public string name;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public bool richText;
        public int fontSize;
        public FontStyle fontStyle;

        public static GUIStyle none = new GUIStyle();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            richText = other.richText;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle();

        public GUIStyle GetStyle(string styleName)
        {
            return styleName == "TextField" ? textField : label;
        }
    }

    public class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color backgroundColor;
    }

    public static class GUIUtility
    {
        // No control has the keyboard here, and no control id is 0.
        public static int keyboardControl;

        /// <summary>
        /// Unity hands out its own ids; this stub gives the number the next GUILayout control will
        /// take.
        /// </summary>
        public static int GetControlID(FocusType focus)
        {
            return GUILayout.lastControl + 1;
        }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect()
        {
            return new Rect();
        }
    }

    public static class GUILayout
    {
        internal static int lastControl;
        static int clicked, typedInto;
        static string typed;
        static int horizontal;
        static List<string> row = new List<string>();

        // Starts one pass of OnGUI with its input: a click on a control, or text typed into one.
        internal static void Begin(int click, int typeInto, string text)
        {
            lastControl = 0;
            clicked = click;
            typedInto = typeInto;
            typed = text;
        }

        internal static void Put(string text)
        {
            if (horizontal > 0)
                row.Add(text);
            else
                Console.WriteLine(text);
        }

        public static void Box(Texture image)
        {
            Put(image == null ? "[no image]" : "[image " + image.name + "]");
        }

        /// <summary>
        /// Unity leaves a gap in the layout here; this stub does nothing.
        /// </summary>
        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static void Label(string text)
        {
            Label(text, GUI.skin.label);
        }

        public static void Label(string text, GUIStyle style)
        {
            // Unity renders these rich-text tags as formatting; this stub strips them, so only the
            // words print.
            Put(style.richText ? Regex.Replace(text, "</?(b|i|size|color)(=[^>]*)?>", "") : text);
        }

        public static bool Button(string text)
        {
            Put("[" + ++lastControl + "] " + text);
            return clicked == lastControl;
        }

        internal static bool Foldout(bool foldout, string content)
        {
            bool open = clicked == ++lastControl ? !foldout : foldout;
            Put("[" + lastControl + "] " + (open ? "v " : "> ") + content);
            return open;
        }

        public static string TextField(string text, GUIStyle style)
        {
            if (typedInto == ++lastControl)
                text = typed;
            Put("[" + lastControl + "] [" + text + "]");
            return text;
        }

        public static void BeginHorizontal()
        {
            horizontal++;
        }

        public static void EndHorizontal()
        {
            if (--horizontal > 0)
                return;
            Console.WriteLine(string.Join("  ", row));
            row.Clear();
        }

        /// <summary>
        /// Unity returns the position as the user scrolled it; this stub hands back the given
        /// position, so the view never scrolls.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        /// <summary>
        /// Unity's option fixes a control's width; this stub ignores the width.
        /// </summary>
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }

    public static class Application
    {
        // There is no browser here: the URL is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(string message)
        {
            Console.WriteLine("Log: " + message);
        }

        public static void LogWarning(string message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(string message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}
