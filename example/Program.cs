using System;

// The start: the game's scenes, then the user's actions, one a line (see README.md), each followed by one frame.
Host.Start ();
string line;
while ((line = Console.ReadLine ()) != null)
	if (line.Trim ().Length > 0)
		Host.Run (line);
