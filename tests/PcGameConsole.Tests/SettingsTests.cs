/*
 * Settings tests. They check that choosing a button for a body move is written to Settings.config
 * at once and read back by a new App, and that game mode and the password survive a restart,
 * starting from no settings file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PcGameConsole.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void A_button_chosen_for_a_body_move_rewrites_the_move_and_its_down_entry_and_is_saved()
        {
            App.PrepareDataFolder();

            using (App app = new App())
            {
                // The body panel is opened from the settings screen, so the two handlers are
                // called in that order.
                app.Call("SettingsButton_Click", null, EventArgs.Empty);
                app.Call("BodySettingsButton_Click", null, EventArgs.Empty);
                ComboBox leftHandUp = app.Get<ComboBox>("comboBox1");
                // The panel shows the default binding of each move.
                Assert.Equal("LEFT", App.Run(() => leftHandUp.SelectedItem));
                Assert.Equal("START", App.Run(() => app.Get<ComboBox>("comboBox3").SelectedItem));

                // Nothing else is called before the file is read, so a change in the box is saved
                // right away.
                App.Run(() => leftHandUp.SelectedItem = "RIGHT");

                string saved = File.ReadAllText(App.DataPath("Settings.config"));
                // The default written for this move is NL (see the other test); choosing RIGHT
                // stores NR, and the move's down entry is rewritten to hold NR as well.
                Assert.Contains("left_handUp?NR&", saved);
                Assert.Contains("left_handDown?!X!NR!Menu!LB!NU&", saved);
            }

            using (App app = new App(show: false))
            {
                // A new App reads the saved file, and filling the boxes from it brings back RIGHT.
                app.Call("PopulateBodyComboBoxes");
                Assert.Equal("RIGHT", App.Run(() => app.Get<ComboBox>("comboBox1").SelectedItem));
            }
        }

        [Fact]
        public void Game_mode_and_the_password_survive_a_restart()
        {
            App.PrepareDataFolder();
            File.Delete(App.DataPath("Settings.config"));

            using (App app = new App(show: false))
            {
                // With no settings the default bindings are written and the password is asked for.
                Assert.True(app.Get<bool>("_needsPasswordPrompt"));
                Assert.Contains("bodyTrackerSettings=left_handUp?NL&", File.ReadAllText(App.DataPath("Settings.config")));

                // The password holds an "=", the character that separates a setting's name from
                // its value in the file, so this checks that it is read back whole.
                App.Run(() => app.Get<TextBox>("VGamepadPassword").Text = "pass=word");
                App.Run(() => app.Get<CheckBox>("GameModeCheckBox").Checked = true);
            }

            using (App app = new App(show: false))
            {
                Assert.False(app.Get<bool>("_needsPasswordPrompt"));
                Assert.Equal("pass=word", App.Run(() => app.Get<TextBox>("VGamepadPassword").Text));
                Assert.True(App.Run(() => app.Get<CheckBox>("GameModeCheckBox").Checked));
                // The gameModeOn field is set from the saved setting as well as the check box.
                Assert.True(app.Get<bool>("gameModeOn"));
            }
        }
    }
}
