/*
 * Tests for the game list. They drive a running App through its named controls, fields and
 * handlers, and check the saved list file GamesList.config and the game buttons. The tests cover
 * finding executables by scan, searching the found list, queuing ticked and unticked games, paging
 * through the buttons, removing a game, swapping in a new cover at start, and the finder skipping
 * linked folders. Each test starts from a data folder set up by App.PrepareDataFolder, and
 * App.Until waits for a condition before a check goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PcGameConsole.Tests
{
    public class GameListTests
    {
        [Fact]
        public void Scan_finds_a_new_exe_and_adding_it_saves_it_and_shows_its_button()
        {
            // A random suffix gives the executable a name no earlier run has used, so the scan
            // lists it as new; the file is deleted once the app is gone.
            string game = App.MakeGame("ScanFound" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // With no paths passed, the saved list ends up holding only the game this test adds,
            // as the assertion on the file expects.
            App.PrepareDataFolder();

            using (App app = new App())
            {
                App.Until(() => App.Run(() => app.Get<Button>("LoadGamesButton").Visible), "the scan button shows");
                app.Call("LoadGamesButton_Click", null, EventArgs.Empty);
                ListView list = app.Get<ListView>("FoundGamesListView");
                // The longer limit of 120 gives the scan time to finish before the test fails.
                App.Until(() => App.Run(() => list.Visible && list.Items.Count > 0), "the scan lists the executables", 120);

                // An item's Tag holds the full path, so the new game is picked by path, not by
                // display name, and ticking it queues it for adding.
                App.Run(() => list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == game).Checked = true);
                app.Call("AddGamesButton_Click", null, EventArgs.Empty);

                // The file holds one game per line, and a game that has just been added is written
                // as its path alone, with no other fields.
                Assert.Equal(new[] { game }, File.ReadAllLines(App.DataPath("GamesList.config")));
                App.Until(() => app.GameButtons().Any(b => (string)b.Tag == game), "the added game shows");
                // Adding closes the found list, so it must be hidden once the button shows.
                Assert.False(App.Run(() => list.Visible));
            }
            File.Delete(game);
        }

        [Fact]
        public void Search_filters_by_name_and_path_and_takes_quotes_and_brackets_as_text()
        {
            App.PrepareDataFolder();

            using (App app = new App())
            {
                // The names hold a quote, square brackets and a percent sign, and the search must
                // match each of them as plain characters.
                List<FileInfo> files = new[] { "/a/O'Brien.exe", "/a/[Beta] Game.exe", "/b/Gamma.exe", "/a/50%.exe" }.Select(f => new FileInfo(f)).ToList();
                app.Call("PopulateGameList", files);
                ListView list = app.Get<ListView>("FoundGamesListView");
                TextBox search = app.Get<TextBox>("SearchGames");
                // Shown sets the search text and returns the item texts left after the change, so
                // each assertion sees the list as filtered by that text alone.
                string[] Shown(string text) => App.Run(() =>
                {
                    search.Text = text;
                    return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                });

                // The match ignores case: "o'b" finds O'Brien.exe.
                Assert.Equal(new[] { "O'Brien.exe" }, Shown("o'b"));
                Assert.Equal(new[] { "[Beta] Game.exe" }, Shown("[beta]"));
                Assert.Equal(new[] { "50%.exe" }, Shown("50%"));
                // No name contains "/b", so Gamma.exe can only match through its folder path.
                Assert.Equal(new[] { "Gamma.exe" }, Shown("/b"));
                // One name contains a space, yet a search of a single space shows all four, so
                // blank text filters nothing.
                Assert.Equal(4, Shown(" ").Length);
            }
        }

        [Fact]
        public void Ticks_queue_new_games_to_add_and_saved_games_to_remove()
        {
            App.PrepareDataFolder("/a/Saved.exe");

            using (App app = new App())
            {
                // The app must have loaded the saved game before the found list is built, or
                // Saved.exe could not start out ticked.
                App.Until(() => app.GameButtons().Length == 1, "the saved game shows");
                app.Call("PopulateGameList", new[] { "/a/Saved.exe", "/a/New.exe" }.Select(f => new FileInfo(f)).ToList());
                ListView list = app.Get<ListView>("FoundGamesListView");
                ListViewItem Item(string name) => list.Items.Cast<ListViewItem>().Single(i => i.Text == name);

                // The saved game starts ticked; the rebuild of the list queues nothing.
                Assert.True(App.Run(() => Item("Saved.exe").Checked && !Item("New.exe").Checked));
                // Items ticked while the list is rebuilt must not be queued; only a change the
                // user makes counts.
                Assert.Empty(app.Get<List<GameListItem>>("gamesToAdd"));

                App.Run(() => Item("New.exe").Checked = true);
                App.Run(() => Item("Saved.exe").Checked = false);
                Assert.Equal("/a/New.exe", app.Get<List<GameListItem>>("gamesToAdd").Single().GameEXEPath);
                Assert.Equal("/a/Saved.exe", app.Get<List<GameListItem>>("gamesToRemove").Single().GameEXEPath);

                // Ticking a game again takes it off the removal queue.
                App.Run(() => Item("Saved.exe").Checked = true);
                Assert.Empty(app.Get<List<GameListItem>>("gamesToRemove"));

                // Adding keeps the saved game in its place and appends the new one after it.
                app.Call("AddGamesButton_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "/a/Saved.exe", "/a/New.exe" }, File.ReadAllLines(App.DataPath("GamesList.config")));
            }
        }

        [Fact]
        public void Next_shows_the_games_past_the_first_page_and_previous_shows_it_again()
        {
            // Seventeen games fill one page of 15 plus two more, and the two-digit numbers make a
            // text sort match their order.
            string[] games = Enumerable.Range(1, 17).Select(i => "/games/Game" + i.ToString("00") + ".exe").ToArray();
            App.PrepareDataFolder(games);

            using (App app = new App())
            {
                App.Until(() => app.GameButtons().Length == 15, "the first page shows");
                Label next = app.Get<Label>("NextGames");
                Label previous = app.Get<Label>("PreviousGames");
                Assert.True(App.Run(() => next.Visible && !previous.Visible));

                app.Call("NextGames_Click", null, EventArgs.Empty);
                // Tags are sorted before comparing, so the check does not depend on the order of
                // the buttons.
                Assert.Equal(new[] { games[15], games[16] }, app.GameButtons().Select(b => (string)b.Tag).OrderBy(t => t));
                Assert.True(App.Run(() => !next.Visible && previous.Visible));

                app.Call("PreviousGames_Click", null, EventArgs.Empty);
                Assert.Equal(games.Take(15), app.GameButtons().Select(b => (string)b.Tag).OrderBy(t => t));
                Assert.True(App.Run(() => next.Visible && !previous.Visible));
            }
        }

        [Fact]
        public void Removing_a_game_rewrites_the_list_without_it_and_drops_its_button()
        {
            // A saved line can carry a last-played time and a play time after the path, separated
            // by commas.
            App.PrepareDataFolder("/games/Keep.exe", "/games/Drop.exe,2026-01-02T10:00:00.0000000+00:00,01:00:00");

            using (App app = new App())
            {
                App.Until(() => app.GameButtons().Length == 2, "both games show");
                // Paths are compared without regard to case.
                app.Call("RemoveGame", "/GAMES/drop.exe");

                // Keep.exe's line is written back, and Drop.exe's line goes with all of its
                // fields.
                Assert.Equal(new[] { "/games/Keep.exe" }, File.ReadAllLines(App.DataPath("GamesList.config")));
                // A button is named GameButton_ plus the game's file name without its extension.
                Assert.Equal(new[] { "GameButton_Keep" }, app.GameButtons().Select(b => b.Name));
            }
        }

        [Fact]
        public void A_new_cover_replaces_the_old_one_at_the_next_start()
        {
            App.PrepareDataFolder("/games/Covered.exe");
            // The old cover is a single byte, named after the game file with a .png extension.
            File.WriteAllBytes(App.DataPath("Covered.png"), new byte[] { 1 });
            byte[] newCover = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mP4z8AAAAMBAQD3A0FDAAAAAElFTkSuQmCC");
            // A file with _New before the extension is the new cover, waiting to replace the old
            // one.
            File.WriteAllBytes(App.DataPath("Covered_New.png"), newCover);

            using (App app = new App())
            {
                // The swap is already done when the constructor returns: the new bytes are in
                // Covered.png, and the _New file is gone.
                Assert.Equal(newCover, File.ReadAllBytes(App.DataPath("Covered.png")));
                Assert.False(File.Exists(App.DataPath("Covered_New.png")));
                App.Until(() => app.GameButtons().Length == 1, "the game shows");
                // The old one-byte file is not an image, so an image of the width the test expects
                // can only come from the new cover.
                Assert.Equal(1, App.Run(() => ((PictureBox)app.GameButtons()[0]).Image.Width));
            }
        }

        [Fact]
        public void The_game_finder_skips_linked_folders()
        {
            // A unique folder under the temp path keeps this run apart from others.
            string root = Path.Combine(Path.GetTempPath(), "PcGameConsoleFinder" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "real"));
            File.WriteAllText(Path.Combine(root, "real", "Found.exe"), "");
            // The symbolic link makes real reachable a second time as link, so a finder that
            // followed links would list Found.exe twice.
            System.Diagnostics.Process.Start("ln", "-s " + Path.Combine(root, "real") + " " + Path.Combine(root, "link")).WaitForExit();

            // Only files under this root are kept, so executables elsewhere on the machine do not
            // affect the check; the folder is deleted before asserting.
            List<FileInfo> found = new GameFinder().GetExeFiles().Where(f => f.FullName.StartsWith(root)).ToList();
            Directory.Delete(root, true);

            Assert.Equal(new[] { Path.Combine(root, "real", "Found.exe") }, found.Select(f => f.FullName));
        }
    }
}
