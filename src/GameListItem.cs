using System;

namespace PcGameConsole
{
    /// <summary>
    /// One saved game: a line of GamesList.config.
    /// </summary>
    public class GameListItem
    {
        public string GameEXEPath { get; set; }

        public DateTime LastTimePlayed { get; set; }

        public TimeSpan TimePlayed { get; set; }
    }
}
