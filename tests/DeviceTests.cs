/*
 * Tests TeldenexDevice with an attached unit and with no device visible, and provides two helpers
 * the other test classes reuse: WithoutDevice runs code with the device hidden, and
 * AnsweringMessageBoxes runs code that pops up modal dialogs. Parallel runs are off because the
 * tests change the process-wide TELDENEX_DEVICES variable and all open the same device.
 */
using System;
using System.Windows.Forms;
using FenriRix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DeviceTests
{
    internal static T WithoutDevice<T>(Func<T> run)
    {
        // Set to "0", the variable makes Open find no device, as
        // WithNoDeviceAttachedHaveDeviceStaysFalse shows. The finally clears it even if run
        // throws, so later tests see the device again.
        Environment.SetEnvironmentVariable("TELDENEX_DEVICES", "0");
        try { return run(); }
        finally { Environment.SetEnvironmentVariable("TELDENEX_DEVICES", null); }
    }

    // Answers with OK each message box that the run shows.
    internal static void AnsweringMessageBoxes(Action run)
    {
        // Disposing the timer when run returns stops the ticks.
        using (Timer timer = new Timer { Interval = 50 })
        {
            // A Forms timer ticks through the UI message loop, and a modal dialog runs its own
            // loop, so ticks arrive while the dialog is shown. Each tick closes at most one modal
            // form.
            timer.Tick += (sender, args) => { foreach (Form open in Application.OpenForms) if (open.Modal) { open.Close(); break; } };
            timer.Start();
            run();
        }
    }

    [Fact]
    public void OpenReadsTheDeviceIntoTheStateAndRaisesTeldenexChanged()
    {
        TeldenexDevice device = new TeldenexDevice();
        TeldenexState raised = null;
        device.TeldenexChanged += (sender, args) => raised = args.TeldenexState;

        Assert.True(device.Open());
        TeldenexState state = device.TeldenexState;
        Assert.Same(state, raised);
        Assert.True(state.HaveDevice);
        Assert.Equal("TDX-ATN63", state.RFDevParameters.VnxModel);
        Assert.Equal("24017", state.RFDevParameters.VnxSerialNumber);
        Assert.Equal(24017u, state.RFDevParameters.DevSerialNumber);
        Assert.Equal("1.04", state.RFDevParameters.VnxSwversion);
        // The values are in tenths of a dB: 630 is 63.0 dB and a step of 5 is 0.5 dB, matching the
        // attenuation box in RuleTests.
        Assert.Equal(new[] { 0, 630, 5 }, new[] { state.RFDevParameters.MinAttenuation, state.RFDevParameters.MaxAttenuation, state.RFDevParameters.MinAttenuationStep });
        Assert.Equal(0u, state.RFDevParameters.MaxChannel);
        Assert.Equal(100u, state.ProfileMaxLength);
        Assert.NotEqual(uint.MaxValue, state.PowerLevel[state.Channel]);
    }

    [Fact]
    public void WithNoDeviceAttachedHaveDeviceStaysFalse()
    {
        TeldenexDevice device = new TeldenexDevice();
        // device.Open is passed as a Func<bool>, so it runs while the variable is "0".
        Assert.False(WithoutDevice(device.Open));
        Assert.False(device.TeldenexState.HaveDevice);
    }

    [Fact]
    public void SetAttenuationReachesPowerLevelAndARefusedOneLeavesIt()
    {
        TeldenexDevice device = new TeldenexDevice();
        device.Open();
        int changes = 0;
        device.TeldenexChanged += (sender, args) => changes++;

        Assert.True(device.SetAttenuation(125));
        Assert.Equal(125u, device.TeldenexState.PowerLevel[0]);
        // One accepted setting raises TeldenexChanged exactly once.
        Assert.Equal(1, changes);

        // 700 is above MaxAttenuation 630, so the call is refused and PowerLevel stays at 125.
        Assert.False(device.SetAttenuation(700));
        Assert.Equal(125u, device.TeldenexState.PowerLevel[0]);
    }

    [Fact]
    public void SetRFOnThenOffReachesRF_On()
    {
        TeldenexDevice device = new TeldenexDevice();
        device.Open();
        device.SetRFOn(true);
        Assert.True(device.TeldenexState.RF_On[0]);
        device.SetRFOn(false);
        Assert.False(device.TeldenexState.RF_On[0]);
    }
}
