using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PcGameConsole.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void Playing_a_game_records_when_it_was_played_and_adds_up_its_play_time()
        {
            string game = App.MakeGame("Quick" + Guid.NewGuid().ToString("N").Substring(0, 6), 1);
            string other = "/games/Other.exe,2026-01-02T10:00:00.0000000+00:00,01:00:00";
            App.PrepareDataFolder(game, other);
            DateTime start = DateTime.Now;

            using (App app = new App())
            {
                App.Until(() => app.GameButtons().Length == 2, "both games show");
                Control button = app.GameButtons().Single(b => (string)b.Tag == game);

                string[] Play()
                {
                    app.Call("GameButtonHandler", button, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                    App.Until(() => app.Get<Process>("gameProcess") != null, "the game starts");
                    App.Until(() => app.Get<Process>("gameProcess") == null, "the game ends", 30);
                    string[] lines = File.ReadAllLines(App.DataPath("GamesList.config"));
                    Assert.Equal(other, lines[1]);
                    return lines[0].Split(',');
                }

                string[] first = Play();
                Assert.Equal(game, first[0]);
                Assert.InRange(Convert.ToDateTime(first[1]), start, DateTime.Now);
                Assert.True(TimeSpan.Parse(first[2]) >= TimeSpan.FromSeconds(1));

                string[] second = Play();
                Assert.True(TimeSpan.Parse(second[2]) >= TimeSpan.Parse(first[2]) + TimeSpan.FromSeconds(1));
                Assert.True(Convert.ToDateTime(second[1]) > Convert.ToDateTime(first[1]));
            }
            File.Delete(game);
        }
    }
}
