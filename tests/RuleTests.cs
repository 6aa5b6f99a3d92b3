/*
 * Checks the input rules outside the form. The attenuation box accepts a value only when it is a
 * number in range on the 0.5 dB grid. ProfileIO reads a profile file of dwell, idle and length
 * headers followed by one point per line, clamping or rejecting bad values, and writes it back in
 * a fixed invariant format.
 */
using System.Globalization;
using System.IO;
using RFSynth;
using WelvaNia;
using Xunit;

public class RuleTests
{
    [Fact]
    public void AttenuationBoxValidatesRangeNumberAndResolution()
    {
        NumericEntryTextBox box = new NumericEntryTextBox("Attenuation", 0.0, 63.0, 0.5, "dB");
        box.Text = "12.5";
        Assert.True(box.IsValidated);
        // "70" is above 63, "abc" is not a number, and 12.25 and 12.3 are not multiples of 0.5.
        foreach (string wrong in new[] { "70", "abc", "12.25", "12.3" })
        {
            box.Text = wrong;
            Assert.False(box.IsValidated, wrong);
        }
    }

    static void Import(ProfileIO profileIO, string text)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        profileIO.ImportProfile(file, 63f, 60000, 10000, 3);
    }

    [Fact]
    public void ImportProfileReadsHeadersAndKeepsPointsAndTimesInRange()
    {
        ProfileIO profileIO = new ProfileIO();
        // Header names match in any case, and times go from seconds to milliseconds: 0.25 becomes
        // 250. With length=2, 70 is clamped to 63, and the -3 and 9 past the length end as 0.
        Import(profileIO, "DWELL=0.25\nIdle=1.5\nlength=2\n1\n70\n-3\n9\n");
        Assert.Equal(new[] { 250u, 1500u, 2u }, new[] { profileIO.DwellTime, profileIO.IdleTime, profileIO.ProfileLength });
        Assert.Equal(new[] { 1f, 63f, 0f, 0f }, new[] { profileIO.Profile[0], profileIO.Profile[1], profileIO.Profile[2], profileIO.Profile[3] });

        Import(profileIO, "dwell=20\nidle=100\nlength=500\n");
        // Dwell and idle times out of range leave the previous 250 and 1500, while length 500 is
        // clamped to 3.
        Assert.Equal(new[] { 250u, 1500u, 3u }, new[] { profileIO.DwellTime, profileIO.IdleTime, profileIO.ProfileLength });

        Import(profileIO, "length=0\n");
        Assert.Equal(1u, profileIO.ProfileLength);

        // A header with no value shows a message box, and DwellTime ends as 1.
        DeviceTests.AnsweringMessageBoxes(() => Import(profileIO, "dwell\n"));
        Assert.Equal(1u, profileIO.DwellTime);
    }

    [Fact]
    public void ImportProfileReadsAnExportedProfileWhateverTheLocale()
    {
        ProfileIO profileIO = new ProfileIO();
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal mark, so this shows that "0.250" and "2.5" are still
        // read with a period. The finally restores the culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Import(profileIO, "dwell=0.250\nlength=1\n2.5\n"); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(250u, profileIO.DwellTime);
        Assert.Equal(2.5f, profileIO.Profile[0]);
    }

    [Fact]
    public void ExportProfileWritesTimesInSecondsAndOneDecimalPoints()
    {
        ProfileIO profileIO = new ProfileIO();
        profileIO.DwellTime = 250;
        profileIO.IdleTime = 1500;
        profileIO.ProfileLength = 2;
        profileIO.Profile[0] = 1f;
        profileIO.Profile[1] = 2.5f;
        string file = Path.GetTempFileName();
        profileIO.ExportProfile(file);
        // Times are written in seconds with three decimals and points with one.
        Assert.Equal(new[] { "dwell=0.250", "idle=1.500", "length=2", "1.0", "2.5" }, File.ReadAllLines(file));
    }
}
