using System;

/// <summary>
/// The start: builds the scene, then runs frames and reads one command a line from standard input.
/// Options: --prefs FILE, --seed N, --ntp HOST.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "PlayerPrefs.json";
        int seed = 1;
        string ntp = null;
        // The loop steps by pairs, so a trailing option with no value is skipped; with three args,
        // only args[0] and args[1] are read.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs":
                    prefs = args[i + 1];
                    break;
                case "--seed":
                    seed = int.Parse(args[i + 1]);
                    break;
                case "--ntp":
                    ntp = args[i + 1];
                    break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    // Exit code 2 means a bad option; the scene never starts.
                    return 2;
            }
        }

        if (ntp != null)
        {
            GameManager.NtpServer = ntp;
            if (ntp == "127.0.0.1")
            {
                NtpServer.Start(ntp);
            }
        }

        Scene.Start(prefs, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line, Console.Out))
            {
                break;
            }
        }

        if (NtpServer.IsRunning)
        {
            NtpServer.Stop();
        }
        return 0;
    }
}
