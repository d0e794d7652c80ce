namespace PcGameConsole
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackgroundPicture = new System.Windows.Forms.PictureBox();
            this.VersionContainer = new System.Windows.Forms.Label();
            this.IPLabel = new System.Windows.Forms.Label();
            this.Notifications = new System.Windows.Forms.Label();
            this.LoadingBar = new System.Windows.Forms.Label();
            this.LoadingGame = new System.Windows.Forms.Label();
            this.LoadGamesButton = new System.Windows.Forms.Button();
            this.AddGameManuallyButton = new System.Windows.Forms.Button();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.GamepadMouseButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.NextGames = new System.Windows.Forms.Label();
            this.PreviousGames = new System.Windows.Forms.Label();
            this.FoundGamesListView = new System.Windows.Forms.ListView();
            this.SearchGames = new System.Windows.Forms.TextBox();
            this.AddGamesLabel = new System.Windows.Forms.Label();
            this.AddGamesButton = new System.Windows.Forms.Button();
            this.CloseAddGames = new System.Windows.Forms.Button();
            this.SettingsPanel = new System.Windows.Forms.Panel();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.VGamepadPassword = new System.Windows.Forms.TextBox();
            this.GameModeCheckBox = new System.Windows.Forms.CheckBox();
            this.BodySettingsButton = new System.Windows.Forms.Button();
            this.CloseSettings = new System.Windows.Forms.Button();
            this.BodyPanel = new System.Windows.Forms.Panel();
            this.BodyHeader = new System.Windows.Forms.Label();
            this.BodyLabel = new System.Windows.Forms.Label();
            this.BodySettingCloseButton = new System.Windows.Forms.Button();
            this.BodyMovesImage = new System.Windows.Forms.PictureBox();
            this.BodyMovesImage2 = new System.Windows.Forms.PictureBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.comboBox12 = new System.Windows.Forms.ComboBox();
            this.comboBox13 = new System.Windows.Forms.ComboBox();
            this.comboBox14 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.GameButtonToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.joystickTimer = new System.Windows.Forms.Timer(this.components);
            this.bunifuTransition = new BunifuAnimatorNS.BunifuTransition();
            this.SettingsPanel.SuspendLayout();
            this.BodyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BodyMovesImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BodyMovesImage2)).BeginInit();
            this.SuspendLayout();
            // 
            // BackgroundPicture
            // 
            this.BackgroundPicture.BackColor = System.Drawing.Color.FromArgb(20, 24, 36);
            this.BackgroundPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackgroundPicture.Name = "BackgroundPicture";
            this.BackgroundPicture.TabStop = false;
            // 
            // VersionContainer
            // 
            this.VersionContainer.AutoSize = true;
            this.VersionContainer.BackColor = System.Drawing.Color.Transparent;
            this.VersionContainer.ForeColor = System.Drawing.Color.White;
            this.VersionContainer.Location = new System.Drawing.Point(20, 15);
            this.VersionContainer.Name = "VersionContainer";
            this.VersionContainer.Text = "PCGameConsole V1.0";
            // 
            // IPLabel
            // 
            this.IPLabel.AutoSize = true;
            this.IPLabel.BackColor = System.Drawing.Color.Transparent;
            this.IPLabel.ForeColor = System.Drawing.Color.White;
            this.IPLabel.Location = new System.Drawing.Point(220, 15);
            this.IPLabel.Name = "IPLabel";
            this.IPLabel.Text = "IP";
            // 
            // Notifications
            // 
            this.Notifications.AutoSize = true;
            this.Notifications.BackColor = System.Drawing.Color.Transparent;
            this.Notifications.ForeColor = System.Drawing.Color.Gold;
            this.Notifications.Location = new System.Drawing.Point(20, 45);
            this.Notifications.Name = "Notifications";
            this.Notifications.Text = "";
            // 
            // LoadingBar
            // 
            this.LoadingBar.AutoSize = true;
            this.LoadingBar.BackColor = System.Drawing.Color.Transparent;
            this.LoadingBar.ForeColor = System.Drawing.Color.White;
            this.LoadingBar.Location = new System.Drawing.Point(560, 18);
            this.LoadingBar.Name = "LoadingBar";
            this.LoadingBar.Text = "Loading...";
            this.LoadingBar.Visible = false;
            // 
            // LoadingGame
            // 
            this.LoadingGame.AutoSize = true;
            this.LoadingGame.BackColor = System.Drawing.Color.Transparent;
            this.LoadingGame.ForeColor = System.Drawing.Color.White;
            this.LoadingGame.Location = new System.Drawing.Point(660, 18);
            this.LoadingGame.Name = "LoadingGame";
            this.LoadingGame.Text = "Searching your drives for games...";
            this.LoadingGame.Visible = false;
            // 
            // LoadGamesButton
            // 
            this.LoadGamesButton.Location = new System.Drawing.Point(540, 10);
            this.LoadGamesButton.Name = "LoadGamesButton";
            this.LoadGamesButton.Size = new System.Drawing.Size(110, 32);
            this.LoadGamesButton.Text = "Scan drives";
            this.LoadGamesButton.ForeColor = System.Drawing.Color.White;
            this.LoadGamesButton.UseVisualStyleBackColor = true;
            this.LoadGamesButton.Visible = false;
            this.LoadGamesButton.Click += new System.EventHandler(this.LoadGamesButton_Click);
            // 
            // AddGameManuallyButton
            // 
            this.AddGameManuallyButton.Location = new System.Drawing.Point(920, 10);
            this.AddGameManuallyButton.Name = "AddGameManuallyButton";
            this.AddGameManuallyButton.Size = new System.Drawing.Size(40, 32);
            this.AddGameManuallyButton.Text = "+";
            this.AddGameManuallyButton.ForeColor = System.Drawing.Color.White;
            this.AddGameManuallyButton.UseVisualStyleBackColor = true;
            this.AddGameManuallyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddGameManuallyButton.Click += new System.EventHandler(this.AddGameManuallyButton_Click);
            // 
            // SettingsButton
            // 
            this.SettingsButton.Location = new System.Drawing.Point(970, 10);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(90, 32);
            this.SettingsButton.Text = "Settings";
            this.SettingsButton.ForeColor = System.Drawing.Color.White;
            this.SettingsButton.UseVisualStyleBackColor = true;
            this.SettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // GamepadMouseButton
            // 
            this.GamepadMouseButton.Location = new System.Drawing.Point(1070, 10);
            this.GamepadMouseButton.Name = "GamepadMouseButton";
            this.GamepadMouseButton.Size = new System.Drawing.Size(90, 32);
            this.GamepadMouseButton.Text = "Mouse";
            this.GamepadMouseButton.ForeColor = System.Drawing.Color.White;
            this.GamepadMouseButton.UseVisualStyleBackColor = true;
            this.GamepadMouseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GamepadMouseButton.Click += new System.EventHandler(this.GamepadMouseButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(1170, 10);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(90, 32);
            this.ExitButton.Text = "Exit";
            this.ExitButton.ForeColor = System.Drawing.Color.White;
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // NextGames
            // 
            this.NextGames.AutoSize = true;
            this.NextGames.BackColor = System.Drawing.Color.Transparent;
            this.NextGames.ForeColor = System.Drawing.Color.White;
            this.NextGames.Location = new System.Drawing.Point(1150, 960);
            this.NextGames.Name = "NextGames";
            this.NextGames.Text = "Next >";
            this.NextGames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextGames.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.NextGames.Visible = false;
            this.NextGames.Click += new System.EventHandler(this.NextGames_Click);
            // 
            // PreviousGames
            // 
            this.PreviousGames.AutoSize = true;
            this.PreviousGames.BackColor = System.Drawing.Color.Transparent;
            this.PreviousGames.ForeColor = System.Drawing.Color.White;
            this.PreviousGames.Location = new System.Drawing.Point(30, 960);
            this.PreviousGames.Name = "PreviousGames";
            this.PreviousGames.Text = "< Previous";
            this.PreviousGames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PreviousGames.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.PreviousGames.Visible = false;
            this.PreviousGames.Click += new System.EventHandler(this.PreviousGames_Click);
            // 
            // FoundGamesListView
            // 
            this.FoundGamesListView.CheckBoxes = true;
            this.FoundGamesListView.FullRowSelect = true;
            this.FoundGamesListView.HideSelection = false;
            this.FoundGamesListView.Location = new System.Drawing.Point(30, 120);
            this.FoundGamesListView.Name = "FoundGamesListView";
            this.FoundGamesListView.Size = new System.Drawing.Size(1220, 800);
            this.FoundGamesListView.View = System.Windows.Forms.View.Details;
            this.FoundGamesListView.Visible = false;
            this.FoundGamesListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.FoundGamesListView_ItemCheck);
            // 
            // AddGamesLabel
            // 
            this.AddGamesLabel.AutoSize = true;
            this.AddGamesLabel.BackColor = System.Drawing.Color.Transparent;
            this.AddGamesLabel.ForeColor = System.Drawing.Color.White;
            this.AddGamesLabel.Location = new System.Drawing.Point(30, 85);
            this.AddGamesLabel.Name = "AddGamesLabel";
            this.AddGamesLabel.Text = "Tick the games to add, untick the ones to remove. Search:";
            this.AddGamesLabel.Visible = false;
            // 
            // SearchGames
            // 
            this.SearchGames.Location = new System.Drawing.Point(420, 82);
            this.SearchGames.Name = "SearchGames";
            this.SearchGames.Size = new System.Drawing.Size(300, 20);
            this.SearchGames.Visible = false;
            this.SearchGames.TextChanged += new System.EventHandler(this.SearchGames_TextChanged);
            // 
            // AddGamesButton
            // 
            this.AddGamesButton.Location = new System.Drawing.Point(740, 78);
            this.AddGamesButton.Name = "AddGamesButton";
            this.AddGamesButton.Size = new System.Drawing.Size(110, 32);
            this.AddGamesButton.Text = "Add games";
            this.AddGamesButton.ForeColor = System.Drawing.Color.White;
            this.AddGamesButton.UseVisualStyleBackColor = true;
            this.AddGamesButton.Visible = false;
            this.AddGamesButton.Click += new System.EventHandler(this.AddGamesButton_Click);
            // 
            // CloseAddGames
            // 
            this.CloseAddGames.Location = new System.Drawing.Point(860, 78);
            this.CloseAddGames.Name = "CloseAddGames";
            this.CloseAddGames.Size = new System.Drawing.Size(90, 32);
            this.CloseAddGames.Text = "Close";
            this.CloseAddGames.ForeColor = System.Drawing.Color.White;
            this.CloseAddGames.UseVisualStyleBackColor = true;
            this.CloseAddGames.Visible = false;
            this.CloseAddGames.Click += new System.EventHandler(this.CloseAddGames_Click);
            // 
            // SettingsPanel
            // 
            this.SettingsPanel.BackColor = System.Drawing.Color.FromArgb(40, 46, 64);
            this.SettingsPanel.Controls.Add(this.PasswordLabel);
            this.SettingsPanel.Controls.Add(this.VGamepadPassword);
            this.SettingsPanel.Controls.Add(this.GameModeCheckBox);
            this.SettingsPanel.Controls.Add(this.BodySettingsButton);
            this.SettingsPanel.Controls.Add(this.CloseSettings);
            this.SettingsPanel.Location = new System.Drawing.Point(390, 200);
            this.SettingsPanel.Name = "SettingsPanel";
            this.SettingsPanel.Size = new System.Drawing.Size(500, 260);
            this.SettingsPanel.Visible = false;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.PasswordLabel.ForeColor = System.Drawing.Color.White;
            this.PasswordLabel.Location = new System.Drawing.Point(20, 23);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Text = "VGamepad password";
            // 
            // VGamepadPassword
            // 
            this.VGamepadPassword.Location = new System.Drawing.Point(180, 20);
            this.VGamepadPassword.Name = "VGamepadPassword";
            this.VGamepadPassword.Size = new System.Drawing.Size(280, 20);
            this.VGamepadPassword.UseSystemPasswordChar = true;
            this.VGamepadPassword.TextChanged += new System.EventHandler(this.VGamepadPassword_TextChanged);
            // 
            // GameModeCheckBox
            // 
            this.GameModeCheckBox.AutoSize = true;
            this.GameModeCheckBox.ForeColor = System.Drawing.Color.White;
            this.GameModeCheckBox.Location = new System.Drawing.Point(20, 70);
            this.GameModeCheckBox.Name = "GameModeCheckBox";
            this.GameModeCheckBox.Text = "Game mode: stop optional Windows services while a game runs";
            this.GameModeCheckBox.CheckedChanged += new System.EventHandler(this.GameModeCheckBox_CheckedChanged);
            // 
            // BodySettingsButton
            // 
            this.BodySettingsButton.Location = new System.Drawing.Point(20, 120);
            this.BodySettingsButton.Name = "BodySettingsButton";
            this.BodySettingsButton.Size = new System.Drawing.Size(140, 32);
            this.BodySettingsButton.Text = "Body moves";
            this.BodySettingsButton.ForeColor = System.Drawing.Color.White;
            this.BodySettingsButton.UseVisualStyleBackColor = true;
            this.BodySettingsButton.Click += new System.EventHandler(this.BodySettingsButton_Click);
            // 
            // CloseSettings
            // 
            this.CloseSettings.Location = new System.Drawing.Point(20, 200);
            this.CloseSettings.Name = "CloseSettings";
            this.CloseSettings.Size = new System.Drawing.Size(90, 32);
            this.CloseSettings.Text = "Close";
            this.CloseSettings.ForeColor = System.Drawing.Color.White;
            this.CloseSettings.UseVisualStyleBackColor = true;
            this.CloseSettings.Click += new System.EventHandler(this.CloseSettings_Click);
            // 
            // BodyPanel
            // 
            this.BodyPanel.BackColor = System.Drawing.Color.FromArgb(40, 46, 64);
            this.BodyPanel.Controls.Add(this.BodyHeader);
            this.BodyPanel.Controls.Add(this.BodySettingCloseButton);
            this.BodyPanel.Controls.Add(this.BodyMovesImage);
            this.BodyPanel.Controls.Add(this.BodyMovesImage2);
            this.BodyPanel.Controls.Add(this.label8);
            this.BodyPanel.Controls.Add(this.label9);
            this.BodyPanel.Controls.Add(this.label10);
            this.BodyPanel.Controls.Add(this.label11);
            this.BodyPanel.Controls.Add(this.label12);
            this.BodyPanel.Controls.Add(this.label13);
            this.BodyPanel.Controls.Add(this.label14);
            this.BodyPanel.Controls.Add(this.label15);
            this.BodyPanel.Controls.Add(this.label16);
            this.BodyPanel.Controls.Add(this.label17);
            this.BodyPanel.Controls.Add(this.label18);
            this.BodyPanel.Controls.Add(this.label19);
            this.BodyPanel.Controls.Add(this.label20);
            this.BodyPanel.Controls.Add(this.label21);
            this.BodyPanel.Controls.Add(this.comboBox1);
            this.BodyPanel.Controls.Add(this.comboBox2);
            this.BodyPanel.Controls.Add(this.comboBox3);
            this.BodyPanel.Controls.Add(this.comboBox4);
            this.BodyPanel.Controls.Add(this.comboBox5);
            this.BodyPanel.Controls.Add(this.comboBox6);
            this.BodyPanel.Controls.Add(this.comboBox7);
            this.BodyPanel.Controls.Add(this.comboBox8);
            this.BodyPanel.Controls.Add(this.comboBox9);
            this.BodyPanel.Controls.Add(this.comboBox10);
            this.BodyPanel.Controls.Add(this.comboBox12);
            this.BodyPanel.Controls.Add(this.comboBox13);
            this.BodyPanel.Controls.Add(this.comboBox14);
            this.BodyPanel.Controls.Add(this.comboBox11);
            this.BodyPanel.Controls.Add(this.BodyLabel);
            this.BodyPanel.Location = new System.Drawing.Point(140, 80);
            this.BodyPanel.Name = "BodyPanel";
            this.BodyPanel.Size = new System.Drawing.Size(1000, 760);
            this.BodyPanel.Visible = false;
            // 
            // BodyHeader
            // 
            this.BodyHeader.AutoSize = true;
            this.BodyHeader.BackColor = System.Drawing.Color.Transparent;
            this.BodyHeader.ForeColor = System.Drawing.Color.White;
            this.BodyHeader.Location = new System.Drawing.Point(20, 15);
            this.BodyHeader.Name = "BodyHeader";
            this.BodyHeader.Text = "Body moves";
            this.BodyHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.BodyHeader.Visible = false;
            // 
            // BodyLabel
            // 
            this.BodyLabel.BackColor = System.Drawing.Color.Transparent;
            this.BodyLabel.ForeColor = System.Drawing.Color.White;
            this.BodyLabel.Location = new System.Drawing.Point(20, 45);
            this.BodyLabel.Name = "BodyLabel";
            this.BodyLabel.Size = new System.Drawing.Size(600, 20);
            this.BodyLabel.Text = "Choose the pad button that each move presses.";
            this.BodyLabel.Visible = false;
            // 
            // BodySettingCloseButton
            // 
            this.BodySettingCloseButton.Location = new System.Drawing.Point(880, 15);
            this.BodySettingCloseButton.Name = "BodySettingCloseButton";
            this.BodySettingCloseButton.Size = new System.Drawing.Size(90, 32);
            this.BodySettingCloseButton.Text = "Close";
            this.BodySettingCloseButton.ForeColor = System.Drawing.Color.White;
            this.BodySettingCloseButton.UseVisualStyleBackColor = true;
            this.BodySettingCloseButton.Visible = false;
            this.BodySettingCloseButton.Click += new System.EventHandler(this.BodySettingCloseButton_Click);
            // 
            // BodyMovesImage
            // 
            this.BodyMovesImage.BackColor = System.Drawing.Color.FromArgb(60, 68, 92);
            this.BodyMovesImage.Location = new System.Drawing.Point(620, 80);
            this.BodyMovesImage.Name = "BodyMovesImage";
            this.BodyMovesImage.Size = new System.Drawing.Size(340, 300);
            this.BodyMovesImage.TabStop = false;
            this.BodyMovesImage.Visible = false;
            // 
            // BodyMovesImage2
            // 
            this.BodyMovesImage2.BackColor = System.Drawing.Color.FromArgb(60, 68, 92);
            this.BodyMovesImage2.Location = new System.Drawing.Point(620, 400);
            this.BodyMovesImage2.Name = "BodyMovesImage2";
            this.BodyMovesImage2.Size = new System.Drawing.Size(340, 300);
            this.BodyMovesImage2.TabStop = false;
            this.BodyMovesImage2.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(20, 83);
            this.label8.Name = "label8";
            this.label8.Text = "Left hand up";
            this.label8.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(300, 80);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(150, 21);
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(20, 130);
            this.label9.Name = "label9";
            this.label9.Text = "Right hand up";
            this.label9.Visible = false;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(300, 127);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(150, 21);
            this.comboBox2.Visible = false;
            this.comboBox2.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(20, 177);
            this.label10.Name = "label10";
            this.label10.Text = "Both hands up";
            this.label10.Visible = false;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Location = new System.Drawing.Point(300, 174);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(150, 21);
            this.comboBox3.Visible = false;
            this.comboBox3.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(20, 224);
            this.label11.Name = "label11";
            this.label11.Text = "Left hand up high";
            this.label11.Visible = false;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Location = new System.Drawing.Point(300, 221);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(150, 21);
            this.comboBox4.Visible = false;
            this.comboBox4.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(20, 271);
            this.label12.Name = "label12";
            this.label12.Text = "Right hand up high";
            this.label12.Visible = false;
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Location = new System.Drawing.Point(300, 268);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(150, 21);
            this.comboBox5.Visible = false;
            this.comboBox5.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(20, 318);
            this.label13.Name = "label13";
            this.label13.Text = "Both hands up high";
            this.label13.Visible = false;
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Location = new System.Drawing.Point(300, 315);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(150, 21);
            this.comboBox6.Visible = false;
            this.comboBox6.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(20, 365);
            this.label14.Name = "label14";
            this.label14.Text = "Left hand forward";
            this.label14.Visible = false;
            // 
            // comboBox7
            // 
            this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox7.Location = new System.Drawing.Point(300, 362);
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size(150, 21);
            this.comboBox7.Visible = false;
            this.comboBox7.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(20, 412);
            this.label15.Name = "label15";
            this.label15.Text = "Right hand forward";
            this.label15.Visible = false;
            // 
            // comboBox8
            // 
            this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox8.Location = new System.Drawing.Point(300, 409);
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.Size = new System.Drawing.Size(150, 21);
            this.comboBox8.Visible = false;
            this.comboBox8.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(20, 459);
            this.label16.Name = "label16";
            this.label16.Text = "Left foot left";
            this.label16.Visible = false;
            // 
            // comboBox9
            // 
            this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox9.Location = new System.Drawing.Point(300, 456);
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size(150, 21);
            this.comboBox9.Visible = false;
            this.comboBox9.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(20, 506);
            this.label17.Name = "label17";
            this.label17.Text = "Right foot right";
            this.label17.Visible = false;
            // 
            // comboBox10
            // 
            this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox10.Location = new System.Drawing.Point(300, 503);
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.Size = new System.Drawing.Size(150, 21);
            this.comboBox10.Visible = false;
            this.comboBox10.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(20, 553);
            this.label18.Name = "label18";
            this.label18.Text = "Sit";
            this.label18.Visible = false;
            // 
            // comboBox12
            // 
            this.comboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox12.Location = new System.Drawing.Point(300, 550);
            this.comboBox12.Name = "comboBox12";
            this.comboBox12.Size = new System.Drawing.Size(150, 21);
            this.comboBox12.Visible = false;
            this.comboBox12.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(20, 600);
            this.label19.Name = "label19";
            this.label19.Text = "Right foot up";
            this.label19.Visible = false;
            // 
            // comboBox13
            // 
            this.comboBox13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox13.Location = new System.Drawing.Point(300, 597);
            this.comboBox13.Name = "comboBox13";
            this.comboBox13.Size = new System.Drawing.Size(150, 21);
            this.comboBox13.Visible = false;
            this.comboBox13.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(20, 647);
            this.label20.Name = "label20";
            this.label20.Text = "Left foot up";
            this.label20.Visible = false;
            // 
            // comboBox14
            // 
            this.comboBox14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox14.Location = new System.Drawing.Point(300, 644);
            this.comboBox14.Name = "comboBox14";
            this.comboBox14.Size = new System.Drawing.Size(150, 21);
            this.comboBox14.Visible = false;
            this.comboBox14.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(20, 694);
            this.label21.Name = "label21";
            this.label21.Text = "";
            this.label21.Visible = false;
            // 
            // comboBox11
            // 
            this.comboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox11.Location = new System.Drawing.Point(300, 691);
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.Size = new System.Drawing.Size(150, 21);
            this.comboBox11.Visible = false;
            this.comboBox11.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // joystickTimer
            // 
            this.joystickTimer.Tick += new System.EventHandler(this.joystickTimer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(20, 24, 36);
            this.ClientSize = new System.Drawing.Size(1280, 1024);
            this.Controls.Add(this.SettingsPanel);
            this.Controls.Add(this.BodyPanel);
            this.Controls.Add(this.FoundGamesListView);
            this.Controls.Add(this.SearchGames);
            this.Controls.Add(this.AddGamesLabel);
            this.Controls.Add(this.AddGamesButton);
            this.Controls.Add(this.CloseAddGames);
            this.Controls.Add(this.NextGames);
            this.Controls.Add(this.PreviousGames);
            this.Controls.Add(this.LoadGamesButton);
            this.Controls.Add(this.LoadingBar);
            this.Controls.Add(this.LoadingGame);
            this.Controls.Add(this.Notifications);
            this.Controls.Add(this.AddGameManuallyButton);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.GamepadMouseButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.IPLabel);
            this.Controls.Add(this.VersionContainer);
            this.Controls.Add(this.BackgroundPicture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PCGameConsole";
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BodyMovesImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BodyMovesImage2)).EndInit();
            this.SettingsPanel.ResumeLayout(false);
            this.SettingsPanel.PerformLayout();
            this.BodyPanel.ResumeLayout(false);
            this.BodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox BackgroundPicture;
        private System.Windows.Forms.Label VersionContainer;
        private System.Windows.Forms.Label IPLabel;
        private System.Windows.Forms.Label Notifications;
        private System.Windows.Forms.Label LoadingBar;
        private System.Windows.Forms.Label LoadingGame;
        private System.Windows.Forms.Button LoadGamesButton;
        private System.Windows.Forms.Button AddGameManuallyButton;
        private System.Windows.Forms.Button SettingsButton;
        private System.Windows.Forms.Button GamepadMouseButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Label NextGames;
        private System.Windows.Forms.Label PreviousGames;
        private System.Windows.Forms.ListView FoundGamesListView;
        private System.Windows.Forms.TextBox SearchGames;
        private System.Windows.Forms.Label AddGamesLabel;
        private System.Windows.Forms.Button AddGamesButton;
        private System.Windows.Forms.Button CloseAddGames;
        private System.Windows.Forms.Panel SettingsPanel;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox VGamepadPassword;
        private System.Windows.Forms.CheckBox GameModeCheckBox;
        private System.Windows.Forms.Button BodySettingsButton;
        private System.Windows.Forms.Button CloseSettings;
        private System.Windows.Forms.Panel BodyPanel;
        private System.Windows.Forms.Label BodyHeader;
        private System.Windows.Forms.Label BodyLabel;
        private System.Windows.Forms.Button BodySettingCloseButton;
        private System.Windows.Forms.PictureBox BodyMovesImage;
        private System.Windows.Forms.PictureBox BodyMovesImage2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.ComboBox comboBox8;
        private System.Windows.Forms.ComboBox comboBox9;
        private System.Windows.Forms.ComboBox comboBox10;
        private System.Windows.Forms.ComboBox comboBox11;
        private System.Windows.Forms.ComboBox comboBox12;
        private System.Windows.Forms.ComboBox comboBox13;
        private System.Windows.Forms.ComboBox comboBox14;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ToolTip GameButtonToolTip;
        private System.Windows.Forms.Timer joystickTimer;
        private BunifuAnimatorNS.BunifuTransition bunifuTransition;
    }
}
