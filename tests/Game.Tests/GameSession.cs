using System;
using System.IO;
using System.Text.Json.Nodes;
using Host;

namespace Game.Tests
{
    /// <summary>
    /// A game played the way a player plays it: through the host's command class, in a fresh save folder.
    /// </summary>
    public sealed class GameSession
    {
        /// <summary>
        /// One writer serves the whole session, and GameCommands keeps a reference to it, so Run
        /// clears this writer rather than replacing it.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        public string SaveDir { get; }
        public GameCommands Commands { get; }
        public string SavePath => Path.Combine(SaveDir, "SaveData.json");

        public GameSession(string saveDir = null)
        {
            // Each session gets a new GUID folder unless one is passed, so tests never share a
            // save. Passing a folder restarts the game on that folder's save.
            SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Commands = new GameCommands(_output);
            Commands.Start(SaveDir);
            // Sixty frames run before the constructor returns, so callers never see the very first
            // frame.
            Commands.Frames(60);
        }

        /// <summary>A game started on the given save file content, in a fresh save folder.</summary>
        public static GameSession OnSave(string saveJson)
        {
            var saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveDir);
            File.WriteAllText(Path.Combine(saveDir, "SaveData.json"), saveJson);
            return new GameSession(saveDir);
        }

        /// <summary>Runs command lines; returns what they printed.</summary>
        public string Run(params string[] lines)
        {
            // Run returns only what this batch printed, not the output of earlier calls or of the
            // constructor's frames.
            _output.GetStringBuilder().Clear();
            foreach (var line in lines)
            {
                Commands.Execute(line);
            }
            return _output.ToString();
        }

        public string Show() => Commands.Show();

        public JsonObject ReadSave() => JsonNode.Parse(File.ReadAllText(SavePath)).AsObject();

        public void WriteSave(JsonObject save) => File.WriteAllText(SavePath, save.ToJsonString());
    }
}
