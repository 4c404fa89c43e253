// The start: loads the level's scene, then plays one typed command a line, each followed by a frame and a
// status line. At the end of input the scene unloads, which writes the save.
using System;
using UnityEngine;

PlayerController pc = Level.Load ();
Console.WriteLine (Level.Status (pc));
for (string line; (line = Console.ReadLine ()) != null;)
	Console.WriteLine (Level.Step (pc, line));
Scene.Unload ();
