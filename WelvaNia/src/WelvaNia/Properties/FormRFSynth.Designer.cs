using RFSynth;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace WelvaNia.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    [CompilerGenerated]
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default => defaultInstance;

        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
    }

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Strongly-typed resource class should maintain a reference to this property.")]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager resourceManager = new ResourceManager("WelvaNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Strongly-typed resource class should maintain a reference to this property.")]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap LabBrickATN_207x52
        {
            get
            {
                object obj = ResourceManager.GetObject("LabBrickATN_207x52", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap LabBrickSG_207x52
        {
            get
            {
                object obj = ResourceManager.GetObject("LabBrickSG_207x52", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Small_gray_4_14
        {
            get
            {
                object obj = ResourceManager.GetObject("Small gray_4-14", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Small_screen_size_gray_background
        {
            get
            {
                object obj = ResourceManager.GetObject("Small screen size gray background", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap Teldenex_UI_logo7
        {
            get
            {
                object obj = ResourceManager.GetObject("Teldenex_UI_logo7", resourceCulture);
                return (Bitmap)obj;
            }
        }

    }
}

namespace RFSynth
{
    internal class AboutBox1 : Form
    {
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Button button1;

        private System.Windows.Forms.Label AboutModel;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.PictureBox pictureBox1;

        private System.Windows.Forms.Label AboutSerNum;

        private System.Windows.Forms.LinkLabel linkLabel1;

        private System.Windows.Forms.Label FW_Version;

        private System.Windows.Forms.Label GUI_Version;

        private IContainer container = null;

        public AboutBox1()
        {
            InitializeComponent();
            if (FormRFSynth.isInitializedFromDevice)
            {
                this.AboutModel.Text = "Model: " + FormRFSynth.TeldenexDevice.TeldenexState.RFDevParameters.VnxModel;
                this.AboutSerNum.Text = "Serial Number: " + FormRFSynth.TeldenexDevice.TeldenexState.RFDevParameters.VnxSerialNumber;
                this.FW_Version.Text = "Firmware Version:" + FormRFSynth.TeldenexDevice.TeldenexState.RFDevParameters.VnxSwversion;
                this.GUI_Version.Text = String.Format("Software Version: {0}", AssemblyVersion);
            }
            else
            {
                this.AboutModel.Text = "No Device Detected ";
                this.AboutSerNum.Text = "";
                this.FW_Version.Text = "";
                this.GUI_Version.Text = String.Format("Software Version: {0}", AssemblyVersion);
            }
        }

        #region Assembly Attribute Accessors

        public string AssemblyTitle
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        private void AboutBox1_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabel1.LinkVisited = true;
            System.Diagnostics.Process.Start(linkLabel1.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (container != null))
            {
                container.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.AboutModel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GUI_Version = new System.Windows.Forms.Label();
            this.FW_Version = new System.Windows.Forms.Label();
            this.AboutSerNum = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(239, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Lab Brick Attenuator -  User Interface Version 2.0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(256, 26);
            this.label2.TabIndex = 1;
            this.label2.Text = "Copyright 2008-2022 Teldenex Technology Corporation\r\nAll Rights Reserved\r\n";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(349, 302);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // AboutModel
            // 
            this.AboutModel.AutoSize = true;
            this.AboutModel.Location = new System.Drawing.Point(11, 84);
            this.AboutModel.Name = "AboutModel";
            this.AboutModel.Size = new System.Drawing.Size(39, 13);
            this.AboutModel.TabIndex = 3;
            this.AboutModel.Text = "Model:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.GUI_Version);
            this.groupBox1.Controls.Add(this.FW_Version);
            this.groupBox1.Controls.Add(this.AboutSerNum);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.AboutModel);
            this.groupBox1.Location = new System.Drawing.Point(31, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(266, 186);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connected To:";
            // 
            // GUI_Version
            // 
            this.GUI_Version.AutoSize = true;
            this.GUI_Version.Location = new System.Drawing.Point(11, 159);
            this.GUI_Version.Name = "GUI_Version";
            this.GUI_Version.Size = new System.Drawing.Size(87, 13);
            this.GUI_Version.TabIndex = 8;
            this.GUI_Version.Text = "Software Version";
            // 
            // FW_Version
            // 
            this.FW_Version.AutoSize = true;
            this.FW_Version.Location = new System.Drawing.Point(11, 134);
            this.FW_Version.Name = "FW_Version";
            this.FW_Version.Size = new System.Drawing.Size(87, 13);
            this.FW_Version.TabIndex = 7;
            this.FW_Version.Text = "Firmware Version";
            // 
            // AboutSerNum
            // 
            this.AboutSerNum.AutoSize = true;
            this.AboutSerNum.Location = new System.Drawing.Point(11, 109);
            this.AboutSerNum.Name = "AboutSerNum";
            this.AboutSerNum.Size = new System.Drawing.Size(76, 13);
            this.AboutSerNum.TabIndex = 5;
            this.AboutSerNum.Text = "Serial Number:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WelvaNia.Properties.Resources.LabBrickATN_207x52;
            this.pictureBox1.InitialImage = global::WelvaNia.Properties.Resources.LabBrickSG_207x52;
            this.pictureBox1.Location = new System.Drawing.Point(13, 22);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(207, 52);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(28, 81);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(99, 13);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.rf-devices.example";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // AboutBox1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 337);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Lab Brick Attenuator ";
            this.Load += new System.EventHandler(this.AboutBox1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class NumericEntryTextBox : TextBox
    {

        #region PrivateMembers
        public double m_MinRange;
        public double m_MaxRange;
        public double m_Resolution;
        ErrorProvider err;
        private string m_units;
        private string m_strRange;
        private string m_quantity;
        private string m_SaveLastGoodText;
        #endregion

        public NumericEntryTextBox(string quantity, double minRange, double maxRange, double resolution, string units)
        {
            //Set the size of the text box.
            this.Size = new System.Drawing.Size(60, 28);
            this.TextAlign = HorizontalAlignment.Center;

            m_quantity = quantity;

            //Set the minimum, maximum, and criteria for validating the data entered into the text box.
            m_MinRange = minRange;
            m_MaxRange = maxRange;
            m_Resolution = resolution;
            m_units = units;
            m_strRange = m_MinRange.ToString("0.0") + " to " + m_MaxRange.ToString("0.0");

            err = new ErrorProvider();
        }

        #region Event Overrides

        protected override void OnTextChanged(EventArgs e)
        {
            //As the value(or text) of the text box changes check to see if valid number has been entered.
            String t = Text;
            m_strRange = m_MinRange.ToString("0.0") + " to " + m_MaxRange.ToString("0.0");
            double dt;
            bool b = double.TryParse(t, out dt);
            if (b)
            {
                if (dt >= m_MinRange && dt <= m_MaxRange)
                {
                    err.Tag = ErrorTags.NoError;
                    err.SetError(this, "");
                }
                else
                {
                    err.Tag = ErrorTags.OutOfRangeError;
                    err.SetError(this, "Please enter a value in the range of " + m_strRange + " " + m_units + ".");
                    base.OnTextChanged(e);
                    return;
                }
            }
            else
            {
                err.Tag = ErrorTags.NonNumericError;
                err.SetError(this, "Please enter a value in the range of " + m_strRange + " " + m_units + ".");
                base.OnTextChanged(e);
                return;
            }

            double dscaled = dt * 10.0;
            int iScaled = (int)Math.Round(dscaled, 0, MidpointRounding.AwayFromZero);
            double dremainder = Math.Abs(dscaled - Convert.ToDouble(iScaled));
            if (dremainder > 0) //Handle fine resolution
            {
                err.Tag = ErrorTags.ResolutionTooFineError;
                err.SetError(this, "Please enter a value with resolution limited to " + m_Resolution.ToString("0.0") + " " + m_units + ".");
                base.OnTextChanged(e);
            }
            else //If value is still valid, then check for resolution limited text
            {
                err.Tag = ErrorTags.NoError;
                err.SetError(this, "");
                double dResScaled = m_Resolution * 10.0;
                int iRes = (int)Math.Round(dResScaled, 0, MidpointRounding.AwayFromZero);
                int iRemRes = iScaled % iRes;
                if (iRemRes > 0) //Handle off resolution boundary.
                {
                    err.Tag = ErrorTags.ResolutionOffLimitError;
                    err.SetError(this, "Please enter a value with resolution limited to " + m_Resolution.ToString("0.0") + " " + m_units + ".");
                    base.OnTextChanged(e);
                }
                else //if still valid save the text and allow the raised event to terminate the edit session.
                {
                    err.Tag = ErrorTags.NoError;
                    err.SetError(this, "");
                    m_SaveLastGoodText = Text;
                    base.OnTextChanged(e);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsValidNumber(Text))
                m_SaveLastGoodText = Text;
            if (e.Alt || e.Control || e.Shift)
            {
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                    if (e.KeyCode != Keys.OemPeriod && e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back)
                        if (e.KeyCode != Keys.Decimal)
                        {
                            e.SuppressKeyPress = true;
                        }

            if (e.SuppressKeyPress)
                System.Media.SystemSounds.Beep.Play();
            e.Handled = true;
            base.OnKeyDown(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            m_strRange = m_MinRange.ToString("0.0") + " to " + m_MaxRange.ToString("0.0");
            double dVal;
            if ((ErrorTags)err.Tag == ErrorTags.NoError)
            {
                bool b = double.TryParse(Text, out dVal);
                if (b)
                {
                    Text = dVal.ToString("0.0");
                }
                else
                {
                    MessageBox.Show("Value entered is not valid. Last valid number will be used.", m_quantity, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Text = m_SaveLastGoodText;
                    e.Cancel = false;
                }
            }
            else
            {
                switch ((ErrorTags)err.Tag)
                {
                    case ErrorTags.NonNumericError:
                        MessageBox.Show("Value entered is non-numeric. Last valid number will be used.", m_quantity, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Text = m_SaveLastGoodText;
                        break;
                    case ErrorTags.OutOfRangeError:
                        MessageBox.Show("Value entered is not within the valid range of " + m_strRange + ". Last valid value will be used.", m_quantity, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Text = m_SaveLastGoodText;
                        break;
                    case ErrorTags.ResolutionOffLimitError:
                    case ErrorTags.ResolutionTooFineError:
                        MessageBox.Show("Value will be rounded to be within resolution of " + m_Resolution.ToString("0.0") + ".", m_quantity, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        dVal = RoundToResolution(Text);
                        Text = dVal.ToString("0.0");
                        break;
                    case ErrorTags.NoError:
                        MessageBox.Show("Value entered is not valid. Last valid number will be used.", m_quantity, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Text = m_SaveLastGoodText;
                        break;
                }
                e.Cancel = false;
                SelectedText = "";
            }
            err.Tag = ErrorTags.NoError;
            base.OnValidating(e);
        }

        #endregion

        private double RoundToResolution(string t)
        {
            double dt, dwhole, dfraction;
            bool b = double.TryParse(t, out dt);
            if (b)
            {
                dwhole = Math.Truncate(dt);
                dfraction = Math.Abs(dt - dwhole);
                if (m_Resolution < (0.5 - .0001)) //m_Resolution=0.0 or 0.25 - round to nearest 0.1
                {
                    dt = Math.Round(dfraction, 1, MidpointRounding.AwayFromZero);
                    dt += dwhole;
                    return dt;
                }
                else //m_Resolution = 0.5, round to 0.0, 0.5 or 1.0
                {
                    if (dfraction >= 0.25 && dfraction < 0.75)
                        dt = 0.5;
                    else if (dfraction >= 0.75)
                        dt = 1.0;
                    else
                        dt = 0.0;
                    dt += dwhole;
                    return dt;
                }
            }
            else //not numeric, return last good value if possible
            {
                b = double.TryParse(m_SaveLastGoodText, out dt);
                if (b)
                    return dt;
                else
                    return 0.5; //just return a good value.
            }
        }

        private bool IsValidNumber(String t)
        {
            double dt;
            bool b = double.TryParse(t, out dt);
            if (b)
            {
                if (dt >= m_MinRange && dt <= m_MaxRange)
                {
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            double dscaled = dt * 10.0;
            int iScaled = (int)Math.Round(dscaled, 0, MidpointRounding.AwayFromZero);
            double dremainder = Math.Abs(dscaled - Convert.ToDouble(iScaled));
            if (dremainder > 0) //Handle fine resolution
            {
                return false;
            }
            else //If value is still valid, then check for resolution limited text
            {
                double dResScaled = m_Resolution * 10.0;
                int iRes = (int)Math.Round(dResScaled, 0, MidpointRounding.AwayFromZero);
                int iRemRes = iScaled % iRes;
                if (iRemRes > 0) //Handle off resolution boundary.
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool IsValidated
        {
            get
            {
                return ((ErrorTags)err.Tag == ErrorTags.NoError);
            }
        }
    }
}

namespace WelvaNia
{
    public class OnOffIndicator : Panel
    {
        public OnOffIndicator(int squareSize, int x, int y)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();

            Location = new Point(x, y);
            Size = new Size(squareSize, squareSize);
        }

        OnOffState state = OnOffState.Indeterminate;

        protected override void OnPaint(PaintEventArgs args)
        {
            Graphics g = args.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle rect = ClientRectangle;
            System.Drawing.Drawing2D.GraphicsPath graphPath = new
            System.Drawing.Drawing2D.GraphicsPath();
            graphPath.AddEllipse(rect);

            System.Drawing.Drawing2D.PathGradientBrush brush =
            new System.Drawing.Drawing2D.PathGradientBrush(graphPath);
            brush.CenterPoint = new PointF((rect.Left + rect.Right) / 3,
            (rect.Top + rect.Bottom) / 3);
            brush.CenterColor = Color.White;

            if (state == OnOffState.Off)
                brush.SurroundColors = new Color[] { Color.Red };
            else if (state == OnOffState.On)
                brush.SurroundColors = new Color[] { Color.Green };
            else
                brush.SurroundColors = new Color[] { Color.Gray };

            g.FillRectangle(brush, rect);
            brush.Dispose();
            graphPath.Dispose();

        }

        public OnOffState State
        {
            get { return state; }
            set { state = value; Invalidate(); }
        }
    }
}

namespace RFSynth
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormRFSynth());
        }

    }
}
