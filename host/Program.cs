using System;

namespace Host
{
    /// <summary>
    /// Starts the game and passes the player's typed commands to it, one a line.
    /// Usage: dotnet run --project host [SAVE_DIR]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var saveDir = args.Length > 0 ? args[0] : "save";
            var game = new GameCommands(Console.Out);
            game.Start(saveDir);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!game.Execute(line))
                {
                    break;
                }
            }
            return 0;
        }
    }
}
