/*
 * Runs the console's game mode, saved-games list and gamepad handling on a partial Form1. Game
 * mode stops the optional services that are running and records only the ones it stopped, under
 * _gameModeLock, so the restore step, which also runs when the form closes, restarts just those.
 * Saved games live in GamesList.config in the data folder as comma-separated lines whose first
 * field is the exe path, and every read or rewrite of that file takes gamesListLock. In the
 * found-games list, ticks become add and remove queues that the Add button writes to that file. A
 * gamepad is chosen by its first input and then drives a window-toggle timer, a cursor-and-scroll
 * loop and in-game hotkeys, while UI work from worker threads is marshalled through RunOnUiThread.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using BunifuAnimatorNS;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.StartPanel;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using SlimDX;
using SlimDX.DirectInput;
using System.CodeDom.Compiler;
using Microsoft.Win32;
using static System.IO.Directory;
using static System.IO.File;
using System.Reflection;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using System.Data;

namespace PcGameConsole
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Tries to stop each running service named in useLessServices and records the ones it
        /// brought down, so RestoreOptionalServicesAfterGameMode restarts only services this method
        /// stopped and leaves alone those that were already off.
        /// </summary>
        private void StopOptionalServicesForGameMode()
        {
            // Each stop waits at most 3 seconds; a slower service is still recorded if it reports
            // StopPending after the wait.
            TimeSpan stopTimeout = TimeSpan.FromSeconds(3);

            lock (_gameModeLock)
            {
                // Clearing first means the list holds only the services stopped by this call.
                servicesToTurnOn.Clear();

                foreach (string serviceName in useLessServices)
                {
                    try
                    {
                        // Any other failure, such as an unknown service name or missing rights,
                        // lands in the empty outer catch and skips only that service.
                        using (var sc = new ServiceController(serviceName))
                        {
                            // Refresh is needed because ServiceController caches its status; only
                            // a service that reads Running is stopped and recorded.
                            sc.Refresh();
                            if (sc.Status != ServiceControllerStatus.Running)
                                continue;

                            sc.Stop();

                            try
                            {
                                // A timeout is swallowed here, because the status is re-read below
                                // and that decides whether the service counts as stopped.
                                sc.WaitForStatus(ServiceControllerStatus.Stopped, stopTimeout);
                            }
                            catch (System.ServiceProcess.TimeoutException)
                            {
                            }

                            sc.Refresh();

                            // StopPending counts as stopped so that a slow service is still
                            // restarted later; the restore step waits for it to reach Stopped
                            // before starting it.
                            if (sc.Status == ServiceControllerStatus.Stopped ||
                                sc.Status == ServiceControllerStatus.StopPending)
                            {
                                // The Contains check keeps a name listed twice in useLessServices
                                // from being recorded twice.
                                if (!servicesToTurnOn.Contains(serviceName))
                                    servicesToTurnOn.Add(serviceName);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the services recorded by StopOptionalServicesForGameMode, allowing up to 5
        /// seconds for each wait.
        /// </summary>
        private void RestoreOptionalServicesAfterGameMode()
        {
            List<string> snapshot;
            // The list is copied and cleared under the lock so the slow start calls run outside
            // it, and a second call, such as the one from Form1_FormClosed, finds nothing to do.
            lock (_gameModeLock)
            {
                snapshot = servicesToTurnOn.ToList();
                servicesToTurnOn.Clear();
            }

            if (snapshot.Count == 0)
                return;

            var timeout = TimeSpan.FromSeconds(5);

            foreach (string serviceName in snapshot)
            {
                try
                {
                    using (var sc = new ServiceController(serviceName))
                    {
                        // A service that is already running or starting is left alone.
                        sc.Refresh();
                        if (sc.Status == ServiceControllerStatus.Running ||
                            sc.Status == ServiceControllerStatus.StartPending)
                            continue;

                        // A service still stopping from game mode cannot be started yet, so this
                        // waits for Stopped first.
                        if (sc.Status == ServiceControllerStatus.StopPending)
                        {
                            try
                            {
                                sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            }
                            catch (System.ServiceProcess.TimeoutException)
                            {
                            }

                            sc.Refresh();
                        }

                        // Any other status, such as Paused or a StopPending that outlasted the
                        // wait, is skipped, and because the list was already cleared that service
                        // is not tried again.
                        if (sc.Status != ServiceControllerStatus.Stopped)
                            continue;

                        sc.Start();

                        try
                        {
                            // A timeout only ends the wait; the start has already been requested
                            // and the loop moves on to the next service.
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                        }
                        catch (System.ServiceProcess.TimeoutException)
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Services are restored when the form closes, and the catch keeps a failure there from
        /// breaking the close.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                RestoreOptionalServicesAfterGameMode();
            }
            catch
            {
            }
        }

        private void PlayGameModeEnabled()
        {
            if (sounds)
            {
                // Rewinding the stream lets the same sound play from its start on every call.
                gameModeEnabled.Stream.Position = 0;
                gameModeEnabled.Play();
            }
        }

        private void PlayGameModeDisabled()
        {
            if (sounds)
            {
                // Same rewind as in PlayGameModeEnabled; nothing plays while sounds is false.
                gameModeDisabled.Stream.Position = 0;
                gameModeDisabled.Play();
            }
        }

        private void Minimize()
        {
            // These window helpers can be called from worker threads, so the state change is
            // marshalled with a blocking Invoke when needed.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => WindowState = FormWindowState.Minimized));
                return;
            }

            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Sets the window to Normal, not FormWindowState.Maximized.
        /// </summary>
        private void Maximize()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => WindowState = FormWindowState.Normal));
                return;
            }

            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Blocks the calling thread until the game exits, polling the pad every 500 ms for
        /// hotkeys. Any failure to acquire or poll the pad, or a lost pad, ends the polling early,
        /// and hotkeys stop working until the next game.
        /// </summary>
        private void GameIsRunningMode(Process gameProcess)
        {
            // comboHeld remembers whether record and select were both down on the previous poll,
            // so the toggle fires on the press and not on every poll. Example: if the combo is
            // held for three polls, only the first poll starts StartStopRecording.
            bool comboHeld = false;
            try
            {
                while (!gameProcess.HasExited)
                {
                    // With no pad the loop only waits, so the method still blocks until the game
                    // exits.
                    if (stick != null)
                    {
                        // Acquire the joystick
                        if (stick.Acquire().IsFailure)
                        {
                            break;
                        }

                        // Poll events from joystick
                        if (stick.Poll().IsFailure)
                        {
                            break;
                        }

                        // Get the state of the joystick
                        if (Result.Last.IsFailure)
                        {
                            break;
                        }

                        // Result.Last holds the outcome of the most recent SlimDX call, here Poll,
                        // so the check above guards this read of the state.
                        JoystickState state = stick.GetCurrentState();

                        bool[] buttons = state.GetButtons();

                        // Pressing record and select together toggles recording on a worker thread so
                        // the poll loop keeps running. While both buttons stay held, it is toggled
                        // only once.
                        if (buttons[recordButton] && buttons[selectButton] && !comboHeld)
                        {
                            Task.Run(() =>
                            {
                                StartStopRecording();
                            });
                        }
                        comboHeld = buttons[recordButton] && buttons[selectButton];

                        // This combo is not edge-triggered like the record combo: while select and
                        // unlock stay down, EnableMouse runs again on every 500 ms poll.
                        if (buttons[selectButton] && buttons[unlockButton])
                        {
                            EnableMouse();
                        }
                    }

                    // The blocking Wait keeps this method synchronous; a tap shorter than 500 ms
                    // can fall between two polls.
                    Task.Delay(500).Wait();
                }
            }
            catch (DirectInputException)
            {
                // A lost pad ends the polling like a failed one.
            }

            // The game is waited for even when the polling ended early.
            gameProcess.WaitForExit();
        }

        /// <summary>
        /// Removes one game by path, then reloads the saved list and rebuilds the game buttons from
        /// it; any error is shown in a message box instead of being thrown.
        /// </summary>
        private void RemoveGame(string gamePath)
        {
            try
            {
                // Only the path is set because RemoveGames matches on GameEXEPath alone.
                RemoveGames(new List<GameListItem> { new GameListItem { GameEXEPath = gamePath } });
                alreadyLoadedGames = ReadLoadedGames() ?? new();
                RemoveGamesButtons();
                ShowTheseGames(alreadyLoadedGames);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Oops");
            }
        }

        /// <summary>
        /// Rewrites GamesList.config without the lines of these games; paths are compared without
        /// regard to case.
        /// </summary>
        private void RemoveGames(List<GameListItem> games)
        {
            lock (gamesListLock)
            {
                // If the file does not exist there is nothing to remove, and no file is created.
                string configFile = GetDataFolder() + @"\GamesList.config";
                if (!File.Exists(configFile))
                {
                    return;
                }
                HashSet<string> paths = new HashSet<string>(games.Select(g => g.GameEXEPath), StringComparer.OrdinalIgnoreCase);
                // The first comma field of each line is compared with the set. Example: the line
                // C:\Games\a.exe,... is dropped when the set holds c:\games\A.EXE. ReadAllLines
                // reads the whole file before WriteAllLines reopens it, and kept lines are written
                // back unchanged.
                File.WriteAllLines(configFile, File.ReadAllLines(configFile).Where(l => !paths.Contains(l.Split(',')[0])).ToArray());
            }
        }

        /// <summary>
        /// Appends games to GamesList.config, one line a game, leaving out those already saved.
        /// </summary>
        private void AddGames(List<GameListItem> games)
        {
            // ReadLoadedGames takes gamesListLock again inside this lock; Monitor locks are
            // re-entrant for the same thread, so the nested lock does not block.
            lock (gamesListLock)
            {
                HashSet<string> saved = new HashSet<string>(ReadLoadedGames().Select(g => g.GameEXEPath), StringComparer.OrdinalIgnoreCase);
                // Using saved.Add as the filter skips paths already in the file and also drops
                // repeats within games, because Add returns false for a path already in the set.
                // Example: games A, a and B with A saved gives only B.
                List<string> lines = games.Select(g => g.GameEXEPath).Where(saved.Add).ToList();
                if (lines.Any())
                {
                    // New lines hold only the path, so ReadLoadedGames gives these games
                    // DateTime.MinValue and TimeSpan.MinValue. AppendAllLines creates the file if
                    // it is missing.
                    File.AppendAllLines(GetDataFolder() + @"\GamesList.config", lines);
                }
            }
        }

        // Saves a cover as <gameName>.png in the data folder.
        private bool WriteImage(byte[] image, string gameName)
        {
            try
            {
                // Any write failure, such as a gameName with characters not allowed in a file
                // name, returns false instead of throwing.
                File.WriteAllBytes(GetDataFolder() + @"\" + gameName + ".png", image);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static Image LoadCoverImageUnlocked(string filePath)
        {
            // Read whole file into memory so the file handle is closed immediately
            byte[] bytes = File.ReadAllBytes(filePath);
            // Because the file is already closed here, the cover file can be replaced or deleted
            // while its image is on screen.
            return ImageFromBytes(bytes);
        }

        private static Image ImageFromBytes(byte[] bytes)
        {
            using var ms = new MemoryStream(bytes);

            // Load the image (this keeps a lock on the source stream) then clone it and
            // dispose the temporary image so the MemoryStream can be disposed immediately.
            using (Image temp = Image.FromStream(ms))
            {
                // Bitmap clone copies pixel data and does not rely on the original stream
                return new Bitmap(temp);
            }
        }

        private void AddControl(BunifuTransition bunifuTransition, Control control)
        {
            // Calls itself again on the UI thread through RunOnUiThread, which waits, so the
            // control is added and animated before a worker caller continues.
            if (InvokeRequired)
            {
                RunOnUiThread(() => AddControl(bunifuTransition, control));
                return;
            }

            Controls.Add(control);
            control.BringToFront();
            bunifuTransition.ShowSync(control, true, BunifuAnimatorNS.Animation.Mosaic);
        }

        private void RunOnUiThread(Action action, bool wait = true)
        {
            // Returning early on a disposing or disposed form keeps late callbacks from worker
            // threads from touching dead controls.
            if (action == null || IsDisposed || Disposing) return;
            try
            {
                if (!IsHandleCreated)
                {
                    // Defer until handle is ready
                    EventHandler onCreated = null;
                    // The handler unsubscribes itself before re-running, so each deferred action
                    // runs once, and it goes back through RunOnUiThread to get the usual thread
                    // check.
                    onCreated = (s, e) =>
                    {
                        HandleCreated -= onCreated;
                        RunOnUiThread(action, wait);
                    };
                    HandleCreated += onCreated;
                    return;
                }

                // The wait flag matters only when called off the UI thread. Calls that race with
                // the form closing can throw ObjectDisposedException or InvalidOperationException;
                // both are swallowed, and the action then does not run.
                if (InvokeRequired)
                {
                    // With wait false, BeginInvoke is used so the caller does not wait.
                    // This avoids deadlocks when the UI thread is blocked waiting on the caller.
                    if (wait)
                        Invoke(action);
                    else
                        BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private Tuple<int, int> FindRightButtonSizeForScreen()
        {
            Rectangle screenSize = Screen.PrimaryScreen.Bounds;
            // Button size is 17% of the primary screen's width by 25% of its height, in integer
            // math. Example: 1920 x 1080 gives 1920 * 17 / 100 = 326 and 1080 * 25 / 100 = 270.
            return new Tuple<int, int>(screenSize.Width * 17 / 100, screenSize.Height * 25 / 100);
        }

        private bool GamesLoaded()
        {
            // Only the file's existence counts; an empty GamesList.config still returns true.
            return File.Exists(GetDataFolder() + @"\GamesList.config");
        }

        private async Task PutTaskDelay(int milliseconds)
        {
            // The delay is awaited rather than blocked on, so the retry pause in connectToJoystick
            // does not hold a thread.
            await Task.Delay(milliseconds);
        }

        private void Notify(string text)
        {
            // wait is false, so worker threads post the update and move on. An empty text still
            // makes the label visible, only blank.
            RunOnUiThread(() =>
            {
                try
                {
                    Notifications.Text = text;
                    Notifications.BringToFront();
                    Notifications.Visible = true;
                }
                catch
                {
                }

            }, false);
        }

        private void PopulateGameList(List<FileInfo> files)
        {
            // The whole build runs on the UI thread and waits, because the list view, search box,
            // dt and dv are all touched together.
            RunOnUiThread(() =>
            {
                HideLoadingGames();
                ShowAddGames();

                FoundGamesListView.View = View.Details;
                if (FoundGamesListView.Columns.Count == 0)
                {
                    FoundGamesListView.Columns.Add("Name", 150);
                    FoundGamesListView.Columns.Add("Path", 500);
                }

                // create DataTable once
                if (dt == null)
                {
                    // dt is built once and reused by later scans; FillDataTable replaces only its
                    // rows.
                    dt = new DataTable();
                    dt.Columns.Add("Name", typeof(string));
                    dt.Columns.Add("Path", typeof(string));
                }

                // Fast bulk fill
                FillDataTable(files);

                // compute alreadyLoadedGames
                alreadyLoadedGames = ReadLoadedGames() ?? new();

                // Use a DataView for efficient filtering
                dv = dt.DefaultView;

                // optionally apply filter from textbox
                ApplySearchFilter(SearchGames.Text); // sets dv.RowFilter

                // alreadyLoadedGames has to be read before this call, because PopulateListView
                // ticks saved games from it.
                PopulateListView(dv);

                SearchGames.Focus();
            });
        }

        private void FillDataTable(List<FileInfo> files)
        {
            if (dt == null) return;

            // BeginLoadData turns off notifications and constraint checks during the bulk add. The
            // finally makes EndLoadData run even when files is null and the table is left empty.
            dt.BeginLoadData();
            try
            {
                dt.Rows.Clear();
                if (files == null) return;

                // Batch add rows
                foreach (var fi in files)
                {
                    if (fi == null) continue;
                    // Name and directory go into separate columns and are joined again by
                    // PopulateListView; a file with no directory gets an empty Path.
                    dt.Rows.Add(fi.Name, fi.DirectoryName ?? string.Empty);
                }
            }
            finally
            {
                dt.EndLoadData();
            }
        }

        private void PopulateListView(DataView view)
        {
            if (view == null) return;

            RunOnUiThread(() =>
            {
                // The three sets ignore case to match how paths are compared in the config file,
                // and a null list counts as empty.
                var loaded = new HashSet<string>(alreadyLoadedGames?.Select(g => g.GameEXEPath) ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
                var toAdd = new HashSet<string>(gamesToAdd?.Select(g => g.GameEXEPath) ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
                var toRemove = new HashSet<string>(gamesToRemove?.Select(g => g.GameEXEPath) ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);

                // While this flag is set, FoundGamesListView_ItemCheck ignores events, so ticks
                // placed here are not turned into queue entries.
                _suppressListViewCheckEvents = true;
                FoundGamesListView.BeginUpdate();
                try
                {
                    FoundGamesListView.Items.Clear();
                    FoundGamesListView.ShowItemToolTips = true;

                    foreach (DataRowView rowView in view)
                    {
                        var name = Convert.ToString(rowView["Name"]) ?? string.Empty;
                        var directory = Convert.ToString(rowView["Path"]) ?? string.Empty;
                        var fullPath = Path.Combine(directory, name);

                        // A row is ticked when it is queued to be added, or when it is saved and
                        // not queued to be removed, so the user's ticks survive refiltering.
                        // Example: a saved game the user unticked stays unticked after the search
                        // text changes.
                        bool shouldCheck = toAdd.Contains(fullPath) || (loaded.Contains(fullPath) && !toRemove.Contains(fullPath));

                        // Add games
                        var li = new ListViewItem(new[] { name, directory });
                        // Tag holds the full path so BuildExeFullPath can return it without
                        // joining the columns again.
                        li.Tag = fullPath;
                        li.Checked = shouldCheck;
                        li.ToolTipText = $"{name} in {directory}";
                        FoundGamesListView.Items.Add(li);
                    }

                }
                finally
                {
                    // EndUpdate and the flag reset sit in finally, so an exception during the fill
                    // still unfreezes the list and lets check events through again.
                    FoundGamesListView.EndUpdate();
                    _suppressListViewCheckEvents = false;
                }

                // Scroll to the top only if there are items
                if (FoundGamesListView.Items.Count > 0) FoundGamesListView.EnsureVisible(0);
            });
        }

        private void SearchGames_TextChanged(object sender, EventArgs e)
        {
            // Before the first scan dv is null, and typing does nothing.
            if (dv == null) return;
            ApplySearchFilter(SearchGames.Text);
            PopulateListView(dv);
        }

        /// <summary>
        /// A ticked game that is not saved yet is queued to be added; an unticked saved game is
        /// queued to be removed. Ticks that PopulateListView sets are ignored.
        /// </summary>
        private void FoundGamesListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_suppressListViewCheckEvents) return;

            // Both queues are cleared of this path first, so repeated ticking leaves at most one
            // entry. Example: untick a saved game and it is queued to be removed; tick it again
            // and it leaves that queue and, being saved, is not queued to be added.
            string path = BuildExeFullPath(FoundGamesListView.Items[e.Index]);
            Predicate<GameListItem> samePath = g => string.Equals(g.GameEXEPath, path, StringComparison.OrdinalIgnoreCase);
            gamesToAdd.RemoveAll(samePath);
            gamesToRemove.RemoveAll(samePath);

            // alreadyLoadedGames is the saved list as read when the found-games list was built.
            bool loaded = alreadyLoadedGames.Exists(samePath);
            if (e.NewValue == CheckState.Checked && !loaded)
            {
                gamesToAdd.Add(new GameListItem { GameEXEPath = path });
            }
            else if (e.NewValue != CheckState.Checked && loaded)
            {
                gamesToRemove.Add(new GameListItem { GameEXEPath = path });
            }
        }

        private void AddGamesButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A path cannot be in both queues, so adding before removing gives the same result
                // in either order; the list is closed even when saving fails.
                AddGames(gamesToAdd);
                RemoveGames(gamesToRemove);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Oops");
            }
            CloseAddGames_Click(sender, e);
        }

        // Closes the list of found games and shows the saved games again.
        private void CloseAddGames_Click(object sender, EventArgs e)
        {
            FoundGamesListView.Visible = false;
            SearchGames.Visible = false;
            AddGamesLabel.Visible = false;
            AddGamesButton.Visible = false;
            CloseAddGames.Visible = false;
            RemoveGamesButtons();
            InitLoadGamesWorker();
        }

        private void LoadGamesButton_Click(object sender, EventArgs e)
        {
            // Clearing gameFinder is what lets DoScanWork scan again.
            gameFinder = null;
            LoadGamesButton.Visible = false;
            InitScanWorker();
        }

        // The '+' button: adds one game picked by hand.
        private void AddGameManuallyButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "Game (*.exe)|*.exe";
                    openFileDialog.Multiselect = false;
                    // Cancelling returns before the buttons are torn down, so the screen stays as
                    // it was.
                    if (openFileDialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(openFileDialog.FileName))
                    {
                        return;
                    }
                    // AddGames skips an exe that is already saved, so picking the same file twice
                    // adds one line.
                    AddGames(new List<GameListItem> { new GameListItem { GameEXEPath = openFileDialog.FileName } });
                }
                RemoveGamesButtons();
                InitLoadGamesWorker();
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Oops");
            }
        }

        private void NextGames_Click(object sender, EventArgs e)
        {
            // The page on screen becomes the last of the pages before.
            prevSetOfGames.AddRange(currentSetOfGames);
            currentSetOfGames.Clear();
            RemoveGamesButtons();
            // ToList gives ShowTheseGames a copy, separate from nextSetOfGames itself.
            ShowTheseGames(nextSetOfGames.ToList(), next: true);
            ShowPrevGames();
        }

        private void PreviousGames_Click(object sender, EventArgs e)
        {
            // The page on screen goes back in front of the following pages, and the last full
            // page of the pages before is shown.
            nextSetOfGames.InsertRange(0, currentSetOfGames);
            currentSetOfGames.Clear();
            RemoveGamesButtons();
            // pageSize is the number of button columns times one row fewer than fit, with each
            // factor at least 1. Example: a 1920 x 1080 screen with resolution (326, 270) gives
            // 1920 / 326 = 5 and 1080 / 270 - 1 = 3, so 15 games.
            int pageSize = Math.Max(1, Screen.PrimaryScreen.Bounds.Width / resolution.Item1) * Math.Max(1, Screen.PrimaryScreen.Bounds.Height / resolution.Item2 - 1);
            // Skip takes the last pageSize games; with fewer saved before, Math.Max keeps the skip
            // at 0 and all of them are shown.
            ShowTheseGames(prevSetOfGames.Skip(Math.Max(0, prevSetOfGames.Count - pageSize)).ToList(), previous: true);
            ShowNextGames();
            // The back button stays only while earlier games remain in prevSetOfGames.
            if (!prevSetOfGames.Any())
            {
                HidePrevGames();
            }
            else
            {
                ShowPrevGames();
            }
        }

        // Any click dismisses the notice.
        private void Form1_Click(object sender, EventArgs e)
        {
            Notifications.Visible = false;
        }

        private void ApplySearchFilter(string text)
        {
            if (dv == null) return;
            // Blank or whitespace-only text clears the filter and shows every row.
            if (string.IsNullOrWhiteSpace(text))
            {
                dv.RowFilter = string.Empty; // clear filter
                return;
            }

            // Example: the text "  halo " becomes the filter Name LIKE '%halo%' OR Path LIKE
            // '%halo%', which matches anywhere in either column.
            var trimmed = text.Trim();
            // Escape single quotes inside the filter value
            var safe = EscapeDataViewLike(trimmed);

            // Search both Name and Path columns
            dv.RowFilter = $"Name LIKE '%{safe}%' OR Path LIKE '%{safe}%'";
        }

        private static string EscapeDataViewLike(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            // First escape single quote then LIKE wildcards & brackets
            var v = value.Replace("'", "''");
            // The bracket is escaped before the wildcards because their escapes add brackets:
            // escaping % first would turn % into [%] and then into [[]%]. Example: 50% becomes
            // 50[%] and O'Neil becomes O''Neil.
            v = v.Replace("[", "[[]")
                 .Replace("%", "[%]")
                 .Replace("*", "[*]");
            return v;
        }

        private static string BuildExeFullPath(ListViewItem item)
        {
            if (item == null) return string.Empty;

            // Prefer Tag if you store it
            if (item.Tag is string t && !string.IsNullOrEmpty(t))
                return t;

            // Fallback to subitems
            if (item.SubItems.Count < 2) return item.Text ?? string.Empty;
            // Without a Tag, the path is rebuilt from the Path column (subitem 1) and the Name
            // column (subitem 0), the order in which PopulateListView adds them.
            return Path.Combine(item.SubItems[1].Text, item.SubItems[0].Text);
        }

        private List<GameListItem> ReadLoadedGames()
        {
            // Each line reads as path, last played and time played; missing or empty fields become
            // DateTime.MinValue and TimeSpan.MinValue. A missing file or folder gives an empty
            // list, never null.
            List<GameListItem> games = new List<GameListItem>();

            if (GamesLoaded())
            {
                // The lock on gamesListLock makes reads of the config file wait for other code that
                // locks the same object.
                lock (gamesListLock)
                {

                    var configPath = GetDataFolder();
                    if (Directory.Exists(configPath))
                    {
                        var configFile = configPath + @"\GamesList.config";
                        if (File.Exists(configFile))
                        {

                            foreach (string gameLine in File.ReadLines(configFile))
                            {
                                var gamePath = gameLine.Split(',').FirstOrDefault();
                                // Example: C:\Games\a.exe,,01:30:00 has an empty second field, so
                                // lastPlayed is MinValue, and timePlayed is 1 hour 30 minutes. A
                                // date the current culture cannot parse throws to the caller.
                                DateTime lastPlayed = gameLine.Split(',').Count() >= 2 && !string.IsNullOrEmpty(gameLine.Split(',')[1]) ? Convert.ToDateTime(gameLine.Split(',')[1]) : DateTime.MinValue;
                                // With more than three fields, the last field, not the third, is
                                // parsed as the time played.
                                TimeSpan timePlayed = gameLine.Split(',').Count() > 2 && !string.IsNullOrEmpty(gameLine.Split(',')[2]) ? TimeSpan.Parse(gameLine.Split(',').LastOrDefault()) : TimeSpan.MinValue;
                                games.Add(new GameListItem { GameEXEPath = gamePath, LastTimePlayed = lastPlayed, TimePlayed = timePlayed });
                            }
                        }
                        return games;
                    }
                }
            }
            return games;
        }

        private void AppendTexttoRichTextBox(string text)
        {
        }

        /// <summary>
        /// Being async void, this returns at its first await and its retries run in the background;
        /// both catch paths keep exceptions from reaching the caller.
        /// </summary>
        private async void connectToJoystick()
        {
            try
            {
                var joySticks = GetSticks();

                if (joySticks != null && joySticks.Any())
                {
                    Notify(string.Empty);
                    // Notify(string.Empty) blanks the hint, then the pads are watched on a
                    // thread-pool thread.
                    await Task.Run(() => FindActivePad(joySticks));
                }
                else
                {
                    Notify("Want to experience PCGameConsole in full? Connect your VGamepad/wireless/wired Gamepad!");
                    // Retries every 5 seconds until a pad appears or the form is disposed; each
                    // retry is a new call, not a loop.
                    await PutTaskDelay(5000);
                    if (!IsDisposed) connectToJoystick();
                }
            }
            catch
            {
                try
                {
                    await PutTaskDelay(5000);
                }
                catch
                {
                    return;
                }
                if (!IsDisposed) connectToJoystick();
            }
        }

        private void FindActivePad(Joystick[] joySticks)
        {
            // Setting stick to null is required: GetSticks leaves stick set to the last device it
            // created, and the watch loops below run only while stick is null.
            try
            {
                // Clear the previously active stick
                stick = null;

                // Each pad is watched on its own thread. A pad that acquires but shows no input
                // keeps polling every 100 ms until another pad is chosen.
                Parallel.ForEach(joySticks, joyStick =>
                {
                    // Attempt to aquire the current controller
                    if (joyStick.Acquire().IsSuccess)
                    {
                        // Stop when we found an active controller or another thread found one without waiting for all joyStick acquire
                        while (stick == null)
                        {
                            // Any nonzero axis, force, velocity or rotation value, or any pressed
                            // button, counts as activity.
                            var state = joyStick.GetCurrentState();

                            // Check for input changes
                            if (state.AccelerationX != 0 ||
                                state.AccelerationY != 0 ||
                                state.AccelerationZ != 0 ||
                                state.AngularAccelerationX != 0 ||
                                state.AngularAccelerationY != 0 ||
                                state.AngularAccelerationZ != 0 ||
                                state.AngularVelocityX != 0 ||
                                state.AngularVelocityY != 0 ||
                                state.AngularVelocityZ != 0 ||
                                state.ForceX != 0 ||
                                state.ForceY != 0 ||
                                state.ForceZ != 0 ||
                                state.RotationX != 0 ||
                                state.RotationY != 0 ||
                                state.RotationZ != 0 ||
                                state.TorqueX != 0 ||
                                state.TorqueY != 0 ||
                                state.TorqueZ != 0 ||
                                state.VelocityX != 0 ||
                                state.VelocityY != 0 ||
                                state.VelocityZ != 0 ||
                                state.X != 0 ||
                                state.Y != 0 ||
                                state.Z != 0 ||
                                state.GetButtons().Any(b => b))
                            {
                                // Controller input detected, set it as the active one. Only the
                                // first pad to claim stick sets the mapping.
                                if (Interlocked.CompareExchange(ref stick, joyStick, null) != null)
                                {
                                    // Another pad won the race, so this thread stops without
                                    // touching the button mapping.
                                    break;
                                }
                                // psStick is cleared so the value from an earlier pad does not
                                // carry over; only the second product check below sets it again.
                                psStick = false;
                                // The default mapping is select on button 9, record on 8, unlock
                                // on 5, click on button 0 and right-click on button 1, which the
                                // product checks below may override.
                                selectButton = 9;
                                recordButton = 8;
                                unlockButton = 5;
                                leftClickButton = 0;
                                rightClickButton = 1;


                                // For this product GUID only select and record move, to buttons 7
                                // and 6; unlock and the click buttons keep the defaults.
                                if (stick.Information.ProductGuid.ToString() == "028e045e-0000-0000-0000-504944564944")
                                {
                                    selectButton = 7;
                                    recordButton = 6;
                                    unlockButton = 5;
                                    leftClickButton = 0;
                                    rightClickButton = 1;
                                }
                                else if (stick.Information.ProductGuid.ToString() == "05c4054c-0000-0000-0000-504944564944")
                                {
                                    // For this product GUID the clicks move to buttons 1 and 2,
                                    // and psStick makes the gamepad mouse read scroll from Z and
                                    // RotationZ.
                                    leftClickButton = 1;
                                    rightClickButton = 2;
                                    psStick = true;
                                }

                                // Enable the UI timer to use the active controller
                                enableTimer();
                                break;
                            }

                            // Small delay to prevent tight looping
                            Task.Delay(100).Wait();
                        }
                    }
                });
            }
            catch { }
        }

        private void enableTimer()
        {
            // Posted without waiting, because FindActivePad calls it from a Parallel.ForEach
            // worker.
            RunOnUiThread(() => { joystickTimer.Enabled = true; }, false);
        }

        private void joystickTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // While gameInProgress is set, the tick does nothing.
                if (!gameInProgress)
                {
                    try
                    {

                        // Acquire the joystick
                        if (stick.Acquire().IsFailure)
                        {
                            return;
                        }

                        // Poll events from joystick
                        if (stick.Poll().IsFailure)
                        {
                            return;
                        }

                        // Get the state of the joystick
                        if (Result.Last.IsFailure)
                        {
                            return;
                        }

                        JoystickState state = stick.GetCurrentState();

                        bool[] buttons = state.GetButtons();

                        // For Hotkey movement enable.
                        if (buttons[selectButton] && gameProcess == null)
                        {
                            // Select toggles the window between minimized and normal, and only
                            // while gameProcess is null; a maximized window is left as it is.
                            if (this.WindowState == FormWindowState.Minimized)
                            {
                                this.WindowState = FormWindowState.Normal;
                                this.BringToFront();
                            }
                            else if (this.WindowState == FormWindowState.Normal)
                            {
                                this.WindowState = FormWindowState.Minimized;
                                this.SendToBack();
                            }
                            // This 200 ms block on the UI thread is the pause between toggles; a
                            // select held past it toggles again on a later tick.
                            Task.Delay(200).Wait();
                        }
                    }
                    catch
                    {
                        // Any failure, including stick being null, stops the timer and starts
                        // reconnecting; FindActivePad turns the timer back on once a pad shows
                        // input.
                        joystickTimer.Enabled = false;
                        connectToJoystick();
                    }
                }
            }
            catch { }
        }

        private Joystick[] GetSticks()
        {
            // Each axis of every device is given the range -100 to 100, which is the scale the
            // dead zone of 20 in GamepadMouseLoop is measured against.
            List<Joystick> joySticks = new();

            // get all available joySticks
            foreach (DeviceInstance deviceInstance in input.GetDevices(DeviceClass.GameControl, DeviceEnumerationFlags.AttachedOnly))
            {
                // create the device
                try
                {
                    // stick is used as the working variable here, so after the loop it refers to
                    // the last device created, even one that then threw.
                    stick = new Joystick(input, deviceInstance.InstanceGuid);

                    // acquire the joySticks
                    stick.Acquire();

                    // enumerate all the objects on the joystick
                    foreach (DeviceObjectInstance deviceObject in stick.GetObjects())
                    {
                        // if the object is an axis
                        if ((deviceObject.ObjectType & ObjectDeviceType.Axis) != 0)
                        {
                            // set the range of the joystick

                            stick.GetObjectPropertiesById((int)deviceObject.ObjectType).SetRange(-100, 100);
                        }
                    }

                    // add it to our list
                    joySticks.Add(stick);
                }
                catch (DirectInputException)
                {
                }
            }

            // Returns all available joySticks
            return joySticks.ToArray();
        }

        /// <summary>
        /// Speeds the cursor up while moves come less than 150 ms apart and drops back to
        /// originalSpeed after a pause.
        /// </summary>
        private int GetSpeed()
        {
            try
            {
                // speed grows by count, and count grows by one per quick call, so the speed-up
                // itself speeds up. Example with speed 20, count 0, maxSpeed 40 and calls under
                // 150 ms apart: speed goes 20, 21, 23, 26 as count goes 1, 2, 3, 4.
                if (speed < maxSpeed)
                {
                    speed += count;
                }

                // The reset comes after the increment above, so a call after a pause returns a
                // value around originalSpeed.
                if (lastMoved != null && DateTime.Now.Subtract(lastMoved.Value).TotalMilliseconds > 150)
                {
                    count = 0;
                    speed = originalSpeed;
                }
                else
                {
                    if (count < maxSpeed)
                        count += 1;
                }
                lastMoved = DateTime.Now;

                // Returns a value from speed - 10 to speed inclusive, because Next excludes its
                // upper bound. Example: speed 20 gives 10 to 20.
                return new Random().Next(speed - 10, speed + 1);
            }
            catch
            {
                // On any error the counters reset and plain originalSpeed is returned.
                lastMoved = DateTime.Now;
                count = 0;
                speed = originalSpeed;
                return originalSpeed;
            }
        }

        private void LinearSmoothMove(Point location)
        {

            // Moves along one axis only: a zero X moves vertically and a zero Y horizontally.
            // GamepadMouseLoop passes a zero on one side in both of its calls.
            if (location.X == 0)
            {
                MoveCursorY(new Point(0, Cursor.Position.Y + location.Y));
            }

            if (location.Y == 0)
            {
                MoveCursorX(new Point(Cursor.Position.X + location.X, 0));
            }

        }

        public void MoveCursorY(Point newPosition)
        {
            Point start = Cursor.Position;
            PointF current = start;
            // Only the Y of increment is used; its X is never read.
            PointF increment = new PointF(start.X, newPosition.Y - start.Y);

            // Example: moving from Y 100 to 130 with steps 10 gives 3 per step, landing on 103,
            // 106 and so on up to 130.
            increment.Y /= steps;

            for (int i = 0; i < steps; i++)
            {
                // Use PointF to make sure small increments don't end up
                // being rounded down to 0.

                PointF next = new PointF(Cursor.Position.X, current.Y + increment.Y);
                // next takes X from the live cursor on every step, so this vertical move keeps any
                // horizontal position change made meanwhile.
                current = next;
                SetCursorPosition(Point.Round(current));
                // Sleep spins instead of yielding, so the whole move keeps this thread busy for
                // about steps times MouseEventDelayMSy milliseconds.
                Sleep(MouseEventDelayMSy);
            }
        }

        public void MoveCursorX(Point newPosition)
        {
            Point start = Cursor.Position;
            PointF current = start;
            PointF increment = new PointF(newPosition.X - start.X, start.Y);

            // Same stepping as MoveCursorY along X, with Y read from the live cursor on every step
            // and MouseEventDelayMSx between steps.
            increment.X /= steps;

            for (int i = 0; i < steps; i++)
            {
                // Use PointF to make sure small increments don't end up
                // being rounded down to 0.

                PointF next = new PointF(current.X + increment.X, Cursor.Position.Y);
                current = next;
                SetCursorPosition(Point.Round(current));
                Sleep(MouseEventDelayMSx);
            }
        }

        private void RotationMoveY(int step)
        {
            // The step is passed as the event's data value; in the default unchecked context the
            // (uint) cast keeps the two's-complement bits of a negative step.
            mouse_event(0x0800, 0, 0, (uint)step, 0);
        }

        private void RotationMoveX(int step)
        {
            // Same as RotationMoveY with a different event flag; GamepadMouseLoop passes scrollX
            // without negating it.
            mouse_event(0x1000, 0, 0, (uint)step, 0);
        }

        private void Sleep(int millisecondsToWait)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Waits by spinning on a Stopwatch, so the calling thread stays busy for the whole
            // delay instead of yielding.
            while (sw.ElapsedMilliseconds < millisecondsToWait) { }
        }

        private void SetCursorPosition(Point point)
        {
            Cursor.Position = point;
        }

        /// <summary>
        /// The gamepad mouse. While the window stays minimized, the left stick moves the cursor,
        /// the right stick scrolls and the click buttons press the mouse buttons, unless a game
        /// has the pad. It ends when the window is restored or the pad is lost.
        /// </summary>
        private void GamepadMouseLoop()
        {
            // With the -100 to 100 axis range set by GetSticks, readings from -20 to 20 are
            // ignored.
            const int deadZone = 20;
            bool leftDown = false;
            bool rightDown = false;
            bool minimized = false;

            try
            {
                while (stick != null)
                {
                    // Some window managers minimize a moment after they are asked to, so the loop
                    // ends on the change back from minimized.
                    if ((FormWindowState)Invoke((Func<FormWindowState>)(() => WindowState)) == FormWindowState.Minimized)
                    {
                        // Invoke reads WindowState on the UI thread and blocks until it has the
                        // value, so this loop has to run on another thread.
                        minimized = true;
                    }
                    else if (minimized)
                    {
                        break;
                    }

                    // The || stops at the first failed call, and any failure ends the gamepad
                    // mouse for good.
                    if (stick.Acquire().IsFailure || stick.Poll().IsFailure || Result.Last.IsFailure)
                    {
                        break;
                    }

                    JoystickState state = stick.GetCurrentState();
                    bool[] buttons = state.GetButtons();

                    if (!gameInProgress)
                    {
                        // The cursor moves along the axis of the left stick that is pushed most.
                        if (Math.Abs(state.X) > deadZone && Math.Abs(state.X) >= Math.Abs(state.Y))
                        {
                            // Example: X 50 and Y -60 moves vertically because Y is pushed
                            // further; on a tie above the dead zone, X wins.
                            LinearSmoothMove(new Point(Math.Sign(state.X) * GetSpeed(), 0));
                        }
                        else if (Math.Abs(state.Y) > deadZone)
                        {
                            LinearSmoothMove(new Point(0, Math.Sign(state.Y) * GetSpeed()));
                        }

                        // Which stick axes scroll depends on the psStick flag set in
                        // FindActivePad.
                        int scrollX = psStick ? state.Z : state.RotationX;
                        int scrollY = psStick ? state.RotationZ : state.RotationY;
                        try
                        {
                            // Pushing the stick up (negative Y) turns the wheel up.
                            if (Math.Abs(scrollY) > deadZone)
                            {
                                RotationMoveY(-scrollY);
                            }
                            if (Math.Abs(scrollX) > deadZone)
                            {
                                RotationMoveX(scrollX);
                            }
                            // leftDown and rightDown hold what was last sent, so each press sends
                            // one down event and each release one up event. Example: a button held
                            // across five passes sends a single down.
                            if (buttons[leftClickButton] != leftDown)
                            {
                                leftDown = buttons[leftClickButton];
                                mouse_event(leftDown ? MOUSEEVENTF_LEFTDOWN : MOUSEEVENTF_LEFTUP, 0, 0, 0, 0);
                            }
                            if (buttons[rightClickButton] != rightDown)
                            {
                                rightDown = buttons[rightClickButton];
                                mouse_event(rightDown ? MOUSEEVENTF_RIGHTDOWN : MOUSEEVENTF_RIGHTUP, 0, 0, 0, 0);
                            }
                        }
                        catch
                        {
                            // mouse_event is missing off Windows; the cursor still moves.
                        }
                    }

                    // The 15 ms pause comes on top of the time spent in the smooth moves.
                    Task.Delay(15).Wait();
                }
            }
            catch
            {
                // A lost pad or a closed window ends the gamepad mouse.
            }
        }

        // Returns the display to the mode saved in the registry, after a game changed it.
        private void RestoreMonitorSettings()
        {
            try
            {
                // Failures are ignored so that the exit path goes on.
                ChangeDisplaySettings(IntPtr.Zero, 0);
            }
            catch
            {
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(myMusicPath))
                {
                    try
                    {
                        // Only .wpl files whose names contain PCGameConsolePlaylist in the
                        // Playlists folder are deleted. A missing folder or a failed delete is
                        // swallowed by the catch, so exiting goes on.
                        var playlistFiles = System.IO.Directory.GetFiles(myMusicPath + @"\Playlists", "*PCGameConsolePlaylist*.wpl");

                        Parallel.ForEach(playlistFiles, file =>
                        {
                            File.Delete(file);
                        });
                    }
                    catch { }
                }

                // If any step from here throws, the message is shown and the app still exits.
                RestoreMonitorSettings();
                StartManager();
                Task.Delay(500).Wait();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Application.Exit();
            }
        }

        private bool StartWatchService()
        {
            try
            {
                // Looks the service up by name among all installed services; if none matches,
                // Refresh on null throws and the catch returns false.
                ServiceController watchService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "PCGameConsoleManager");
                if (watchService != null && watchService.Status == ServiceControllerStatus.Stopped)
                {
                    watchService.Start();
                }
                // The pause is a fixed 500 ms rather than a wait for a status, so a service still
                // starting after that returns false even if it comes up later.
                Task.Delay(500).Wait();
                watchService.Refresh();
                return watchService.Status == ServiceControllerStatus.Running;
            }
            catch { }

            return false;
        }

        private bool StopWatchService()
        {
            try
            {
                // Mirrors StartWatchService: it stops the service only if it is running and
                // reports whether it reads Stopped after 500 ms.
                var watchService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "PCGameConsoleManager");
                if (watchService != null && watchService.Status == ServiceControllerStatus.Running)
                {
                    watchService.Stop();
                }
                Task.Delay(500).Wait();
                watchService.Refresh();
                return watchService.Status == ServiceControllerStatus.Stopped;
            }
            catch { }

            return false;
        }

        private void ShowLoadingGames()
        {
            RunOnUiThread(() =>
            {
                LoadingBar.Visible = true;
                LoadingGame.Visible = true;
                LoadGamesButton.Visible = false;
                // The manual add button is disabled while loading; HideLoadingBar enables it
                // again, HideLoadingGames does not.
                AddGameManuallyButton.Enabled = false;
            });
        }

        private void HideLoadingGames()
        {
            RunOnUiThread(() =>
            {
                LoadingBar.Visible = false;
                LoadingGame.Visible = false;
                LoadGamesButton.Visible = true;
            });
        }

        private void ShowLoadingBar()
        {
            RunOnUiThread(() =>
            {
                LoadingBar.Visible = true;
                LoadGamesButton.Visible = false;
            });
        }

        private void HideLoadingBar()
        {
            RunOnUiThread(() =>
            {
                LoadingBar.Visible = false;
                LoadGamesButton.Visible = true;
                AddGameManuallyButton.Enabled = true;
            });
        }

        private void ShowAddGames()
        {
            // The queues are reset on the calling thread before the UI work is queued, so each
            // visit to the found-games list starts with no pending adds or removes.
            gamesToRemove = new();

            gamesToAdd = new();

            RunOnUiThread(() =>
            {
                RemoveGamesButtons();
                // Making BackgroundPicture the parent puts the list on top of the background image
                // instead of directly on the form.
                FoundGamesListView.Parent = BackgroundPicture;
                FoundGamesListView.BackColor = Color.FromArgb(10, 143, 205);
                FoundGamesListView.BringToFront();
                FoundGamesListView.Visible = true;

                AddGamesLabel.Visible = true;

                SearchGames.Visible = true;
                SearchGames.BringToFront();

                AddGamesButton.Visible = true;
                CloseAddGames.Visible = true;
                CloseAddGames.BringToFront();



            });
        }

        private void ShowNextGames()
        {
            RunOnUiThread(() =>
            {
                NextGames.Parent = BackgroundPicture;
                // A transparent back colour over BackgroundPicture lets the picture show around
                // the button.
                NextGames.BackColor = Color.Transparent;
                NextGames.Visible = true;
            });
        }

        private void HideNextGames()
        {
            RunOnUiThread(() =>
            {
                NextGames.Visible = false;
            });
        }

        private void ShowPrevGames()
        {
            RunOnUiThread(() =>
            {
                PreviousGames.Parent = BackgroundPicture;
                PreviousGames.BackColor = Color.Transparent;
                PreviousGames.Visible = true;
            });
        }

        private void ShowLoadGamesButton()
        {
            RunOnUiThread(() =>
            {
                LoadGamesButton.Visible = true;
            });
        }

        private void HidePrevGames()
        {
            RunOnUiThread(() =>
            {
                PreviousGames.Visible = false;
            });
        }

        private void RemoveGamesButtons()
        {
            void DisposeGameButtons()
            {
                // Controls is copied with ToArray because disposing a control removes it from the
                // collection being walked.
                foreach (Control c in this.Controls.Cast<Control>().ToArray())
                {
                    // Only controls whose names start with GameButton_ are removed; the cover
                    // image is disposed along with its button.
                    if (c.Name.StartsWith("GameButton_"))
                    {
                        if (c is PictureBox pb && pb.Image is not null)
                        {
                            var img = pb.Image;
                            pb.Image = null; // detach so image doesn't stay locked
                            img.Dispose();
                        }

                        c.Dispose(); // remove from Controls and free UI resources
                    }
                }

                NextGames.Visible = false;
                PreviousGames.Visible = false;
            }

            // LoadingBar is used only to check the thread and to invoke; it runs on the same UI
            // thread as the form.
            if (LoadingBar.InvokeRequired)
                LoadingBar.Invoke((MethodInvoker)DisposeGameButtons);
            else
                DisposeGameButtons();
        }
    }
}
