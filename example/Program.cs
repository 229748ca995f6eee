// Starts the game in the engine stand-in and plays it from typed commands, one a line.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line)) return;
        }
        Host.Run("quit");
    }
}
