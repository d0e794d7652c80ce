/*
 * Gamepad tests. The pad reads its state from the file named by the SLIMDX_STUB_PAD variable, so
 * writing that file changes what the app reads from the pad. The tests check that an active pad is
 * found and its select button toggles the window, that known products get their own button
 * numbers, and that the gamepad mouse moves the cursor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SlimDX.DirectInput;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PcGameConsole.Tests
{
    /// <summary>
    /// The stand-in pad reads its state from the file that SLIMDX_STUB_PAD names.
    /// </summary>
    public class GamepadTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own pad
        /// file.
        /// </summary>
        private readonly string pad = Path.GetTempFileName();

        public GamepadTests()
        {
            // The variable is set before any App is built in a test, and Dispose clears it and
            // deletes the file.
            Environment.SetEnvironmentVariable("SLIMDX_STUB_PAD", pad);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SLIMDX_STUB_PAD", null);
            File.Delete(pad);
        }

        /// <summary>
        /// The caller must write the pad file first, because the pad is only found when it reports
        /// input; an enabled joystickTimer is the sign that the pad was found.
        /// </summary>
        private static App StartWithPad()
        {
            App.PrepareDataFolder();
            App app = new App();
            Timer timer = app.Get<Timer>("joystickTimer");
            App.Until(() => App.Run(() => timer.Enabled), "the pad is found");
            app.WaitForStartup();
            return app;
        }

        [Fact]
        public void A_pad_with_input_is_found_and_its_select_button_toggles_the_window()
        {
            // Some stick movement is enough for the pad to count as active.
            File.WriteAllText(pad, "Y -40");

            using (App app = StartWithPad())
            {
                // The test presses select tick by tick.
                App.Run(() => app.Get<Timer>("joystickTimer").Enabled = false);
                // With the timer off, only the two ticks the test calls read this pressed button.
                File.WriteAllText(pad, "Button 9");

                app.Call("joystickTimer_Tick", null, EventArgs.Empty);
                App.Until(() => App.Run(() => app.Form.WindowState) == FormWindowState.Minimized, "the window minimizes");
                // The pad state is the same on both ticks, yet the first tick minimizes the window
                // and the second brings it back.
                app.Call("joystickTimer_Tick", null, EventArgs.Empty);
                App.Until(() => App.Run(() => app.Form.WindowState) == FormWindowState.Normal, "the window comes back");
            }
        }

        [Fact]
        public void Known_pads_get_their_own_button_mapping()
        {
            App.PrepareDataFolder();

            // FindActivePad is called directly here, so the window does not need to be shown.
            using (App app = new App(show: false))
            {
                void Find(string product)
                {
                    // Each write gives the pad a product and a pressed button, so FindActivePad
                    // picks it and applies the mapping for that product.
                    File.WriteAllText(pad, "Product " + product + "\nButton 0");
                    app.Call("FindActivePad", app.Call("GetSticks"));
                }

                Find("028e045e-0000-0000-0000-504944564944");
                // For the first product: select 7, record 6, unlock 5, left click 0 and right
                // click 1, with psStick off.
                Assert.Equal(new[] { 7, 6, 5, 0, 1 }, new[] { app.Get<int>("selectButton"), app.Get<int>("recordButton"), app.Get<int>("unlockButton"), app.Get<int>("leftClickButton"), app.Get<int>("rightClickButton") });
                Assert.False(app.Get<bool>("psStick"));

                Find("05c4054c-0000-0000-0000-504944564944");
                // The second product moves the clicks to 1 and 2 and turns psStick on.
                Assert.Equal(new[] { 1, 2 }, new[] { app.Get<int>("leftClickButton"), app.Get<int>("rightClickButton") });
                Assert.True(app.Get<bool>("psStick"));
            }
        }

        [Fact]
        public void The_gamepad_mouse_moves_the_cursor_with_the_left_stick_until_the_window_comes_back()
        {
            File.WriteAllText(pad, "Button 3");

            using (App app = StartWithPad())
            {
                App.Run(() => Cursor.Position = new Point(400, 400));
                // The stick is pushed right only, so the cursor should move along X and keep its
                // Y.
                File.WriteAllText(pad, "X 100");
                app.Call("GamepadMouseButton_Click", null, EventArgs.Empty);
                // The cursor starts at X 400, so passing 500 shows it moved at least 100 to the
                // right.
                App.Until(() => App.Run(() => Cursor.Position.X) > 500, "the cursor moves right");
                Assert.Equal(400, App.Run(() => Cursor.Position.Y));

                // Turning on the gamepad mouse minimizes the window.
                App.Until(() => App.Run(() => app.Form.WindowState) == FormWindowState.Minimized, "the window minimizes");
                App.Run(() => app.Form.WindowState = FormWindowState.Normal);
                // The stick is still held right, so two readings 500 ms apart that match show that
                // bringing the window back stopped the mouse.
                Thread.Sleep(500);
                int x = App.Run(() => Cursor.Position.X);
                Thread.Sleep(500);
                Assert.Equal(x, App.Run(() => Cursor.Position.X));
            }
        }
    }
}
