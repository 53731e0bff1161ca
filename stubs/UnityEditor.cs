// Stand-in for the parts of the Unity editor (UnityEditor) that the editor scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeOnLoadAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MenuItem : Attribute
    {
        public string menuItem;

        public MenuItem(string itemName) : this(itemName, false, 1000)
        {
        }

        public MenuItem(string itemName, bool isValidateFunction, int priority)
        {
            menuItem = itemName;
        }
    }

    public static class EditorApplication
    {
        public delegate void CallbackFunction();

        public static CallbackFunction update;
        public static bool isPlaying;
    }

    public class EditorWindow
    {
        internal static List<EditorWindow> windows = new List<EditorWindow>();
        public static EditorWindow focusedWindow;

        public GUIContent titleContent = new GUIContent("");
        public Vector2 minSize, maxSize;

        // Returns the open window of type T, else creates it; either way it becomes the focused window.
        public static T GetWindow<T>(bool utility) where T : EditorWindow
        {
            T window = windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = Activator.CreateInstance<T>();
                windows.Add(window);
                EditorHost.Send(window, "OnEnable");
            }
            focusedWindow = window;
            return window;
        }
    }

    public static class EditorGUILayout
    {
        public static bool Foldout(bool foldout, string content)
        {
            return GUILayout.Foldout(foldout, content);
        }
    }

    public static class EditorGUI
    {
        public static void LabelField(Rect position, string label, GUIStyle style)
        {
            GUILayout.Label(label, style);
        }
    }

    public static class AssetDatabase
    {
        // An asset is a file under the project folder, the working directory.
        public static object LoadAssetAtPath(string assetPath, Type type)
        {
            return File.Exists(assetPath) ? new Texture { name = Path.GetFileNameWithoutExtension(assetPath) } : null;
        }

        // Nothing to import here.
        public static void Refresh()
        {
        }
    }
}
