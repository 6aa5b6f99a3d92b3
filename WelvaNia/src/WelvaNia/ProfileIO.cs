/*
 * Reads and writes an attenuation profile as a text file of "dwell=", "idle=" and "length=" header
 * lines followed by one numeric entry per line. ImportProfile parses each line into the shared
 * fields, clamping out-of-range values. ExportProfile writes those same fields back in the format
 * that ImportProfile reads. Both use the invariant culture, so decimals are always written and
 * read with a period, whatever the machine's locale.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;

namespace WelvaNia
{
    class ProfileIO
    {
        /// <summary>
        /// Fixed store of 1000 entries; import and export both stop at index 1000 even when
        /// ProfileLength is larger.
        /// </summary>
        public float[] Profile = new float[1000];
        public uint DwellTime;
        public uint IdleTime;
        public uint ProfileLength;

        /// <summary>
        /// Lines are handled in file order, so a later header line overwrites an earlier one.
        /// Entries fill Profile from index 0 upward. Slots past the entries read keep their old
        /// values, because ProfileLength is set only from the "length" line and not from the entry
        /// count. It returns true whenever it completes; a file that cannot be opened throws
        /// instead.
        /// </summary>
        public bool ImportProfile(string filename, float max_attenuation, uint max_idle, uint max_dwell, uint max_length)
        {
            using (StreamReader ProfileFile = File.OpenText(filename))
            {
                string lineInFile = "";

                double dvalue, dIdle, dDwell, dlength;
                uint iPoints = 0;
                while ((lineInFile = ProfileFile.ReadLine()) != null)
                {
                    Debug.WriteLine(lineInFile);
                    lineInFile = lineInFile.Trim();

                    if (lineInFile.StartsWith("dwell", StringComparison.InvariantCultureIgnoreCase)) //check for dwell time param
                    {
                        string[] comp = lineInFile.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                        Array.Resize(ref comp, 2); // a line without '=' has no value to read
                        bool b = double.TryParse(comp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dDwell);
                        // A value in range is scaled by 1000, e.g. "dwell=0.5" with max_dwell 1000
                        // passes 0.5 < 1.0 and stores 500. A parsed value out of range leaves
                        // DwellTime unchanged.
                        if (dDwell > 0 && dDwell < (max_dwell / 1000.0))
                        {
                            DwellTime = (uint)(dDwell * 1000.0);
                        }
                        // On a failed parse dDwell is 0, so the range test above was skipped and
                        // this fallback is the only assignment.
                        if (!b)
                        {
                            MessageBox.Show("Unable to read or invalid Profile Dwell Time ", "Loading Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            DwellTime = 1;
                        }
                        Debug.WriteLine("Dtime input = " + comp[1] + "converted to: " + DwellTime.ToString());
                    }
                    else if (lineInFile.StartsWith("idle", StringComparison.InvariantCultureIgnoreCase)) //check for Idle time param
                    {
                        string[] comp = lineInFile.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                        Array.Resize(ref comp, 2); // a line without '=' has no value to read
                        bool b = double.TryParse(comp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dIdle);
                        if (dIdle > 0 && dIdle < (max_idle / 1000.0))
                        {
                            IdleTime = (uint)(dIdle * 1000.0);
                        }
                        if (!b)
                        {
                            MessageBox.Show("Unable to read or invalid Profile Idle Time ", "Loading Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            IdleTime = 0;
                        }
                        Debug.WriteLine("Idletime input = " + comp[1] + "converted to: " + IdleTime.ToString());
                    }
                    else if (lineInFile.StartsWith("length", StringComparison.InvariantCultureIgnoreCase)) //check for length param
                    {
                        string[] comp = lineInFile.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                        Array.Resize(ref comp, 2); // a line without '=' has no value to read
                        bool b = double.TryParse(comp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dlength);
                        // A failed parse leaves dlength at 0, which falls through to the final
                        // branch, so the length becomes 1 before the warning is shown.
                        if (dlength > 0 && dlength <= max_length)
                        {
                            ProfileLength = (uint)dlength;
                        }
                        else if (dlength > max_length)
                        {
                            ProfileLength = max_length;
                        }
                        else
                        {
                            ProfileLength = 1;
                        }

                        if (!b)
                        {
                            MessageBox.Show("Unable to read or invalid Profile Length ", "Loading Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        Debug.WriteLine("length input = " + comp[1] + "converted to: " + ProfileLength.ToString());
                    }
                    else
                    {
                        // Any line that is not a header is treated as an entry, so a blank line
                        // also fails to parse and raises a warning.
                        bool b = double.TryParse(lineInFile, NumberStyles.Float, CultureInfo.InvariantCulture, out dvalue);
                        if (!b)
                        {
                            MessageBox.Show("Unable to read Profile Entry ", "Loading Profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // Entries are clamped to the range 0 to max_attenuation, e.g. -3
                            // becomes 0.
                            if (dvalue < 0.0)
                                dvalue = 0.0;
                            if (dvalue > max_attenuation)
                                dvalue = max_attenuation;
                            // Entries beyond max_length or beyond 1000 are silently dropped and do
                            // not advance iPoints.
                            if (iPoints >= 0 && iPoints < max_length)
                            {
                                if (iPoints < 1000)
                                {
                                    Profile[iPoints] = (float)dvalue;
                                    iPoints++;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the three header lines and then ProfileLength entries. Dwell and idle are divided
        /// back by 1000 with three decimals, so 500 is written as "dwell=0.500". Entries keep only
        /// one decimal place, so finer values are rounded when saved.
        /// </summary>
        public bool ExportProfile(string filename)
        {
            uint i;
            float ddwell;
            float didle;
            // File.Create overwrites any existing file with this name.
            Stream f = File.Create(filename);

            ddwell = DwellTime / 1000.0f;
            didle = IdleTime / 1000.0f;

            StreamWriter Sw = new StreamWriter(f);
            try
            {
                Sw.WriteLine("dwell=" + ddwell.ToString("F3", CultureInfo.InvariantCulture));
                Sw.WriteLine("idle=" + didle.ToString("F3", CultureInfo.InvariantCulture));
                Sw.WriteLine("length=" + ProfileLength.ToString("F0", CultureInfo.InvariantCulture));

                for (i = 0; i < ProfileLength; i++)
                {
                    if (i < 1000)
                        Sw.WriteLine(Profile[i].ToString("F1", CultureInfo.InvariantCulture));
                }
            }
            finally
            {
                // Disposing the writer also closes the stream created above, including when a
                // write throws.
                if (Sw != null)
                    Sw.Dispose();
            }
            return true;
        }
    }
}
