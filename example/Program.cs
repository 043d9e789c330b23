// The start: builds the scene, then reads typed commands, one a line, until quit, the end of input
// or the game's own quit.
using System;

Scene.Build();
Host theHost = new Host(Console.Out);
Console.WriteLine(Host.itsUsage);
for (string theLine; (theLine = Console.ReadLine()) != null;)
	if (!theHost.Command(theLine))
		break;
