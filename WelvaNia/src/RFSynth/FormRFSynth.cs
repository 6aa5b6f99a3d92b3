/*
 * A main window that drives one attenuator through a shared TeldenexDevice. The constructor opens
 * the device first and then builds the attenuation box from the device's limits. Display flows one
 * way: each device change raises TeldenexChanged, and the handler redraws the labels, box and
 * indicator from the state. User actions call the device's setters and let that event repaint.
 * Values move between the device's tenths of dB and the dB shown here by dividing or multiplying
 * by ten.
 */
using FenriRix;
using System;
using System.Drawing;
using System.Windows.Forms;
using WelvaNia;

namespace RFSynth
{
    /// <summary>
    /// The main window: opens the first attached attenuator at start, then shows and sets its
    /// attenuation, RF state and profile.
    /// </summary>
    public class FormRFSynth : Form
    {
        /// <summary>
        /// Holds Open's result; when false, the attenuation box, RF button and profile menu items
        /// are disabled.
        /// </summary>
        public static bool isInitializedFromDevice;

        public static TeldenexDevice TeldenexDevice;

        // Profile dwell and idle limits in ms; the device enforces the same.
        const uint MaxDwellTime = 10000;
        const uint MaxIdleTime = 60000;

        private System.Windows.Forms.MenuStrip menuStrip1;

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem loadProfileToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem saveProfileToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.Label DeviceLabel;

        private System.Windows.Forms.Label AttenuationLabel;

        private System.Windows.Forms.Button RFButton;

        private OnOffIndicator RFIndicator;

        private System.Windows.Forms.Label ProfileLabel;

        private NumericEntryTextBox AttenuationBox;

        public FormRFSynth()
        {
            InitializeComponent();
            TeldenexDevice = new TeldenexDevice();
            isInitializedFromDevice = TeldenexDevice.Open();

            RFDeviceParameters parameters = TeldenexDevice.TeldenexState.RFDevParameters;
            // The device works in tenths of dB and the box in dB: a MaxAttenuation of 630 gives an
            // upper limit of 63.0.
            this.AttenuationBox = new NumericEntryTextBox("Attenuation", parameters.MinAttenuation / 10.0, parameters.MaxAttenuation / 10.0, parameters.MinAttenuationStep / 10.0, "dB");
            this.AttenuationBox.Location = new System.Drawing.Point(130, 62);
            this.AttenuationBox.Name = "AttenuationBox";
            this.AttenuationBox.Validated += new System.EventHandler(this.AttenuationBox_Validated);
            this.Controls.Add(this.AttenuationBox);
            // Listens once the box exists, and gives the box its text before it can validate: it reads
            // its error tag, first set when its text changes.
            TeldenexDevice.TeldenexChanged += new TeldenexChangedEventHandler(TeldenexDevice_TeldenexChanged);
            TeldenexDevice_TeldenexChanged(this, new TeldenexChangedEventArgs(TeldenexDevice.TeldenexState));
            // Controls stay usable only when the device opened; otherwise the handler has set only
            // the device label.
            this.AttenuationBox.Enabled = this.RFButton.Enabled = this.loadProfileToolStripMenuItem.Enabled = this.saveProfileToolStripMenuItem.Enabled = isInitializedFromDevice;
        }

        private void TeldenexDevice_TeldenexChanged(object sender, TeldenexChangedEventArgs args)
        {
            TeldenexState state = args.TeldenexState;
            uint ch = state.Channel;
            // Without a device, the box, indicator and profile label keep whatever they held; only
            // the device label changes.
            if (!state.HaveDevice)
            {
                this.DeviceLabel.Text = "No Device Detected";
                return;
            }
            this.DeviceLabel.Text = "Model: " + state.RFDevParameters.VnxModel + "    Serial Number: " + state.RFDevParameters.VnxSerialNumber;
            // One decimal place: a PowerLevel of 255 shows as 25.5. After every change, this also
            // replaces the user's entry with the device's read-back value.
            this.AttenuationBox.Text = (state.PowerLevel[ch] / 10.0).ToString("0.0");
            this.RFIndicator.State = state.RF_On[ch] ? OnOffState.On : OnOffState.Off;
            this.ProfileLabel.Text = String.Format("Profile: {0} points, dwell {1} ms, idle {2} ms", state.ProfileLength[ch], state.ProfileDwell[ch], state.ProfileIdle[ch]);
        }

        private void AttenuationBox_Validated(object sender, EventArgs e)
        {
            // Undoes the display scaling, so 25.5 becomes 255. double.Parse and the "0.0" format
            // above both use the current culture, so text written by the handler parses back.
            TeldenexDevice.SetAttenuation((int)Math.Round(double.Parse(this.AttenuationBox.Text) * 10.0));
        }

        private void RFButton_Click(object sender, EventArgs e)
        {
            // Toggles from the cached RF state, which SetRFOn keeps current by reading back after
            // every change.
            TeldenexDevice.SetRFOn(!TeldenexDevice.TeldenexState.RF_On[TeldenexDevice.TeldenexState.Channel]);
        }

        private void loadProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadProfile(dialog.FileName);
            }
        }

        private void saveProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveProfile(dialog.FileName);
            }
        }

        /// <summary>
        /// Reads a profile file within the device's limits and sends it to the device.
        /// </summary>
        internal void LoadProfile(string filename)
        {
            TeldenexState state = TeldenexDevice.TeldenexState;
            ProfileIO profileIO = new ProfileIO();
            // Limits go to the importer in file units: maximum attenuation in dB, idle and dwell
            // in ms, plus the device's maximum profile length.
            profileIO.ImportProfile(filename, state.RFDevParameters.MaxAttenuation / 10f, MaxIdleTime, MaxDwellTime, state.ProfileMaxLength);
            ushort[] points = new ushort[profileIO.ProfileLength];
            for (int i = 0; i < points.Length; i++)
                points[i] = (ushort)Math.Round(profileIO.Profile[i] * 10.0);
            // SetProfile re-reads the profile either way, so after a refusal the label still shows
            // what the device holds.
            if (!TeldenexDevice.SetProfile(points, profileIO.ProfileLength, profileIO.DwellTime, profileIO.IdleTime))
                MessageBox.Show("The device refused the profile.", "Loading Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Writes the device's profile to a profile file.
        /// </summary>
        internal void SaveProfile(string filename)
        {
            TeldenexState state = TeldenexDevice.TeldenexState;
            ProfileIO profileIO = new ProfileIO();
            // Saves the profile as last read from the device rather than queried fresh, using only
            // the current channel's length, dwell and idle.
            profileIO.ProfileLength = state.ProfileLength[state.Channel];
            profileIO.DwellTime = state.ProfileDwell[state.Channel];
            profileIO.IdleTime = state.ProfileIdle[state.Channel];
            for (int i = 0; i < profileIO.ProfileLength; i++)
                profileIO.Profile[i] = state.Profile[i] / 10f;
            profileIO.ExportProfile(filename);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutBox1 aboutBox = new AboutBox1())
            {
                aboutBox.ShowDialog(this);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Releases the device before the base class raises FormClosed.
            TeldenexDevice.Close();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Lays out the menu, labels, RF button and indicator. The attenuation box is built in the
        /// constructor instead, because it needs the device's limits.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeviceLabel = new System.Windows.Forms.Label();
            this.AttenuationLabel = new System.Windows.Forms.Label();
            this.RFButton = new System.Windows.Forms.Button();
            this.RFIndicator = new OnOffIndicator(16, 130, 103);
            this.ProfileLabel = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.loadProfileToolStripMenuItem, this.saveProfileToolStripMenuItem });
            this.fileToolStripMenuItem.Text = "File";
            this.loadProfileToolStripMenuItem.Text = "Load Profile...";
            this.loadProfileToolStripMenuItem.Click += new System.EventHandler(this.loadProfileToolStripMenuItem_Click);
            this.saveProfileToolStripMenuItem.Text = "Save Profile...";
            this.saveProfileToolStripMenuItem.Click += new System.EventHandler(this.saveProfileToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.aboutToolStripMenuItem });
            this.helpToolStripMenuItem.Text = "Help";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // DeviceLabel
            // 
            this.DeviceLabel.AutoSize = true;
            this.DeviceLabel.Location = new System.Drawing.Point(12, 35);
            this.DeviceLabel.Name = "DeviceLabel";
            // 
            // AttenuationLabel
            // 
            this.AttenuationLabel.AutoSize = true;
            this.AttenuationLabel.Location = new System.Drawing.Point(12, 66);
            this.AttenuationLabel.Text = "Attenuation (dB):";
            // 
            // RFButton
            // 
            this.RFButton.Location = new System.Drawing.Point(12, 100);
            this.RFButton.Name = "RFButton";
            this.RFButton.Size = new System.Drawing.Size(100, 23);
            this.RFButton.Text = "RF On/Off";
            this.RFButton.Click += new System.EventHandler(this.RFButton_Click);
            // 
            // ProfileLabel
            // 
            this.ProfileLabel.AutoSize = true;
            this.ProfileLabel.Location = new System.Drawing.Point(12, 140);
            this.ProfileLabel.Name = "ProfileLabel";
            this.ProfileLabel.Text = "Profile:";
            // 
            // FormRFSynth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 175);
            this.Controls.Add(this.DeviceLabel);
            this.Controls.Add(this.AttenuationLabel);
            this.Controls.Add(this.RFButton);
            this.Controls.Add(this.RFIndicator);
            this.Controls.Add(this.ProfileLabel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormRFSynth";
            this.Text = "RF Attenuator";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
