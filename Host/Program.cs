using UnityEngine;

// The start: builds the game's scenes as Unity would, opens Title and plays from standard input.
Scenes.Register();
Engine.LoadScene("Title");
Engine.Run(System.Console.In);
Engine.Quit();
