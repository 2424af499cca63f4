// The start: builds the scenes, loads "Scene" and runs the game on commands from standard input.
using System;

Commands.Start();
string line;
while ((line = Console.ReadLine()) != null) Commands.Run(line);
