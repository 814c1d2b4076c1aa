/*
 * Starts the game, prints its screen, then echoes and runs each input line.
 */
using System;

Game.Start();
Console.WriteLine(Game.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(Game.Do(line));
}
