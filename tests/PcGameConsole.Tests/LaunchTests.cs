/*
 * Launch tests. A left click on a game button starts the game, the process is stored in
 * gameProcess, and it is cleared when the game ends. On exit the game's line in GamesList.config
 * is rewritten with the path, the last-played time and the play time summed so far, and the other
 * lines are left in place. The play time must also be recorded when a launcher exits at once or
 * the pad is lost during a game.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PcGameConsole.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void Playing_a_game_records_when_it_was_played_and_adds_up_its_play_time()
        {
            // The second argument matches the check that a play lasts at least one second.
            string game = App.MakeGame("Quick" + Guid.NewGuid().ToString("N").Substring(0, 6), 1);
            string other = "/games/Other.exe,2026-01-02T10:00:00.0000000+00:00,01:00:00";
            App.PrepareDataFolder(game, other);
            // The time is taken before the app starts, so the recorded last-played time must fall
            // between it and the check.
            DateTime start = DateTime.Now;

            using (App app = new App())
            {
                App.Until(() => app.GameButtons().Length == 2, "both games show");
                Control button = app.GameButtons().Single(b => (string)b.Tag == game);

                // Play clicks the button, waits for the process to start and end (allowing up to
                // 30 for the end), checks that the other line is unchanged, and returns the fields
                // of the played game's line.
                string[] Play()
                {
                    app.Call("GameButtonHandler", button, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                    App.Until(() => app.Get<Process>("gameProcess") != null, "the game starts");
                    App.Until(() => app.Get<Process>("gameProcess") == null, "the game ends", 30);
                    string[] lines = File.ReadAllLines(App.DataPath("GamesList.config"));
                    // The other game stays on the second line, so rewriting the played game keeps
                    // the order of the lines.
                    Assert.Equal(other, lines[1]);
                    return lines[0].Split(',');
                }

                string[] first = Play();
                Assert.Equal(game, first[0]);
                Assert.InRange(Convert.ToDateTime(first[1]), start, DateTime.Now);
                Assert.True(TimeSpan.Parse(first[2]) >= TimeSpan.FromSeconds(1));

                string[] second = Play();
                // The play time adds up across plays: the second total is at least the first plus
                // another second.
                Assert.True(TimeSpan.Parse(second[2]) >= TimeSpan.Parse(first[2]) + TimeSpan.FromSeconds(1));
                Assert.True(Convert.ToDateTime(second[1]) > Convert.ToDateTime(first[1]));
            }
            File.Delete(game);
        }

        [Fact]
        public void The_play_time_is_recorded_when_the_launcher_exits_at_once_or_the_pad_is_lost_mid_game()
        {
            // The launcher gets no second argument, and its recorded time is only checked to be
            // non-negative.
            string launcher = App.MakeGame("Launcher" + Guid.NewGuid().ToString("N").Substring(0, 6));
            string game = App.MakeGame("Padless" + Guid.NewGuid().ToString("N").Substring(0, 6), 2);
            string pad = Path.GetTempFileName();
            // A pressed button makes the pad active, so it is found before the games start.
            File.WriteAllText(pad, "Button 3");
            // The variable is set for this test alone, and the finally block clears it and deletes
            // the game files.
            Environment.SetEnvironmentVariable("SLIMDX_STUB_PAD", pad);
            App.PrepareDataFolder(launcher, game);

            try
            {
                using (App app = new App())
                {
                    App.Until(() => App.Run(() => app.Get<Timer>("joystickTimer").Enabled), "the pad is found");
                    App.Until(() => app.GameButtons().Length == 2, "both games show");

                    foreach (string path in new[] { launcher, game })
                    {
                        Control button = app.GameButtons().Single(b => (string)b.Tag == path);
                        app.Call("GameButtonHandler", button, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                        App.Until(() => app.Get<Process>("gameProcess") != null, "the game starts");
                        if (path == game)
                        {
                            // Deleting the pad file while the second game runs takes the pad away
                            // in the middle of the game.
                            File.Delete(pad);
                        }
                        App.Until(() => app.Get<Process>("gameProcess") == null, "the game ends", 30);
                        // After each game, whether it was the launcher or the game whose pad was
                        // lost, no game may still be marked in progress and the loading bar must
                        // be hidden.
                        Assert.False(app.Get<bool>("gameInProgress"));
                        Assert.False(App.Run(() => app.Get<Control>("LoadingBar").Visible));
                    }

                    string[] lines = File.ReadAllLines(App.DataPath("GamesList.config"));
                    Assert.True(TimeSpan.Parse(lines[0].Split(',')[2]) >= TimeSpan.Zero);
                    // The game ran for at least two seconds, and that time must still be recorded
                    // even though the pad was gone.
                    Assert.True(TimeSpan.Parse(lines[1].Split(',')[2]) >= TimeSpan.FromSeconds(2));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("SLIMDX_STUB_PAD", null);
                File.Delete(launcher);
                File.Delete(game);
            }
        }
    }
}
