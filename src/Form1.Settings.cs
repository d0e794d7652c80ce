/*
 * Keeps the console's settings and the settings screens. Settings.config in the data folder holds
 * three shared values as key=value lines: the game-mode flag, the VGamepad password and
 * bodyTrackerSettings. ReadSettings loads them, and each handler that changes one saves all three
 * through WriteSettings. bodyTrackerSettings is one string of '&'-separated move?binding entries:
 * PopulateBodyComboBoxes reads it to preselect the combo boxes, and SelectedValueChanged rewrites
 * it when one changes. Closing the body panel restarts the watch service on a background task and
 * reloads the game buttons, and GetLocalIPAddress finds the IPv4 address to show.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using PcGameConsole.Properties;
using Bunifu.Framework.UI;
using SlimDX.DirectInput;
using System.Data.SqlClient;
using static System.Net.Mime.MediaTypeNames;
using Environment = System.Environment;
using Button = System.Windows.Forms.Button;
using File = System.IO.File;
using Image = System.Drawing.Image;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using ComboBox = System.Windows.Forms.ComboBox;
using System.Diagnostics.Eventing.Reader;

namespace PcGameConsole
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared by ReadSettings, the check box handler and WriteSettings. It is stored as bool's
        /// text form, "True" or "False", and ReadSettings compares that text with bool.TrueString.
        /// </summary>
        private bool gameModeOn;

        /// <summary>
        /// Puts "IP " in front of the text. When called from another thread, Invoke runs the
        /// assignment on the label's thread and waits for it, because WinForms controls may only be
        /// changed from the thread that created them.
        /// </summary>
        private void SetIPLabelText(string text)
        {
            if (IPLabel.InvokeRequired)
            {
                IPLabel.Invoke(new MethodInvoker(() => IPLabel.Text = "IP " + text));
            }
            else
            {
                IPLabel.Text = "IP " + text;
            }
        }
        /// <summary>
        /// Returns the local IPv4 address as text. It first asks the OS which local address would
        /// route to the probe address in Settings. If that gives nothing, it falls back to the
        /// host's DNS addresses. Any exception escaping both steps returns "Error finding IP"
        /// instead of throwing.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            string IP;
            try
            {
                // The using block disposes the socket right after the probe, so only the chosen
                // local address outlives it.
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {

                    // Connecting a UDP socket sends no packet. It only makes the OS pick a route,
                    // which fills in LocalEndPoint with the address of the adapter that would be
                    // used. Without a route the host addresses below are used.
                    try
                    {
                        // A SocketException here, such as having no route, leaves IP null and
                        // falls through to the DNS lookup. Other exceptions go to the outer catch.
                        socket.Connect(Settings.Default.IPProbeAddress, 65530);
                        IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                        IP = endPoint.Address.ToString();
                    }
                    catch (SocketException)
                    {
                        IP = null;
                    }
                }

                // An address from the route probe wins. The DNS path runs only when that probe
                // gave null or an empty string.
                if (!string.IsNullOrEmpty(IP))
                {
                    return IP;
                }
                else 
                {
                    // Lists every address the host name resolves to, IPv4 and IPv6 alike, in the
                    // order DNS returns them.
                    IPHostEntry HostEntry = Dns.GetHostEntry((Dns.GetHostName()));

                    string _IP = null;
                  
                    // Keeps only addresses whose text begins with "192". If none match, the last
                    // resolved address is used instead, whatever its address family.
                    List<IPAddress> adapters = HostEntry.AddressList .Where(i => (i.ToString().StartsWith("192"))).ToList();
                    if (adapters == null || !adapters.Any())
                    {
                        adapters.Add(HostEntry.AddressList.LastOrDefault());
                    }
                    if (adapters != null && adapters.Any())
                    {
                        // Counts the addresses looked at. The check after the increment stops at
                        // the fourth, so at most three are considered, and only the IPv4 ones
                        // among them are kept.
                        int i = 0;
                        foreach (var ip in adapters)
                        {
                            i++;
                            if (i > 3)
                            {
                                break;
                            }
                            if (ip.AddressFamily == AddressFamily.InterNetwork)
                            {
                                _IP += (!string.IsNullOrEmpty(_IP) ? " or " : "") + ip.ToString();
                            }
                        }
                    }
                    else

                    {
                        // Shown from whatever thread called GetLocalIPAddress. After the message
                        // the method still returns _IP, which is null.
                        MessageBox.Show("No network adapters with an IPv4 address in the system!");
                    }

                    return _IP;
                }

            }
            catch
            {
                // Callers get this text rather than an exception, so a failed lookup shows up as
                // text wherever the result is displayed.
                return "Error finding IP";
            }
          
        }

        

        /// <summary>
        /// Minimizes the window and runs GamepadMouseLoop on a thread-pool thread, so the UI thread
        /// is not blocked while it runs.
        /// </summary>
        private void GamepadMouseButton_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            Task.Run(GamepadMouseLoop);
        }

        /// <summary>
        /// Mirrors the check box into gameModeOn and saves at once, so the file holds the state
        /// after every change.
        /// </summary>
        private void GameModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (GameModeCheckBox.Checked)
            {
                gameModeOn = true;
            }
            else
            {
                gameModeOn = false;
            }

            WriteSettings();
        }
        /// <summary>
        /// Resets the body bindings to the built-in set and saves. Up, forward and side entries
        /// hold one token each, and the Down entries hold '!'-prefixed lists. Example:
        /// "left_handDown?!X!NL!Menu!LB!NU" lists the tokens of left_handForward, left_handUp,
        /// both_handUp, left_handUpUp and both_handUpUp. SelectedValueChanged keeps each such list
        /// in step with those moves.
        /// </summary>
        private void WriteBodyTrackerDefaultSettings()
        {
            bodyTrackerSettings = "left_handUp?NL&right_handUp?NR&sit?ND&left_handForward?X&right_handForward?Y&right_handDown?!Y!NR!Menu!RB!NU&left_handDown?!X!NL!Menu!LB!NU&left_footUp?B&right_footUp?A&left_footDown?!B!LT!ND&right_footDown?!A!RT!ND&left_footLeft?LT&right_footRight?RT&both_handUp?Menu&left_handUpUp?LB&right_handUpUp?RB&both_handUpUp?NU";
            WriteSettings();
        }
     
        /// <summary>
        /// Reads Settings.config (key=value lines): game mode, the VGamepad password and the
        /// body-move bindings. With no saved bindings the defaults are written.
        /// </summary>
        private void ReadSettings()
        {
            // If the file is missing the dictionary stays empty, so every value below comes out
            // null and the default-bindings path runs.
            string settingsFile = GetDataFolder() + @"\Settings.config";
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (File.Exists(settingsFile))
            {
                foreach (string line in File.ReadAllLines(settingsFile))
                {
                    // Splits at the first '=' only, so a value may itself contain '='. A line with
                    // no '=', or starting with '=', is skipped, and a repeated key keeps its last
                    // value.
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        settings[line.Substring(0, equals)] = line.Substring(equals + 1);
                    }
                }
            }

            // TryGetValue sets the out variable to null when the key is absent, which overwrites
            // whatever the password and binding fields held before.
            settings.TryGetValue("gameModeOn", out string gameMode);
            settings.TryGetValue("vGamepadPassword", out vGamepadPassword);
            settings.TryGetValue("bodyTrackerSettings", out bodyTrackerSettings);
            // Only the exact text "True" turns game mode on. A missing key, "False" or any other
            // text leaves it off.
            gameModeOn = gameMode == bool.TrueString;
            // The flag is on exactly when no password is stored, whether the key was missing or
            // its value empty.
            _needsPasswordPrompt = string.IsNullOrEmpty(vGamepadPassword);
            if (string.IsNullOrEmpty(bodyTrackerSettings))
            {
                // WriteBodyTrackerDefaultSettings also saves the file, so the game mode and
                // password just read are written back next to the defaults.
                WriteBodyTrackerDefaultSettings();
            }

            // The controls are filled only after all three fields have been read, so the controls
            // show the values just loaded.
            VGamepadPassword.Text = vGamepadPassword;
            GameModeCheckBox.Checked = gameModeOn;
        }

        /// <summary>
        /// Rewrites the whole file with the three current values in the key=value form ReadSettings
        /// parses. A null field is written as an empty value. Each value has to stay on one line,
        /// because ReadSettings reads one key per line.
        /// </summary>
        private void WriteSettings()
        {
            File.WriteAllLines(GetDataFolder() + @"\Settings.config", new[]
            {
                "gameModeOn=" + gameModeOn,
                "vGamepadPassword=" + vGamepadPassword,
                "bodyTrackerSettings=" + bodyTrackerSettings
            });
        }

        /// <summary>
        /// Saves on every text change, so each keystroke in the password box rewrites
        /// Settings.config.
        /// </summary>
        private void VGamepadPassword_TextChanged(object sender, EventArgs e)
        {
            vGamepadPassword = VGamepadPassword.Text;
            WriteSettings();
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }

        /// <summary>
        /// Hides the panel, then reloads the games through InitLoadGamesWorker, since ShowSettings
        /// removed the game buttons when the panel opened.
        /// </summary>
        private void CloseSettings_Click(object sender, EventArgs e)
        {
            HideSettings();
            InitLoadGamesWorker();
        }

        /// <summary>
        /// The settings screen takes the place of the game buttons; closing it shows them again.
        /// </summary>
        private void ShowSettings()
        {
            RemoveGamesButtons();
            // BringToFront puts the panel above the other controls on the form before it is made
            // visible.
            SettingsPanel.BringToFront();
            SettingsPanel.Visible = true;
        }

        /// <summary>
        /// Only hides the panel. Bringing the game buttons back is left to the caller, as
        /// CloseSettings_Click does and ShowBodySettings does not.
        /// </summary>
        private void HideSettings()
        {
            SettingsPanel.Visible = false;
        }

        /// <summary>
        /// Fills the body-move combo boxes with the pad buttons and selects each move's current
        /// binding from bodyTrackerSettings.
        /// </summary>
        private void PopulateBodyComboBoxes()
        {
            // Display names offered in every combo box. GetRightKeyName turns each into the token
            // stored in bodyTrackerSettings, such as "UP" into "NU".
            string[] keys = { "UP", "DOWN", "LEFT", "RIGHT", "A", "B", "X", "Y", "LB", "RB", "LT", "RT", "START", "SELECT" };
            // The move of each combo box, as SelectedValueChanged maps them; comboBox11 has none.
            string[] moves = { "left_handUp", "right_handUp", "both_handUp", "left_handUpUp", "right_handUpUp", "both_handUpUp", "left_handForward", "right_handForward", "left_footLeft", "right_footRight", null, "sit", "right_footUp", "left_footUp" };
            // The moves and comboBoxes arrays are matched by index, so a combo box and its move
            // must stay at the same position in both.
            ComboBox[] comboBoxes = { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6, comboBox7, comboBox8, comboBox9, comboBox10, comboBox11, comboBox12, comboBox13, comboBox14 };

            for (int i = 0; i < comboBoxes.Length; i++)
            {
                // The items are added once, so that reopening the panel keeps the selections.
                if (comboBoxes[i].Items.Count == 0)
                {
                    // Guarded by the count so a second opening of the panel does not add the
                    // fourteen names again.
                    comboBoxes[i].Items.AddRange(keys);
                }
                if (moves[i] == null)
                {
                    continue;
                }
                // Group 1 is the text after "move?" up to the next '&' or the end of the string.
                // Example: with the defaults, "sit" gives "ND". A move with no entry gives an
                // empty string.
                string binding = new Regex(moves[i] + @"\?([^&]*)").Match(bodyTrackerSettings).Groups[1].Value;
                // Finds the display name whose token equals the stored binding: "ND" matches
                // "DOWN", so comboBox12 shows DOWN. A binding that no name maps to, or an empty
                // one, leaves the current selection unchanged.
                string key = keys.FirstOrDefault(k => GetRightKeyName(k) == binding);
                if (key != null)
                {
                    comboBoxes[i].SelectedItem = key;
                }
            }
        }

        private void BodySettingsButton_Click(object sender, EventArgs e)
        {
            ShowBodySettings();
        }

         /// <summary>
         /// Shows the body-binding panel and hides the settings panel. LoadingBar.InvokeRequired
         /// serves as the thread check for all these controls, which are fields of the same form.
         /// Off that thread, the same steps run through Invoke. comboBox11 and label21 are not made
         /// visible here, although HideBodySettings hides them. PopulateBodyComboBoxes runs last,
         /// after the combo boxes are visible.
         /// </summary>
         private void ShowBodySettings()
        {
            if (LoadingBar.InvokeRequired)
            {
                LoadingBar.Invoke(new MethodInvoker(() => { BodyHeader.Visible = true;
                    BodyHeader.Visible = true;
                    BodyPanel.Visible = true;
                    BodyLabel.Visible = true;
                    BodySettingCloseButton.Visible = true;
                    // The label goes behind and the close button in front, so the label's area
                    // cannot cover the button.
                    BodyLabel.SendToBack();
                    BodySettingCloseButton.BringToFront();
                    BodyMovesImage.Visible = true;
                    BodyMovesImage2.Visible = true;
                    comboBox1.Visible = true;
                    comboBox2.Visible = true;
                    comboBox3.Visible = true;
                    comboBox4.Visible = true;
                    comboBox5.Visible = true;
                    comboBox6.Visible = true;
                    comboBox7.Visible = true;
                    comboBox8.Visible = true;
                    comboBox9.Visible = true;
                    comboBox10.Visible = true;
                    comboBox12.Visible = true;
                    comboBox13.Visible = true;
                    comboBox14.Visible = true;
                    label8.Visible = true;
                    label9.Visible = true;
                    label10.Visible = true;
                    label11.Visible = true;
                    label12.Visible = true;
                    label13.Visible = true;
                    label14.Visible = true;
                    label15.Visible = true;
                    label16.Visible = true;
                    label17.Visible = true;
                    label18.Visible = true;
                    label19.Visible = true;
                    label20.Visible = true;
                    HideSettings();
                    PopulateBodyComboBoxes();
                }));
            }
            else
            {
                // Same steps as the Invoke branch, run directly because the caller is already on
                // the UI thread.
                BodyHeader.Visible = true;
                BodyHeader.Visible = true;
                BodyPanel.Visible = true;
                BodyLabel.Visible = true;
                BodySettingCloseButton.Visible = true;
                BodyLabel.SendToBack();
                BodySettingCloseButton.BringToFront();
                BodyMovesImage.Visible = true;
                BodyMovesImage2.Visible = true;
                comboBox1.Visible = true;
                comboBox2.Visible = true;
                comboBox3.Visible = true;
                comboBox4.Visible = true;
                comboBox5.Visible = true;
                comboBox6.Visible = true;
                comboBox7.Visible = true;
                comboBox8.Visible = true;
                comboBox9.Visible = true;
                comboBox10.Visible = true;
                comboBox12.Visible = true;
                comboBox13.Visible = true;
                comboBox14.Visible = true;
                label8.Visible = true;
                label9.Visible = true;
                label10.Visible = true;
                label11.Visible = true;
                label12.Visible = true;
                label13.Visible = true;
                label14.Visible = true;
                label15.Visible = true;
                label16.Visible = true;
                label17.Visible = true;
                label18.Visible = true;
                label19.Visible = true;
                label20.Visible = true;
                HideSettings();
                PopulateBodyComboBoxes();
            }
        }

        /// <summary>
        /// HideBodySettings starts the watch-service restart on a background task and returns at
        /// once. The game buttons are therefore cleared and reloaded while that restart may still
        /// be running.
        /// </summary>
        private void BodySettingCloseButton_Click(object sender, EventArgs e)
        {
            HideBodySettings();
            RemoveGamesButtons();
            InitLoadGamesWorker();
        }
        /// <summary>
        /// Hides every body-panel control, including comboBox11 and label21, either directly or
        /// through Invoke, then calls RestartVGamepadManager on whichever thread ran the method.
        /// </summary>
        private void HideBodySettings()
        {
            if (LoadingBar.InvokeRequired)
            {
                LoadingBar.Invoke(new MethodInvoker(() => { BodyHeader.Visible = false;
                    BodyHeader.Visible = false;
                    BodyPanel.Visible = false;
                    BodyLabel.Visible = false;
                    BodySettingCloseButton.Visible = false;
                    BodyMovesImage.Visible = false;
                    BodyMovesImage2.Visible = false;
                    comboBox1.Visible = false;
                    comboBox2.Visible = false;
                    comboBox3.Visible = false;
                    comboBox4.Visible = false;
                    comboBox5.Visible = false;
                    comboBox6.Visible = false;
                    comboBox7.Visible = false;
                    comboBox8.Visible = false;
                    comboBox9.Visible = false;
                    comboBox10.Visible = false;
                    comboBox11.Visible = false;
                    comboBox12.Visible = false;
                    comboBox13.Visible = false;
                    comboBox14.Visible = false;
                    label8.Visible = false;
                    label9.Visible = false;
                    label10.Visible = false;
                    label11.Visible = false;
                    label12.Visible = false;
                    label13.Visible = false;
                    label14.Visible = false;
                    label15.Visible = false;
                    label16.Visible = false;
                    label17.Visible = false;
                    label18.Visible = false;
                    label19.Visible = false;
                    label20.Visible = false;
                    label21.Visible = false;
                }));
            }
            else
            {
                BodyHeader.Visible = false;
                BodyHeader.Visible = false;
                BodyPanel.Visible = false;
                BodyLabel.Visible = false;
                BodySettingCloseButton.Visible = false;
                BodyMovesImage.Visible = false;
                BodyMovesImage2.Visible = false;
                comboBox1.Visible = false;
                comboBox2.Visible = false;
                comboBox3.Visible = false;
                comboBox4.Visible = false;
                comboBox5.Visible = false;
                comboBox6.Visible = false;
                comboBox7.Visible = false;
                comboBox8.Visible = false;
                comboBox9.Visible = false;
                comboBox10.Visible = false;
                comboBox11.Visible = false;
                comboBox12.Visible = false;
                comboBox13.Visible = false;
                comboBox14.Visible = false;
                label8.Visible = false;
                label9.Visible = false;
                label10.Visible = false;
                label11.Visible = false;
                label12.Visible = false;
                label13.Visible = false;
                label14.Visible = false;
                label15.Visible = false;
                label16.Visible = false;
                label17.Visible = false;
                label18.Visible = false;
                label19.Visible = false;
                label20.Visible = false;
                label21.Visible = false;
            }

            // Runs after the controls are hidden, on both thread paths, and does not wait for the
            // restart to finish.
            RestartVGamepadManager();


        }
        /// <summary>
        /// Stops the watch service, waits, and starts it again, all on a thread-pool task so the
        /// caller is not blocked. The loading bar is shown for the whole restart and hidden again
        /// on success or failure. Any exception becomes a warning through ShowMessageToUser instead
        /// of escaping the unobserved task.
        /// </summary>
        private void RestartVGamepadManager()
        {
            Task.Run(() =>
            {
                try
                {
                    ShowLoadingBar();
                    StopWatchService();
                    // Blocks the pool thread for 2000 ms, two seconds, between the stop and the
                    // start.
                    Task.Delay(2000).Wait();
                    StartWatchService();
                    HideLoadingBar();

                }
                catch (Exception ex)
                {
                    ShowMessageToUser(ex.Message, "Warning");
                    HideLoadingBar();
                }
            });

        }
        /// <summary>
        /// Shared handler for the body-binding combo boxes, choosing the case by control name. Each
        /// case rewrites the move's own entry to the new token, then updates the related Down list
        /// or lists. In a list, the old token is swapped for the new one, or the new token is
        /// appended when there was no old one or the same key was picked again. comboBox11 and
        /// unknown names change nothing but still save.
        /// </summary>
        private void SelectedValueChanged(object sender, EventArgs e)
        {
          
            ComboBox comboBox = (ComboBox)sender;
            // The display name becomes its stored token: "LEFT" becomes "NL", "START" becomes
            // "Menu", and "A" stays "A".
            string selectedValue = GetRightKeyName(comboBox.SelectedItem.ToString());
            // oldValue stays empty when the move has no entry yet. The Down-list steps use that to
            // choose between swapping and appending.
            string oldValue = "";
            string downValue = "";
            string NewDownValue = "";
            switch (comboBox.Name)
            {
                #region BodyTracker comboboxes
                // Example with the defaults, picking A: the entry "left_handUp?NL" gives oldValue
                // "NL" and becomes "left_handUp?A". Then "!NL" in "left_handDown?!X!NL!Menu!LB!NU"
                // becomes "!A".
                case "comboBox1":
                   
                    string left_handUp_original = new Regex(@"left_handUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(left_handUp_original))
                    {
                        // The text after '?' is the token currently bound to the move.
                        oldValue = left_handUp_original.Split('?').LastOrDefault();
                        // Nothing is rewritten when the new token equals the old one, and oldValue
                        // is still kept for the Down-list step.
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"left_handUp\?[^&]*").Replace(bodyTrackerSettings, @"left_handUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        // A missing entry is appended, so it lands at the end of the string after
                        // a new '&'.
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handUp?" + selectedValue;
                    }

                    // Finds the Down list that carries this move's token. The pattern [^&]* takes
                    // it up to the next entry.
                    downValue = new Regex(@"left_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                      {
                          if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                          {
                              // Every "!old" in the list becomes "!new". The list's exact old text
                              // is then replaced in the whole string with the new text.
                              NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                              bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                          }
                          else
                          {
                              // With no old token to swap, the new token is appended with '!'
                              // unless the list text already contains it.
                              if (!downValue.Contains(selectedValue))
                              {
                                  bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                              }
                          }

                      }
                      else
                      {
                          // With no Down list yet, one is created holding just the new token, such
                          // as "&left_handDown?!A".
                          bodyTrackerSettings = bodyTrackerSettings + "&left_handDown?" +"!"+ selectedValue;
                      }

                    break;
                // Same steps for right_handUp, kept in step with right_handDown.
                case "comboBox2":

                    string right_handUp_original = new Regex(@"right_handUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(right_handUp_original))
                    {
                        oldValue = right_handUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"right_handUp\?[^&]*").Replace(bodyTrackerSettings, @"right_handUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handUp?" + selectedValue;
                    }


                    downValue = new Regex(@"right_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // both_handUp's token appears in both hand Down lists, so both are updated with
                // the same old and new values. Example with the defaults, picking B: "Menu"
                // becomes "B", so the lists turn into "!Y!NR!B!RB!NU" and "!X!NL!B!LB!NU".
                case "comboBox3":

                    string both_handUp_original = new Regex(@"both_handUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(both_handUp_original))
                    {
                        oldValue = both_handUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"both_handUp\?[^&]*").Replace(bodyTrackerSettings, @"both_handUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&both_handUp?" + selectedValue;
                    }
                    downValue = new Regex(@"right_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handDown?" +"!"+ selectedValue;
                    }

                    downValue = new Regex(@"left_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // left_handUpUp, kept in step with left_handDown. This pattern has no "\?", so it
                // spans the whole entry up to the next '&', and the replacement puts
                // "left_handUpUp?" back in front.
                case "comboBox4":

                    string left_handUpUp_original = new Regex(@"left_handUpUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(left_handUpUp_original))
                    {
                        oldValue = left_handUpUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"left_handUpUp[^&]*").Replace(bodyTrackerSettings, @"left_handUpUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handUpUp?" + selectedValue;
                    }

                    downValue = new Regex(@"left_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // right_handUpUp, kept in step with right_handDown, with the same whole-entry
                // replacement as comboBox4.
                case "comboBox5":

                    string right_handUpUp_original = new Regex(@"right_handUpUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(right_handUpUp_original))
                    {
                        oldValue = right_handUpUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"right_handUpUp[^&]*").Replace(bodyTrackerSettings, @"right_handUpUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handUpUp?" + selectedValue;
                    }

                    downValue = new Regex(@"right_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // both_handUpUp's token appears in both hand Down lists, so the right list and
                // then the left list are updated with the same old and new values.
                case "comboBox6":

                    string both_handUpUp_original = new Regex(@"both_handUpUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(both_handUpUp_original))
                    {
                        oldValue = both_handUpUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"both_handUpUp[^&]*").Replace(bodyTrackerSettings, @"both_handUpUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&both_handUpUp?" + selectedValue;
                    }
                    downValue = new Regex(@"right_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handDown?"+"!" + selectedValue;
                    }

                    downValue = new Regex(@"left_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handDown?"+"!" + selectedValue;
                    }

                    break;
                // left_handForward, kept in step with left_handDown. With the defaults its token
                // is "X", the first item in that list.
                case "comboBox7":

                    string left_handForward_original = new Regex(@"left_handForward[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(left_handForward_original))
                    {
                        oldValue = left_handForward_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"left_handForward[^&]*").Replace(bodyTrackerSettings, @"left_handForward?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handForward?" + selectedValue;
                    }

                  
                    downValue = new Regex(@"left_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // right_handForward, kept in step with right_handDown. With the defaults its token
                // is "Y", the first item in that list.
                case "comboBox8":
                    string right_handForward_original = new Regex(@"right_handForward[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(right_handForward_original))
                    {
                        oldValue = right_handForward_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"right_handForward[^&]*").Replace(bodyTrackerSettings, @"right_handForward?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handForward?" + selectedValue;
                    }

                    downValue = new Regex(@"right_handDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_handDown?" +"!"+ selectedValue;
                    }

                    break;
                // left_footLeft, kept in step with left_footDown. Example with the defaults,
                // picking RB: the entry becomes "left_footLeft?RB", and "left_footDown?!B!LT!ND"
                // becomes "left_footDown?!B!RB!ND".
                case "comboBox9":

                    string left_footLeft_original = new Regex(@"left_footLeft[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(left_footLeft_original))
                    {
                        oldValue = left_footLeft_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"left_footLeft[^&]*").Replace(bodyTrackerSettings, @"left_footLeft?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_footLeft?" + selectedValue;
                    }

                    downValue = new Regex(@"left_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_footDown?" +"!"+ selectedValue;
                    }

                    break;
                // right_footRight, kept in step with right_footDown, whose default list is
                // "!A!RT!ND".
                case "comboBox10":
                    string right_footRight_original = new Regex(@"right_footRight[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(right_footRight_original))
                    {
                        oldValue = right_footRight_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"right_footRight[^&]*").Replace(bodyTrackerSettings, @"right_footRight?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_footRight?" + selectedValue;
                    }


                    downValue = new Regex(@"right_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_footDown?"+"!" + selectedValue;
                    }

                    break;
                    
                // left_footUp, kept in step with left_footDown. With the defaults its token is
                // "B", the first item in that list.
                case "comboBox14":
                    string left_footUp_original = new Regex(@"left_footUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(left_footUp_original))
                    {
                        oldValue = left_footUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"left_footUp[^&]*").Replace(bodyTrackerSettings, @"left_footUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_footUp?" + selectedValue;
                    }

                    downValue = new Regex(@"left_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_footDown?" +"!"+ selectedValue;
                    }

                    break;
                // right_footUp, kept in step with right_footDown. With the defaults its token is
                // "A", the first item in that list.
                case "comboBox13":

                    string right_footUp_original = new Regex(@"right_footUp[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(right_footUp_original))
                    {
                        oldValue = right_footUp_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"right_footUp[^&]*").Replace(bodyTrackerSettings, @"right_footUp?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_footUp?" + selectedValue;
                    }

                    downValue = new Regex(@"right_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_footDown?" + "!" + selectedValue;
                    }
                    break;
                // sit's token appears in both foot Down lists, so both are updated. Example with
                // the defaults, picking UP: "ND" becomes "NU", so "!A!RT!ND" turns into "!A!RT!NU"
                // and "!B!LT!ND" into "!B!LT!NU".
                case "comboBox12":

                    string sit_original = new Regex(@"sit[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(sit_original))
                    {
                        oldValue = sit_original.Split('?').LastOrDefault();
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            bodyTrackerSettings = new Regex(@"sit[^&]*").Replace(bodyTrackerSettings, @"sit?" + selectedValue);
                        }
                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&sit?" + selectedValue;
                    }
                    downValue = new Regex(@"right_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&right_footDown?"+ "!" + selectedValue;
                    }

                    downValue = new Regex(@"left_footDown[^&]*").Match(bodyTrackerSettings).Value;
                    if (!string.IsNullOrEmpty(downValue))
                    {
                        if (!string.IsNullOrEmpty(oldValue) && oldValue != selectedValue)
                        {
                            NewDownValue = downValue.Replace("!" + oldValue, "!" + selectedValue);
                            bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, NewDownValue);
                        }
                        else
                        {
                            if (!downValue.Contains(selectedValue))
                            {
                                bodyTrackerSettings = bodyTrackerSettings.Replace(downValue, downValue + '!' + selectedValue);
                            }
                        }

                    }
                    else
                    {
                        bodyTrackerSettings = bodyTrackerSettings + "&left_footDown?" +"!"+ selectedValue;
                    }

                    break;
                // comboBox11 has no move, so only the save after the switch runs.
                case "comboBox11":

                   

                    break;
                #endregion
                default:
                    break;
            }
            // Saves after every case, including comboBox11 and unknown names, so the file is
            // rewritten even when nothing changed.
            WriteSettings();

        }
        /// <summary>
        /// Maps a display name to its stored token. The switch turns UP, DOWN, LEFT and RIGHT into
        /// NU, ND, NL and NR. The prefix checks turn START and SELECT into Menu and View, and turn
        /// names starting with A, B, X, Y, RB, LB, RT or LT into that prefix. Any other name is
        /// returned unchanged.
        /// </summary>
        private string GetRightKeyName(string key)
        {
            string rightKey = key;

            switch (key)
            {
                case "UP":
                    rightKey = "NU";
                    break;
                case "DOWN":
                    rightKey = "ND";
                    break;
                case "LEFT":
                    rightKey = "NL";
                    break;
                case "RIGHT":
                    rightKey = "NR";
                    break;
                default:
                    break;
            }

            // None of the four direction names starts with a prefix tested below, so the switch
            // result stands for them. Example: "LB" fails the START, SELECT, A, B, X, Y and RB
            // tests and returns "LB".
            if (key.StartsWith("START"))
            {
                rightKey = "Menu";
            }
            else if (key.StartsWith("SELECT"))
            {
                rightKey = "View";
            }
            else if (key.StartsWith("A"))
            {
                rightKey = "A";
            }
            else if (key.StartsWith("B"))
            {
                rightKey = "B";
            }
            else if (key.StartsWith("X"))
            {
                rightKey = "X";
            }
            else if (key.StartsWith("Y"))
            {
                rightKey = "Y";
            }
            else if (key.StartsWith("RB"))
            {
                rightKey = "RB";
            }
            else if (key.StartsWith("LB"))
            {
                rightKey = "LB";
            }
            else if (key.StartsWith("RT"))
            {
                rightKey = "RT";
            }
            else if (key.StartsWith("LT"))
            {
                rightKey = "LT";
            }

            return rightKey;
        }
    }
}
