using System;

// Start: dotnet run --project example -- [Scene] [--seed N] [--data DIR] [--log]; commands on standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "Title", data = null; int? seed = null; bool log = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--log") log = true;
            else scene = args[i];
        }
        Host.Start(scene, seed, data, log);
        Host.Run(Console.In, Console.Out);
    }
}
