using System;
using UnityEngine;

// Builds the scene, then plays it from one command a line until the input ends or the game quits.
ExampleScene.Build();
bool quit = false;
Application.quitting += () => quit = true;
string line;
while(!quit && (line = Console.ReadLine()) != null)
	ExampleScene.Command(line);
