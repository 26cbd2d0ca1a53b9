using System;
using System.IO;

/// <summary>
/// Starts the game headless: loads the scene, then plays typed commands, one a line, from standard
/// input or from a file, printing the screen after each.
/// Usage: dotnet run --project example [-- [--save DIR] [COMMAND_FILE]]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string saveDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "block-fitting-game");
        TextReader input = Console.In;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length)
            {
                saveDirectory = args[++i];
            }
            else
            {
                input = File.OpenText(args[i]);
            }
        }

        GameHost host = new GameHost(saveDirectory);
        Console.WriteLine("commands: " + GameHost.Commands);
        Console.Write(host.Screen());

        string line;
        while (!host.Ended && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(host.Execute(line));
        }
        return 0;
    }
}
