using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PcGameConsole.Properties;
using Xunit;

// The tests share the data folder and Form1's static game pages, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PcGameConsole.Tests
{
    /// <summary>
    /// Runs the real Form1 as Program.Main does, on a UI thread with a message loop, and reaches
    /// its private handlers and fields.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PCGameConsole");

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        private static Thread uiThread;
        private static Control host;
        private bool startupPending;

        public App(bool show = true)
        {
            // The IP setting points at this machine.
            Settings.Default["IPProbeAddress"] = "127.0.0.1";
            // Form1 keeps its game pages and pad in static fields, made for one form a process;
            // each test starts them afresh.
            foreach (string pages in new[] { "nextSetOfGames", "currentSetOfGames", "prevSetOfGames" })
            {
                ((System.Collections.Generic.List<GameListItem>)typeof(Form1).GetField(pages, Members).GetValue(null)).Clear();
            }
            typeof(Form1).GetField("nextGamesComplete", Members).SetValue(null, false);
            typeof(Form1).GetField("stick", Members).SetValue(null, null);
            startupPending = show;
            Form = Run(() =>
            {
                Form1 form = new Form1();
                if (show)
                {
                    Cursor.Position = new Point(300, 300);
                    form.Show();
                }
                return form;
            });
        }

        public Form1 Form { get; }

        /// <summary>
        /// A moment after the window shows, the startup moves the cursor 20 pixels left, then 20
        /// down (user32, which would park it first, is missing here). Waiting for that keeps the
        /// move out of the test and out of the tests after it.
        /// </summary>
        public void WaitForStartup()
        {
            if (startupPending)
            {
                Until(() => Run(() => Cursor.Position) == new Point(280, 320), "the startup moves the cursor");
                startupPending = false;
            }
        }

        /// <summary>
        /// Empties the data folder and writes the games list. A saved password and Intro.config
        /// keep the startup from asking anything.
        /// </summary>
        public static void PrepareDataFolder(params string[] games)
        {
            if (Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
            Directory.CreateDirectory(DataFolder);
            File.WriteAllText(DataPath("Intro.config"), "10");
            File.WriteAllText(DataPath("Settings.config"), "vGamepadPassword=secret\n");
            File.WriteAllLines(DataPath("GamesList.config"), games);
        }

        public static string DataPath(string file)
        {
            return Path.Combine(DataFolder, file);
        }

        /// <summary>
        /// A small program for the tests to launch: it runs for the given seconds.
        /// </summary>
        public static string MakeGame(string name, int seconds = 0)
        {
            string folder = Path.Combine(Path.GetTempPath(), "PcGameConsoleTestGames");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + ".exe");
            File.WriteAllText(path, "#!/bin/sh\nsleep " + seconds + "\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        public static T Run<T>(Func<T> function)
        {
            return (T)Host.Invoke(function);
        }

        public static void Run(Action action)
        {
            Host.Invoke(action);
        }

        public static void Until(Func<bool> condition, string what, int seconds = 20)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(stopwatch.Elapsed.TotalSeconds < seconds, "Timed out waiting until " + what);
                Thread.Sleep(100);
            }
        }

        public object Call(string method, params object[] args)
        {
            MethodInfo info = typeof(Form1).GetMethod(method, Members);
            return Run(() => info.Invoke(Form, args));
        }

        public T Get<T>(string field)
        {
            FieldInfo info = typeof(Form1).GetField(field, Members);
            return Run(() => (T)info.GetValue(Form));
        }

        public void Set(string field, object value)
        {
            FieldInfo info = typeof(Form1).GetField(field, Members);
            Run(() => info.SetValue(Form, value));
        }

        public Control[] GameButtons()
        {
            return Run(() => Form.Controls.Cast<Control>().Where(c => c.Name.StartsWith("GameButton_")).ToArray());
        }

        public void Dispose()
        {
            WaitForStartup();
            Run(() =>
            {
                Form.Close();
                Form.Dispose();
            });
        }

        // One UI thread serves all tests; exit ends its message loop, and the next test starts a
        // new one.
        private static Control Host
        {
            get
            {
                if (uiThread == null || !uiThread.IsAlive)
                {
                    using (ManualResetEventSlim ready = new ManualResetEventSlim())
                    {
                        uiThread = new Thread(() =>
                        {
                            host = new Control();
                            IntPtr handle = host.Handle;
                            ready.Set();
                            Application.Run();
                        });
                        uiThread.IsBackground = true;
                        uiThread.SetApartmentState(ApartmentState.STA);
                        uiThread.Start();
                        ready.Wait();
                    }
                }
                return host;
            }
        }
    }
}
