// Stand-in for the Unity editor's own part: it loads the editor scripts, ticks EditorApplication.update,
// invokes menu items and draws the focused window with the input handed to it. The start and the tests call it alike.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEditor
{
    public static class EditorHost
    {
        static Dictionary<string, MethodInfo> menu = new Dictionary<string, MethodInfo>();

        // Runs the static constructor of each [InitializeOnLoad] class and lists each [MenuItem], with no window open.
        public static void Load(Assembly scripts)
        {
            EditorWindow.windows.Clear();
            EditorWindow.focusedWindow = null;
            foreach (Type type in scripts.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    foreach (MenuItem item in method.GetCustomAttributes<MenuItem>())
                        menu[item.menuItem] = method;
                if (type.IsDefined(typeof(InitializeOnLoadAttribute)))
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            }
        }

        public static void Tick()
        {
            EditorApplication.update?.Invoke();
        }

        // Carries out one typed command, `menu PATH`, `click N` or `type N TEXT`, then draws the focused window.
        public static void Command(string line)
        {
            string[] words = line.Split(' ', 3);
            int control = 0;
            bool numbered = words.Length > 1 && int.TryParse(words[1], out control);
            if (line.StartsWith("menu ") && menu.TryGetValue(line.Substring(5), out MethodInfo item))
            {
                item.Invoke(null, null);
                Draw(0, 0, null);
            }
            else if (numbered && words[0] == "click")
                Draw(control, 0, null);
            else if (numbered && words[0] == "type")
                Draw(0, control, words.Length > 2 ? words[2] : "");
            else
                Console.WriteLine("Commands: menu PATH (" + string.Join(", ", menu.Keys) + "), click N, type N TEXT");
        }

        public static void Draw(int click, int typeInto, string text)
        {
            EditorWindow window = EditorWindow.focusedWindow;
            if (window == null)
                return;
            Console.WriteLine("=== " + window.titleContent.text + " ===");
            GUILayout.Begin(click, typeInto, text);
            Send(window, "OnGUI");
        }

        // Calls a message method such as OnEnable or OnGUI, public or not, as Unity does.
        internal static void Send(object target, string message)
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}
