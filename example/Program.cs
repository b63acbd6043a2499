// Starts the game: dotnet run --project example -- SCENE [--data DIR] [--seed N], then typed commands
// on standard input, one a line (see Host.Help).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || args[0].StartsWith("-"))
        {
            Console.WriteLine("usage: SCENE [--data DIR] [--seed N]   (scenes: Tap, Idle, maintitle, garden, ready2battle, battle)\n" + Host.Help);
            return 1;
        }
        string data = null;
        int seed = 1;
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Host host;
        try { host = Host.Start(args[0], data, seed); }
        catch (Exception e) { Console.WriteLine("error: " + e.Message); return 1; }
        Console.WriteLine("scene " + args[0] + " ready; type help");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Do(line);
        if (!host.Quit) host.Do("quit");
        return 0;
    }
}
