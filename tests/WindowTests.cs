/*
 * Drives FormRFSynth and its about box against the attached device. Each test then checks what
 * reached the device by reading it back through a second TeldenexDevice or through the static
 * FormRFSynth.TeldenexDevice.
 */
using System.IO;
using System.Windows.Forms;
using RFSynth;
using Xunit;

public class WindowTests
{
    static string Shown(Form form, string name)
    {
        // The search covers nested controls and takes the first match; it throws if no control has
        // that name.
        return form.Controls.Find(name, true)[0].Text.Trim();
    }

    [Fact]
    public void AboutBoxShowsTheDeviceOrNoDeviceDetected()
    {
        using (new FormRFSynth())
        using (AboutBox1 about = new AboutBox1())
        {
            Assert.Equal("Model: TDX-ATN63", Shown(about, "AboutModel"));
            Assert.Equal("Serial Number: 24017", Shown(about, "AboutSerNum"));
            Assert.Equal("Firmware Version:1.04", Shown(about, "FW_Version"));
            // Only the prefix is checked, so any software version passes.
            Assert.StartsWith("Software Version: ", Shown(about, "GUI_Version"));
        }
        // WithoutDevice covers only the form's constructor. The about box is built after the
        // variable is cleared and still shows no device, so it follows the form's result rather
        // than a new search.
        using (FormRFSynth form = DeviceTests.WithoutDevice(() => new FormRFSynth()))
        using (AboutBox1 about = new AboutBox1())
        {
            Assert.Equal("No Device Detected", Shown(form, "DeviceLabel"));
            Assert.Equal("No Device Detected", Shown(about, "AboutModel"));
        }
    }

    [Fact]
    public void AValueValidatedInTheAttenuationBoxEndsInTheDevice()
    {
        using (FormRFSynth form = new FormRFSynth())
        {
            form.Controls["AttenuationBox"].Text = "33.5";
            // 33.5 dB should reach the device as 335 tenths. A separate device object reads the
            // value back from the unit, not from the form.
            form.ValidateChildren();
            FenriRix.TeldenexDevice reread = new FenriRix.TeldenexDevice();
            reread.Open();
            Assert.Equal(335u, reread.TeldenexState.PowerLevel[0]);

            form.Controls["AttenuationBox"].Text = "12.3";
            // 12.3 is off the 0.5 grid and brings up a message box. Read back after it, the device
            // holds 125, which is 12.5 dB, not the earlier 335.
            DeviceTests.AnsweringMessageBoxes(() => form.ValidateChildren());
            reread.Open();
            Assert.Equal(125u, reread.TeldenexState.PowerLevel[0]);
        }
    }

    [Fact]
    public void AProfileLoadedIntoTheDeviceAndSavedBackKeepsItsValues()
    {
        string file = Path.GetTempFileName(), saved = Path.GetTempFileName();
        File.WriteAllText(file, "dwell=0.25\nidle=1.5\nlength=4\n1\n2.5\n70\n-3\n");
        using (FormRFSynth form = new FormRFSynth())
        {
            form.LoadProfile(file);
            FenriRix.TeldenexState state = FormRFSynth.TeldenexDevice.TeldenexState;
            // Points become tenths of a dB: 2.5 becomes 25, 70 is clamped to 630 and -3 becomes 0.
            Assert.Equal(new ushort[] { 10, 25, 630, 0 }, new[] { state.Profile[0], state.Profile[1], state.Profile[2], state.Profile[3] });
            Assert.Equal(new[] { 4u, 250u, 1500u }, new[] { state.ProfileLength[0], state.ProfileDwell[0], state.ProfileIdle[0] });
            form.SaveProfile(saved);
        }
        // The clamped points come back as 63.0 and 0.0.
        Assert.Equal(new[] { "dwell=0.250", "idle=1.500", "length=4", "1.0", "2.5", "63.0", "0.0" }, File.ReadAllLines(saved));
    }
}
