// The host: it plays Unity's part. It makes the scene's root, Game, runs a frame and prints its
// screen, then for each argument clicks the button with that caption and runs and prints another.
using System;
using UnityEngine;

new GameObject("Game").AddComponent<Game>();
Console.Write(PlayerLoop.Frame());
foreach (string caption in args)
{
	PlayerLoop.Click(caption);
	Console.WriteLine("-- clicked " + caption);
	Console.Write(PlayerLoop.Frame());
}
