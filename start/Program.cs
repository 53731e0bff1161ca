// The start: loads the editor scripts as the Unity editor would, ticks update once, draws the focused window,
// then carries out one command a line from standard input until its end. Run it from the Unity project folder.
using System;
using UnityEditor;

EditorHost.Load(typeof(DalveVia.DalveVia_Help).Assembly);
EditorHost.Tick();
EditorHost.Draw(0, 0, null);
string line;
while ((line = Console.ReadLine()) != null)
    EditorHost.Command(line);
