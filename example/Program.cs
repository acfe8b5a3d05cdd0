/*
 * Starts the game as the Unity player would: loads the Splash scene, steps frames at 60 a second
 * of game time, and reads the player's taps as commands from standard input, one a line (see
 * README). PlayerPrefs live in the file named by the first argument, else game.prefs.json here.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start(args.Length > 0 ? args[0] : "game.prefs.json");
        string line;
        while ((line = Console.ReadLine()) != null && Game.Command(line)) { }
        Game.Quit();
    }
}
