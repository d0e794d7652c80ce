using System;
using System.IO;
using System.Linq;
using Xunit;

namespace PcGameConsole.Tests
{
    public class ExitTests
    {
        [Fact]
        public void Exit_deletes_only_the_apps_playlists_and_closes_the_program()
        {
            App.PrepareDataFolder();
            string music = Path.Combine(Path.GetTempPath(), "PcGameConsoleMusic" + Guid.NewGuid().ToString("N"));
            string playlists = Path.Combine(music, "Playlists");
            Directory.CreateDirectory(playlists);
            // Only the .wpl files named with PCGameConsolePlaylist may go; Mine.wpl and the .m3u
            // file must stay.
            foreach (string file in new[] { "Racing PCGameConsolePlaylist 1.wpl", "PCGameConsolePlaylist.wpl", "Mine.wpl", "PCGameConsolePlaylist.m3u" })
            {
                File.WriteAllText(Path.Combine(playlists, file), "");
            }

            App app = new App();
            app.WaitForStartup();
            app.Set("myMusicPath", music);
            app.Call("ExitButton_Click", null, EventArgs.Empty);

            // Ordinal sorting keeps the comparison independent of the order GetFiles returns.
            Assert.Equal(new[] { "Mine.wpl", "PCGameConsolePlaylist.m3u" }, Directory.GetFiles(playlists).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // Polled, as the close need not be finished when the handler returns.
            App.Until(() => app.Form.IsDisposed, "the window closes");
            Directory.Delete(music, true);
        }
    }
}
