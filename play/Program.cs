// The start: loads the main menu, then plays the game from typed commands, one a line, until the
// input ends.
using System;

Host host = new Host();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    Console.Write(host.Run(line));
}
