/*
 * Runs a full-screen game launcher that shows games as cover-image buttons, starts them and
 * records how long each is played. The constructor does only the quick synchronous setup, and the
 * rest of startup waits for Shown and then runs in FinishDeferredStartup through BeginInvoke.
 * FinishDeferredStartup starts the joystick worker, then either offers a drive scan or lays out
 * the saved game list, and fires thread-pool tasks for cursors, the update check and window focus.
 * Game buttons come from ShowTheseGames, called either directly or from DoLoadGamesWork, which
 * reads cover bytes on a worker and lends them through _preloadedCoverBytes for one UI-thread
 * call. A left click sends RunTheGame to the thread pool; it follows launcher hand-offs by process
 * name, adds the elapsed time to the game's line in GamesList.config and restores the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using System.Media;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Runtime.InteropServices.ComTypes;
using Bunifu.Framework.UI;
using System.Linq;
using System.ServiceProcess;

namespace PcGameConsole
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            // The form fills the primary screen.
            Bounds = Screen.PrimaryScreen.Bounds;
            // Must come before CheckForButtonImageUpdates, which lists the PNG files in this
            // folder; CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(GetDataFolder());
            CheckForButtonImageUpdates();
            ReadSettings();
            SetIPLabelText(GetLocalIPAddress());
            // The rest of startup hangs off Shown, when the window handle exists, because it uses
            // BeginInvoke and shows dialogs owned by this form.
            Shown += Form1_Shown;
            FormClosed += Form1_FormClosed;
        }

        // Kicks in the deferred startup (joystick, game list, update checks, ...) once the
        // window is visible.
        private void Form1_Shown(object sender, EventArgs e)
        {
            // Unsubscribing makes the handler run once; the flag also blocks a second entry if
            // Shown is raised again before the unsubscribe takes effect.
            Shown -= Form1_Shown;
            if (_deferredStartupStarted || IsDisposed)
            {
                return;
            }
            _deferredStartupStarted = true;
            // BeginInvoke posts the call to the UI message queue, so FinishDeferredStartup runs
            // after this Shown event has returned rather than inside it.
            BeginInvoke((Action)FinishDeferredStartup);
        }

        private void FinishDeferredStartup()
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                if (_needsPasswordPrompt)
                {
                    MessageBox.Show(this, "Please go to settings and choose a password for VGamepad.", "Warning");
                }

                // The joystick worker starts before the modal scan question below, so the pad
                // connects on its own thread while that dialog is open.
                InitJoystickWorker();

                // IntroAlertIssued creates Intro.config the first time, so only the very first run
                // takes this branch; later runs go to IncreaseAppUsage.
                if (!IntroAlertIssued())
                {
                    // The five-second wait runs on the thread pool so the UI stays live;
                    // IssueIntroAlert moves its dialog back to the UI thread itself.
                    Task.Run(() =>
                    {
                        try
                        {
                            Task.Delay(5000).Wait();
                            if (!IsDisposed)
                            {
                                IssueIntroAlert();
                            }
                        }
                        catch
                        {
                        }
                    });
                }
                else
                {
                    // Runs on the UI thread, so the support dialog it may raise on the third run
                    // appears before the game list is shown.
                    IncreaseAppUsage();
                }

                if (!GamesLoaded())
                {
                    if (MessageBox.Show(this, "Search for games on your computer? You can also add games manually by hitting '+' sign.",
                                            "Scan Drives (Scanning time depends on your drives capacity)",
                                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {

                        // The load button stays hidden while the scan worker fills the list; in
                        // the No branch it is shown so the user can add games by hand.
                        LoadGamesButton.Visible = false;
                        InitScanWorker();

                    }
                    else
                    {
                        WindowState = FormWindowState.Normal;
                        BringToFront();
                        ShowLoadGamesButton();
                    }
                }
                else
                {
                    // ReadLoadedGames may give null; the empty list keeps ShowTheseGames and
                    // RunTheGame's FirstOrDefault lookup from receiving null.
                    alreadyLoadedGames = ReadLoadedGames() ?? new List<GameListItem>();
                    HideLoadingBar();
                    // With next and previous both null, ShowTheseGames treats the call like a
                    // "next" page: games that do not fit go to nextSetOfGames.
                    ShowTheseGames(alreadyLoadedGames, null, null);
                }

                InitWorker5();

                // The cursor pass waits 1.5 s and then posts to the UI thread without waiting;
                // controls created later get their cursor from ShowTheseGames, which sets myCursor
                // itself.
                Task.Run(() =>
                {
                    try
                    {
                        Task.Delay(1500).Wait();
                        if (!IsDisposed)
                        {
                            ChangeButtonCursors();
                        }
                    }
                    catch
                    {
                    }
                });

                // The update check makes a blocking web request, so it runs off the UI thread;
                // CheckForUpdate catches its own exceptions.
                Task.Run(() =>
                {
                    if (!IsDisposed)
                    {
                        CheckForUpdate();
                    }
                });

                // The order matters: the manager processes are killed first, the window is
                // activated on the UI thread and waited for, and only then do the two
                // LinearSmoothMove calls run, with (-20, 0) and then (0, 20).
                Task.Run(() =>
                {
                    try
                    {
                        ShutDownPCGameConsoleManager();
                        Task.Delay(400).Wait();
                        if (IsDisposed)
                        {
                            return;
                        }
                        RunOnUiThread(ActivateForGamepadMouse, wait: true);
                        Task.Delay(200).Wait();
                        LinearSmoothMove(new Point(-20, 0));
                        LinearSmoothMove(new Point(0, 20));
                    }
                    catch
                    {
                    }
                });

                // Called on the UI thread; with ES_CONTINUOUS the request stays in force for as
                // long as that thread lives.
                PreventSleep();
            }
            catch (Exception exc)
            {
                // Any exception stops the remaining synchronous steps, but tasks and workers
                // already started keep running.
                MessageBox.Show(exc.Message);
            }
        }

        // Makes the window the foreground window and gives it mouse capture, so that the
        // gamepad-driven cursor moves land on this window.
        private void ActivateForGamepadMouse()
        {
            // SW_RESTORE is the Win32 ShowWindow command that restores a minimized or maximized
            // window.
            const int SW_RESTORE = 9;

            if (IsDisposed)
            {
                return;
            }
            try
            {
                // The WinForms state is set first so the form's own WindowState agrees with the
                // native restore that follows.
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }

                ShowWindow(Handle, SW_RESTORE);

                // A plain Activate from a background-triggered call may be refused by Windows'
                // foreground rules, hence the input-attach helper first.
                ForceForegroundWindow(Handle);

                Activate();
                BringToFront();
                Focus();

                // Park the cursor at the middle of the window.
                Point ourCenter = PointToScreen(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
                // Because the cursor was just moved to the centre, the click below reaches
                // whatever control sits at the centre of the client area.
                Cursor.Position = ourCenter;

                // A left-button down/up pair on our client area gives us the mouse capture.
                mouse_event(MOUSEEVENTF_LEFTDOWN, 0, 0, 0, 0);
                // mouse_event with no move flag and zero offsets clicks at the current cursor
                // position, which was set two lines above.
                mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 0, 0);
            }
            catch
            {
            }
        }

        // Brings a window to the foreground by temporarily attaching our input queue to the
        // thread that owns the current foreground window.
        private void ForceForegroundWindow(IntPtr hWnd)
        {
            try
            {
                IntPtr foreground = GetForegroundWindow();

                // When the window is already in front there is no foreground lock to get round, so
                // a direct call is enough.
                if (foreground == hWnd)
                {
                    SetForegroundWindow(hWnd);
                    return;
                }

                uint ourThread = GetCurrentThreadId();
                // IntPtr.Zero because only the thread id is needed, not the process id.
                uint fgThread = GetWindowThreadProcessId(foreground, IntPtr.Zero);

                if (fgThread != ourThread)
                {
                    // Sharing input state with the foreground thread lets SetForegroundWindow
                    // succeed where Windows would otherwise only flash the taskbar button.
                    AttachThreadInput(fgThread, ourThread, true);
                }

                try
                {
                    // Making the form topmost for a moment lifts it above the other windows; it is
                    // reset at once so it does not stay above later game windows.
                    TopMost = true;
                    SetForegroundWindow(hWnd);
                    TopMost = false;
                }
                finally
                {
                    // The detach is in finally so the two threads' input queues are always
                    // separated again, even if SetForegroundWindow throws.
                    if (fgThread != ourThread)
                    {
                        AttachThreadInput(fgThread, ourThread, false);
                    }
                }
            }
            catch
            {
                // If the attach path fails, a plain SetForegroundWindow is tried as a fallback;
                // its failure is ignored.
                try
                {
                    SetForegroundWindow(hWnd);
                }
                catch
                {
                }
            }
        }

        private void CheckForUpdate()
        {
            try
            {
                string labelText = VersionContainer != null ? VersionContainer.Text : null;
                if (string.IsNullOrEmpty(labelText) || !labelText.Contains("V"))
                {
                    return;
                }

                // Takes the text between the first capital V and the next space: for a label "App
                // Vx.y beta" this yields "x.y"; an earlier capital V in the label would shift the
                // split.
                string currentVersion = labelText.Split('V')[1].Split(' ').FirstOrDefault();
                string latestVersion = FindAvailableVersion();

                // Only string inequality is tested, so any difference from the server's version,
                // older or newer, leads to the prompt.
                if (!string.IsNullOrEmpty(currentVersion) && !string.IsNullOrEmpty(latestVersion) && currentVersion != latestVersion)
                {
                    // AskForUpdate waits for the dialog on the UI thread, minimizes the form and
                    // only then opens the browser, so the page is not hidden behind the
                    // full-screen window.
                    AskForUpdate(latestVersion);
                }
            }
            catch
            {
            }
        }

        private void AskForUpdate(string availableVersion)
        {
            RunOnUiThread(() =>
            {
                MessageBox.Show(this, "Please install the new version to have the latest features.",
                                            "PCGameConsole " + availableVersion + " Available");
                WindowState = FormWindowState.Minimized;
            }, wait: true);
            try
            {
                Process.Start("https://updates.example/vgamepad");
            }
            catch
            {
            }
        }

        private string FindAvailableVersion()
        {
            string url = "https://updates.example/vgamepad";
            string resultString = "";

            // Network failures are not caught here; they propagate to CheckForUpdate, which
            // ignores them.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Accept = "text/html, application/xhtml+xml, */*";
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; Trident/7.0; rv:11.0) like Gecko";
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            using (Stream stream = resp.GetResponseStream())
            {
                if (stream == null)
                {
                    return "";
                }
                using (StreamReader sr = new StreamReader(stream))
                {
                    resultString = sr.ReadToEnd();
                }
            }

            List<string> matched = new List<string>();
            // The greedy .* runs up to the last " -" on the same line, since . does not match a
            // newline.
            string pattern = @"PCGameConsole V(.* -)";
            MatchCollection mc = Regex.Matches(resultString, pattern);
            foreach (Match m in mc)
            {
                matched.Add(m.Value);
            }

            if (matched.Any())
            {
                // The match begins "PCGameConsole V...", so the second space-separated token is
                // the version: "PCGameConsole Vx.y -" splits into "PCGameConsole", "Vx.y", "-" and
                // returns "x.y".
                string[] split = matched.FirstOrDefault().Split(' ');
                if (split.Length > 1 && split[1].Contains("V"))
                {
                    return split[1].Replace("V", "");
                }
            }

            // An empty result means no version was found; CheckForUpdate then does nothing.
            return "";
        }

        private void CheckForButtonImageUpdates()
        {
            try
            {
                string dataFolder = GetDataFolder();
                foreach (string file in Directory.GetFiles(dataFolder, "*.png"))
                {

                    // A file such as "Name_New.png" overwrites "Name.png" and is then deleted;
                    // this runs before any cover is loaded, so no cover file is held open yet.
                    if (file.EndsWith("_New.png"))
                    {
                        File.Copy(file, file.Replace("_New", ""), true);
                        File.Delete(file);
                    }
                }
            }
            catch (Exception exc)
            {
                // The first failing file ends the loop, so any later "_New" files wait for the
                // next start.
                MessageBox.Show(exc.Message);
            }
        }

        private void ShutDownPCGameConsoleManager()
        {
            try
            {
                // Every running instance is killed by process name; a failure on one instance,
                // such as access denied, does not stop the others.
                Process[] prs = Process.GetProcessesByName("PCGameConsoleManager");
                foreach (Process pr in prs)
                {
                    try
                    {
                        pr.Kill();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        private void StartManager()
        {
            try
            {
                Process[] prs = Process.GetProcessesByName("PCGameConsoleManager");
                // A new instance starts only when none is running, so repeated calls do not start
                // duplicates.
                if (!prs.Any())
                {
                    ProcessStartInfo pcgcmProc = new ProcessStartInfo();
                    pcgcmProc.FileName = "PCGameConsoleManager.exe";
                    // "runas" with shell execute asks for elevation; a cancelled prompt throws and
                    // ends up in the dialog below.
                    pcgcmProc.Verb = "runas";
                    pcgcmProc.UseShellExecute = true;
                    // Relative file name above; anchor the working directory too so a
                    // launch via a shortcut with a different "Start in" still finds it.
                    pcgcmProc.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    Process.Start(pcgcmProc);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Cannot start PCGameConsoleManager");
            }
        }

        private void ChangeButtonCursors()
        {
            // wait: false posts the work to the UI thread and returns at once, so the calling
            // thread-pool task ends without blocking.
            RunOnUiThread(() =>
            {
                try
                {
                    // ToArray takes a snapshot of the tree before the loop changes cursors and
                    // adds Click handlers.
                    foreach (Control c in GetAll(this).ToArray())
                    {
                        c.Cursor = myCursor;
                        c.Click += Form1_Click;
                    }
                    foreach (Control c in Controls.Cast<Control>().ToArray())
                    {
                        c.Cursor = myCursor;
                        c.Click += Form1_Click;
                    }
                }
                catch
                {
                }
            }, wait: false);
        }

        /// <summary>
        /// Recursive and lazy: each child's descendants come first, then the direct children, and
        /// the control passed in is not included; the tree is walked again on each enumeration.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            return controls.SelectMany(ctrl => GetAll(ctrl)).Concat(controls);
        }

        private void InitWorker5()
        {

            // Dispose on the old worker does not cancel work that is still running; it only
            // releases the component.
            if (_worker5 != null)
            {
                _worker5.Dispose();
            }

            _worker5 = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker5.RunWorkerAsync();

        }

        private void IssueIntroAlert()
        {
            RunOnUiThread(() =>
            {
                // wait: true keeps the browser from opening until the dialog is closed and the
                // window has been minimized.
                MessageBox.Show(this, "Please watch our short introductory video. Your default browser will open now.", "Welcome");
                WindowState = FormWindowState.Minimized;
            }, wait: true);
            try
            {
                Process.Start("https://videos.example/intro");
            }
            catch
            {
            }
        }

        private void IssueSupportAlert()
        {
            RunOnUiThread(() =>
            {
                MessageBox.Show(this, "Your support help us continue working on this product. Your browser will open now to guide you through.\n\nThank you.", "Optional Support");
                WindowState = FormWindowState.Minimized;
            }, wait: true);
            try
            {
                Process.Start("https://donate.example/support");
            }
            catch
            {
            }
        }

        /// <summary>
        /// This check has a side effect: it creates Intro.config holding "1" when the file is
        /// missing, so it returns false once for each data folder.
        /// </summary>
        private bool IntroAlertIssued()
        {
            string introConfigPath = GetDataFolder() + @"\Intro.config";
            bool returnValue = File.Exists(introConfigPath);

            if (!returnValue)
            {
                File.AppendAllText(introConfigPath, "1");
            }

            return returnValue;
        }

        private void IncreaseAppUsage()
        {
            string introConfigPath = GetDataFolder() + @"\Intro.config";
            if (File.Exists(introConfigPath))
            {
                Int64 timesUsed = 1;
                string usage = File.ReadAllText(introConfigPath);

                if (!string.IsNullOrEmpty(usage))
                {
                    try
                    {
                        // The stored count goes up by one on each later start: the "1" from the
                        // first run becomes 2 on the second start and 3 on the third, which raises
                        // the support alert once.
                        timesUsed = Convert.ToInt64(usage);
                        timesUsed++;

                        if (timesUsed == 3)
                        {
                            IssueSupportAlert();
                        }
                    }
                    catch
                    {
                        // Text that is not a number resets the count to 1; an empty file keeps the
                        // starting value of 1 without parsing.
                        timesUsed = 1;
                    }
                }
                // Deleting and then appending has the same effect as overwriting, so the file
                // holds only the new count.
                File.Delete(introConfigPath);
                File.AppendAllText(introConfigPath, timesUsed.ToString());
            }
        }

        private void InitJoystickWorker()
        {
            // A WinForms Transparent back colour paints the parent's background, so these overlays
            // are made children of BackgroundPicture to show the picture behind them instead of
            // the form.
            Notifications.Parent = BackgroundPicture;
            Notifications.BackColor = Color.Transparent;
            LoadingBar.Parent = BackgroundPicture;
            LoadingBar.BackColor = Color.Transparent;
            LoadingGame.Parent = BackgroundPicture;
            LoadingGame.BackColor = Color.Transparent;
            FoundGamesListView.Parent = BackgroundPicture;
            FoundGamesListView.BackColor = Color.White;

            if (_joystickWorker != null)
            {
                _joystickWorker.Dispose();
            }

            _joystickWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _joystickWorker.DoWork += DoJoystickWork;
            _joystickWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. A failed first attempt is retried once; a second failure
        /// leaves DoWork and becomes the worker's Error result.
        /// </summary>
        private void DoJoystickWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                connectToJoystick();
            }
            catch
            {
                connectToJoystick();
            }
        }

        private void InitScanWorker()
        {
            if (_scanWorker != null)
            {
                _scanWorker.Dispose();
            }

            _scanWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _scanWorker.DoWork += DoScanWork;
            _scanWorker.RunWorkerAsync();
        }

        private void DoScanWork(object sender, DoWorkEventArgs e)
        {
            // gameFinder stays set after the first scan, so later runs of this worker do nothing;
            // the scan happens at most once for each form.
            if (gameFinder == null)
            {
                ShowLoadingGames();
                gameFinder = new GameFinder();
                if (exeFiles != null && exeFiles.Count > 0)
                {
                    exeFiles.Clear();
                }

                // The old list is cleared before being replaced so nothing else holding that list
                // keeps stale entries.
                exeFiles = gameFinder.GetExeFiles();
                PopulateGameList(exeFiles);
            }
        }

        private void InitLoadGamesWorker()
        {
            if (_loadGamesWorker != null)
            {
                _loadGamesWorker.Dispose();
            }

            _loadGamesWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _loadGamesWorker.DoWork += DoLoadGamesWork;
            _loadGamesWorker.RunWorkerAsync();
        }

        private void DoLoadGamesWork(object sender, DoWorkEventArgs e)
        {
            // The three paging sets and the completion flag are reset so the ShowTheseGames call
            // below builds its pages from scratch.
            currentSetOfGames.Clear();
            prevSetOfGames.Clear();
            nextSetOfGames.Clear();
            nextGamesComplete = false;
            HideLoadingBar();
            // The list is read again from disk, so changes written by WriteGameStats or by
            // removals appear in the new layout.
            alreadyLoadedGames = ReadLoadedGames() ?? new List<GameListItem>();

            List<GameListItem> games = alreadyLoadedGames;
            if (byLastDateTimePlayed)
            {
                games = games.OrderByDescending(g => g.LastTimePlayed).ToList();
            }

            resolution = FindRightButtonSizeForScreen();
            // Uses the same arithmetic as ShowTheseGames: with a 1920 × 1080 screen and 300 × 400
            // buttons there are 1920/300 = 6 buttons per row and 1080/400 − 1 = 1 row, so the
            // first 6 × 1 + 5 = 11 games get their covers read ahead.
            int buttonRowCapacity = Math.Max(1, Screen.PrimaryScreen.Bounds.Width / resolution.Item1);
            // Math.Max keeps both counts at least 1 when a button is larger than the screen, which
            // also prevents a zero row capacity.
            int maximumLoadedGames = Math.Max(1, Screen.PrimaryScreen.Bounds.Height / resolution.Item2 - 1);
            int firstHiddenGame = buttonRowCapacity * maximumLoadedGames + 5;

            // The cover files of the games that fit on screen are read here on the worker;
            // the images are decoded later on the UI thread.
            Dictionary<string, byte[]> coverBytes =
                new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            foreach (GameListItem game in games.Take(firstHiddenGame))
            {
                string gameName = Path.GetFileNameWithoutExtension(game.GameEXEPath);
                // Names are compared without regard to case, so two executables with the same file
                // name share one cover entry and file.
                if (string.IsNullOrEmpty(gameName) || coverBytes.ContainsKey(gameName))
                {
                    continue;
                }
                byte[] bytes = ReadGameCoverBytes(gameName);
                if (bytes != null)
                {
                    coverBytes[gameName] = bytes;
                }
            }

            // BeginInvoke needs a window handle and throws without one, so a form that was closed
            // or never shown ends the work here.
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }

            BeginInvoke((Action)(() =>
            {
                if (IsDisposed)
                {
                    return;
                }
                // The preloaded bytes are visible only during this single synchronous
                // ShowTheseGames call; the finally clears them so later paging and cover changes
                // read from disk.
                _preloadedCoverBytes = coverBytes;
                try
                {
                    ShowTheseGames(games);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(this, exc.Message, "Error loading games");
                }
                finally
                {
                    _preloadedCoverBytes = null;
                }
            }));
        }

        // Raw cover bytes for one game, or null when it has no cover on disk.
        private byte[] ReadGameCoverBytes(string gameName)
        {
            try
            {
                string path = GetDataFolder() + @"\" + gameName + ".png";
                if (!File.Exists(path))
                {
                    return null;
                }
                return File.ReadAllBytes(path);
            }
            catch
            {
                return null;
            }
        }

        private void ShowTheseGames(List<GameListItem> games, bool? next = null, bool? previous = null)
        {
            int howManyRows = 1;
            int howManyButtonsPerRow = 1;
            resolution = FindRightButtonSizeForScreen();
            int numberOfButtonsPerRow = Math.Max(1, Screen.PrimaryScreen.Bounds.Width / resolution.Item1);
            int maximumLoadedGames = Math.Max(1, Screen.PrimaryScreen.Bounds.Height / resolution.Item2 - 1);

            // The grid starts at (fromLeft, fromTop); space is the gap between buttons and is
            // stored in the field for other code.
            int currX = fromLeft;
            int currY = fromTop;
            space = 24;
            int howManyButtonsPerRowIndex = 0;
            bool firstButtonItemFinished = false;
            int gameCounter = 0;

            if (games == null)
            {
                return;
            }

            if (byLastDateTimePlayed)
            {
                games = games.OrderByDescending(g => g.LastTimePlayed).ToList();
            }

            bool nextGamesLoaded = false;
            bool currentGamesLoaded = false;

            foreach (GameListItem gl in games)
            {
                gameCounter++;
                // Once the visible rows are full, the remaining games are queued for the next page
                // instead of getting buttons: with 3 per row, 1 row and 5 games, games 1 to 3 get
                // buttons and games 4 and 5 go to nextSetOfGames.
                if (howManyRows > maximumLoadedGames)
                {
                    if ((next.HasValue && next.Value) || !next.HasValue)
                    {
                        if (!nextGamesComplete)
                        {
                            nextSetOfGames.Add(gl);
                            // Reaching the last game marks the next set as complete, so later
                            // passes stop adding to it.
                            if (gameCounter == games.Count)
                            {
                                nextGamesComplete = true;
                            }
                        }
                    }
                    // ShowNextGames runs once, when the first game that does not fit is met;
                    // HideNextGames below runs before that, at the first visible game, so the
                    // control ends up visible only when games remain.
                    if (!nextGamesLoaded)
                    {
                        ShowNextGames();
                        nextGamesLoaded = true;
                    }

                    continue;
                }

                if (!currentGamesLoaded)
                {
                    HideNextGames();
                    currentGamesLoaded = true;
                }

                string gameEXEPath = gl.GameEXEPath;
                string gameName = Path.GetFileNameWithoutExtension(gl.GameEXEPath);

                BunifuImageButton gameButton = new BunifuImageButton();
                gameButton.Name = $"GameButton_{gameName}";
                gameButton.Cursor = Cursors.Hand;
                gameButton.Anchor = AnchorStyles.Top;
                gameButton.Width = resolution.Item1;
                gameButton.Height = resolution.Item2;

                // Only buttons after the first in a row move right by one width plus space; the
                // first button of a row starts at fromLeft.
                currX = howManyButtonsPerRowIndex != 0 ? gameButton.Width + currX + space : currX;
                // Y moves down only for the first button of a new row, because the flag is set
                // when a row fills and cleared after the next button.
                currY = firstButtonItemFinished ? gameButton.Height + space + currY : currY;

                gameButton.Location = new Point(currX, currY);
                try
                {
                    // Use the cover bytes read ahead by DoLoadGamesWork when there are any,
                    // otherwise load the cover from disk.
                    byte[] coverBytes = null;
                    if (_preloadedCoverBytes != null)
                    {
                        _preloadedCoverBytes.TryGetValue(gameName, out coverBytes);
                    }

                    if (coverBytes != null && coverBytes.Length > 0)
                    {
                        gameButton.Image = ImageFromBytes(coverBytes);
                    }
                    else
                    {
                        gameButton.Image = LoadCoverImageUnlocked(GetDataFolder() + @"\" + gameName + ".png");
                    }
                }
                catch
                {
                    // When the cover cannot be loaded, the built-in placeholder bytes are used
                    // instead.
                    gameButton.Image = ImageFromBytes(noImageBytes);
                }
                gameButton.Visible = true;
                gameButton.BackColor = Color.Black;
                gameButton.BorderStyle = BorderStyle.None;
                // The Tag keeps the executable path; GameButtonHandler reads it back to launch,
                // change the cover or remove the game.
                gameButton.Tag = gameEXEPath;
                gameButton.MouseClick += GameButtonHandler;
                gameButton.Cursor = myCursor;

                // TimePlayed.MinValue means never played and shows 00:00. The hours count whole
                // days too, so 25 hours show as 25.
                GameButtonToolTip.SetToolTip(gameButton, $"{(gl.TimePlayed != TimeSpan.MinValue ? $"{((int)gl.TimePlayed.TotalHours).ToString("00")}:{gl.TimePlayed.Minutes.ToString("00")}" : "00:00")} Time Played/Left click to launch/Right click to change image/Middle click to remove");

                GameButtonToolTip.InitialDelay = 1500;
                AddControl(bunifuTransition, gameButton);

                howManyButtonsPerRow++;
                // Per-row trace with 3 per row: after buttons 1 and 2 the counter is 2 and then 3;
                // after button 3 it becomes 4, which is more than 3, so the row resets and button
                // 4 starts a new row at fromLeft.
                if (howManyButtonsPerRow > numberOfButtonsPerRow)
                {
                    howManyButtonsPerRowIndex = 0;
                    currX = fromLeft;

                    howManyRows++;
                    howManyButtonsPerRow = 1;

                    firstButtonItemFinished = true;
                }
                else
                {
                    howManyButtonsPerRowIndex++;
                    firstButtonItemFinished = false;
                }
                // When paging forward or back, a placed game leaves the set it came from;
                // currentSetOfGames is not cleared here, only in DoLoadGamesWork.
                if (next.HasValue && next.Value)
                {
                    nextSetOfGames.Remove(gl);
                }
                if (previous.HasValue && previous.Value)
                {
                    prevSetOfGames.Remove(gl);
                }

                currentSetOfGames.Add(gl);
            }
        }

        private string GetDataFolder()
        {
            // CommonApplicationData is shared by all users, and the Create option makes the folder
            // path valid even when it does not yet exist.
            string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
            return commonPath + @"\PCGameConsole";
        }

        private void GameButtonHandler(object sender, MouseEventArgs e)
        {
            BunifuImageButton button = (BunifuImageButton)sender;
            // The gamePath field is overwritten on every click, and the launch task below reads
            // this field.
            gamePath = button.Tag.ToString();

            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // A missing file is routed into the catch, which reports the error and offers
                    // to remove the stale entry.
                    if (File.Exists(gamePath))
                    {
                        Task.Run(() => RunTheGame(gamePath));
                    }
                    else
                    {
                        // This exception carries only the default message, which is what the
                        // following dialog shows.
                        throw new Exception();
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(this, exc.Message, "Oops!");
                    if (MessageBox.Show("Do you want to remove " + gamePath + " from PCGameConsole?", "Remove Reference", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        RemoveGame(gamePath);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                ChangeButtonPic(button, gamePath);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                string gameName = Path.GetFileNameWithoutExtension(gamePath) ?? gamePath;
                if (MessageBox.Show(this,
                                    "Remove \"" + gameName + "\" from PCGameConsole?",
                                    "Remove Game",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    RemoveGame(gamePath);
                }
            }
        }

        // Usage: right-click a game button -> pick an image -> done.
        // The image is saved as the game's PNG cover and shown on the button right away.
        private void ChangeButtonPic(BunifuImageButton button, string gamePath)
        {
            try
            {
                string gameName = Path.GetFileNameWithoutExtension(gamePath);

                // The dialog is disposed by using, whether the user picks a file or cancels.
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "Image (*.png;*.jpg;*.jpeg;*.bmp)|*.PNG;*.JPG;*.JPEG;*.BMP";
                    openFileDialog.FilterIndex = 1;
                    openFileDialog.Multiselect = false;

                    if (openFileDialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(openFileDialog.FileName))
                    {
                        return;
                    }

                    byte[] renderedCover;
                    // Copying into a new Bitmap and saving it as PNG turns any chosen format into
                    // a PNG, and the source file is closed again before the cover is written.
                    using (Image chosenImage = Image.FromFile(openFileDialog.FileName))
                    using (Bitmap rendered = new Bitmap(chosenImage))
                    using (MemoryStream bytes = new MemoryStream())
                    {
                        rendered.Save(bytes, ImageFormat.Png);
                        renderedCover = bytes.ToArray();
                    }

                    // WriteImage reports failure with false instead of throwing, so the failure is
                    // raised here and shown by the catch.
                    if (!WriteImage(renderedCover, gameName))
                    {
                        throw new IOException("Could not save the new cover image. Try again.");
                    }

                    // Show the exact bytes that were just written.
                    if (_preloadedCoverBytes != null)
                    {
                        _preloadedCoverBytes[gameName] = renderedCover;
                    }
                    if (button != null && !button.IsDisposed)
                    {
                        // The old image is disposed only after the button has its new one, so the
                        // button never paints a disposed image.
                        Image oldImage = button.Image;
                        button.Image = ImageFromBytes(renderedCover);
                        oldImage?.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Change Cover art");
            }
        }

        /// <summary>
        /// Runs on a thread pool thread, so UI changes go through helpers such as Minimize,
        /// Maximize and ShowMessageToUser.
        /// </summary>
        private void RunTheGame(string gamePath)
        {

            try
            {
                bool isSteamGame = false;
                ProcessStartInfo procStartInfo = new ProcessStartInfo();
                procStartInfo.FileName = gamePath;
                // "runas" asks for elevation for every launch; cancelling the prompt throws, which
                // the outer catch reports.
                procStartInfo.Verb = "runas";
                procStartInfo.UseShellExecute = true;
                // Start the game with its own folder as the working directory.
                procStartInfo.WorkingDirectory = Path.GetDirectoryName(gamePath);

                // Steam games are recognised only by their path, through a "\steam\" folder or
                // "steamapps" anywhere in it, compared in lower case.
                if (gamePath.ToLower().Contains("\\steam\\") || gamePath.ToLower().Contains("steamapps"))
                {
                    isSteamGame = true;
                }

                // The stick is released before the game starts.
                if (stick != null)
                {
                    stick.Unacquire();
                }

                gameProcess = Process.Start(procStartInfo);
                Minimize();
                GameModeOn(true);
                try
                {
                    SetForegroundWindow(gameProcess.MainWindowHandle);
                }
                catch (InvalidOperationException)
                {
                    // A launcher that has already exited has no window to bring forward.
                }
                ShowLoadingBar();
                DisableMouse();

                // The play date changes the in-memory item now; it reaches GamesList.config only
                // through WriteGameStats once the session ends.
                GameListItem gameListItem = alreadyLoadedGames.FirstOrDefault(g => g.GameEXEPath == gamePath);
                if (gameListItem != null)
                {
                    gameListItem.LastTimePlayed = DateTime.Now;
                }

                // The stopwatch starts right after launch, so recorded time also counts any
                // launcher wait and the polling below.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                // The name comes from the path, since a launcher may already have exited and
                // an exited process has no name to read.
                string gameName = Path.GetFileNameWithoutExtension(gamePath);
                GameIsRunningMode(gameProcess);

                // An exited process here usually means the launched file handed off to another
                // process, so the game is searched for by its executable name.
                if (gameProcess.HasExited)
                {
                    EnableMouse();
                    // Two checks a second apart give a hand-off process time to appear before the
                    // Steam fallback.
                    Task.Delay(1000).Wait();

                    Process[] process = System.Diagnostics.Process.GetProcessesByName(gameName);

                    if (!process.Any())
                    {
                        Task.Delay(1000).Wait();
                        process = System.Diagnostics.Process.GetProcessesByName(gameName);
                    }

                    if (!process.Any())
                    {
                        Process[] proc2 = System.Diagnostics.Process.GetProcessesByName("steamwebhelper");

                        if (proc2.Any() && isSteamGame)
                        {
                            // A Steam game may come up under a new process; wait for it a while.
                            int attempts = 0;
                            // Up to 10 more one-second polls; each miss also tries the name
                            // without "_DX12", so "Game_DX12" is also searched as "Game".
                            while (!process.Any() && attempts < 10)
                            {
                                process = System.Diagnostics.Process.GetProcessesByName(gameName);
                                Task.Delay(1000).Wait();

                                if (!process.Any())
                                {
                                    EnableMouse();
                                    process = System.Diagnostics.Process.GetProcessesByName(gameName.Replace("_DX12", ""));

                                    if (gameName.Contains("_DX12"))
                                    {
                                        MessageBox.Show("You selected to run the DX12 version of this game but Steam still runs the regular one! You need to rename the DX12 exe file to regular version and include that exe file in PCGameConsole in order to fix this issue!");
                                    }
                                }

                                attempts++;
                            }

                            DisableMouse();
                        }
                    }

                    if (process.Any())
                    {
                        // From here on the found process is tracked instead of the launcher that
                        // has already exited.
                        gameProcess = process.FirstOrDefault();
                        DisableMouse();
                        GameIsRunningMode(gameProcess);

                        if (gameProcess.HasExited)
                        {
                            stopwatch.Stop();
                            if (gameListItem != null)
                            {
                                // TimeSpan.MinValue marks a game never played, so the first
                                // session replaces it instead of being added to it: 1:30 stored
                                // plus a 0:45 session gives 2:15.
                                if (gameListItem.TimePlayed == TimeSpan.MinValue)
                                {
                                    gameListItem.TimePlayed = stopwatch.Elapsed;
                                }
                                else
                                {
                                    gameListItem.TimePlayed = TimeSpan.FromTicks(gameListItem.TimePlayed.Ticks + stopwatch.Elapsed.Ticks);
                                }
                            }

                            // WriteGameStats returns without writing when gameListItem is null, so
                            // a game missing from alreadyLoadedGames is simply not saved.
                            WriteGameStats(gameListItem);
                            HideLoadingBar();
                            EnableMouse();
                            Maximize();
                            GameModeOn(false);
                            gameProcess = null;
                        }
                    }
                    else
                    {
                        // No follow-up process was found: record the play time and return
                        // to the menu just as when the game exits.
                        stopwatch.Stop();
                        if (gameListItem != null)
                        {
                            if (gameListItem.TimePlayed == TimeSpan.MinValue)
                            {
                                gameListItem.TimePlayed = stopwatch.Elapsed;
                            }
                            else
                            {
                                gameListItem.TimePlayed = TimeSpan.FromTicks(gameListItem.TimePlayed.Ticks + stopwatch.Elapsed.Ticks);
                            }
                        }

                        WriteGameStats(gameListItem);
                        HideLoadingBar();
                        EnableMouse();
                        Maximize();
                        GameModeOn(false);
                        gameProcess = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // On any failure the console is brought back and game mode is turned off before
                // the message is shown on the UI thread.
                Maximize();
                GameModeOn(false);
                ShowMessageToUser(exc.Message, "Oops");
            }
        }

        // Game mode stops optional background services while a game runs and
        // restores them afterwards.
        private void GameModeOn(bool enable)
        {
            try
            {
                if (enable)
                {
                    // The gameModeOn setting gates the start: with it off, no sound plays and no
                    // services are stopped.
                    if (!gameModeOn)
                    {
                        return;
                    }

                    PlayGameModeEnabled();
                    StopOptionalServicesForGameMode();
                }
                else
                {
                    if (gameModeOn)
                    {
                        PlayGameModeDisabled();
                    }
                    // The restore step runs whenever game mode is turned off, whatever the
                    // setting; only the sound depends on it.
                    RestoreOptionalServicesAfterGameMode();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rewrites the game's line of GamesList.config as path,lastPlayed,timePlayed; the other
        /// lines stay as they are.
        /// </summary>
        private void WriteGameStats(GameListItem game)
        {
            if (game == null)
            {
                return;
            }

            // The lock serialises this read-modify-write of the file with other code that takes
            // gamesListLock.
            lock (gamesListLock)
            {
                string configFile = GetDataFolder() + @"\GamesList.config";
                if (!File.Exists(configFile))
                {
                    // A missing config file means there is nothing to update, so no file is
                    // created.
                    return;
                }
                string[] lines = File.ReadAllLines(configFile);
                for (int i = 0; i < lines.Length; i++)
                {
                    // Only the first comma field is compared, without regard to case, and every
                    // line with a matching path is rewritten.
                    if (string.Equals(lines[i].Split(',')[0], game.GameEXEPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // "o" is the round-trip date format; TimeSpan.ToString gives the constant
                        // form, so 1 day 2 h 3 min 4 s is written as "1.02:03:04".
                        lines[i] = game.GameEXEPath + "," + game.LastTimePlayed.ToString("o") + "," + game.TimePlayed.ToString();
                    }
                }
                File.WriteAllLines(configFile, lines);
            }
        }

        // While a game runs the pad belongs to the game: no gamepad mouse and no window toggle.
        private void DisableMouse()
        {
            // Other code reads gameInProgress to keep the pad from moving the cursor while a game
            // runs.
            gameInProgress = true;
        }

        private void EnableMouse()
        {
            gameInProgress = false;
        }

        /// <summary>
        /// Starts or stops a recording with the Windows game bar's shortcut, Win+Alt+R.
        /// </summary>
        private void StartStopRecording()
        {
            // The flag flips before the keys are sent, so it changes even when sending the keys
            // fails.
            recording = !recording;
            try
            {
                // The keys go down in the order Win, Alt, R and are released in reverse, the way
                // the shortcut is pressed by hand.
                keybd_event(VK_LWIN, 0, 0, 0);
                keybd_event(VK_MENU, 0, 0, 0);
                keybd_event(VK_R, 0, 0, 0);
                keybd_event(VK_R, 0, KEYEVENTF_KEYUP, 0);
                keybd_event(VK_MENU, 0, KEYEVENTF_KEYUP, 0);
                keybd_event(VK_LWIN, 0, KEYEVENTF_KEYUP, 0);
            }
            catch
            {
            }
        }

        private void ShowMessageToUser(string message, string title)
        {
            // Can be called from worker threads such as RunTheGame's, because the dialog is moved
            // onto the UI thread.
            RunOnUiThread(() => MessageBox.Show(this, message, title));
        }

        // Keeps the system and the display awake while the console runs.
        private void PreventSleep()
        {
            try
            {
                // ES_CONTINUOUS keeps these flags in force until the same thread changes them or
                // ends, rather than only resetting the idle timers once.
                SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED);
            }
            catch
            {
            }
        }
    }
}
