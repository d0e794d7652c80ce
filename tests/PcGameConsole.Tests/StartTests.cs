/*
 * Start test: the saved games each get a button, the IP label is filled in, and the game played
 * last is shown first.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PcGameConsole.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_shows_a_button_for_each_saved_game_and_the_ip_from_the_setting()
        {
            App.PrepareDataFolder(@"/games/Alpha.exe", @"/games/Beta.exe,2026-01-02T10:00:00.0000000+00:00,01:30:00");

            using (App app = new App())
            {
                App.Until(() => app.GameButtons().Length == 2, "both saved games show");
                Assert.Equal("IP 127.0.0.1", App.Run(() => app.Get<Label>("IPLabel").Text));
                // The game played last comes first.
                Assert.Equal(new[] { "GameButton_Beta", "GameButton_Alpha" }, app.GameButtons().OrderBy(b => b.Left + b.Top * 10000).Select(b => b.Name));
            }
        }
    }
}
