/*
 * Starts the game: `dotnet run --project example -- [SCENE] [--swipe] [--seed N]`, then reads one
 * command a line from standard input and prints what the player sees after each.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "Main Menu";
        bool swipe = false;
        int seed = 1;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--swipe") swipe = true;
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else scene = args[i];
        }
        Host.Start(scene, swipe, seed);
        Console.WriteLine(Host.Report());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("$ " + line);
            try
            {
                Console.WriteLine(Host.Run(line));
            }
            catch (Exception e) when (e is FormatException || e is System.Collections.Generic.KeyNotFoundException)
            {
                Console.WriteLine("not understood: " + line);
            }
        }
    }
}
