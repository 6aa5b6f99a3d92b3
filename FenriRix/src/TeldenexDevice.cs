/*
 * Wraps the attenuator's native driver for the first attached device and keeps a TeldenexState
 * mirror of it. Open must run first: it sets HaveDevice, fills the fixed parameters and reads the
 * current channel's attenuation, RF state and profile. Each setter sends a request and then reads
 * the value back, so the state holds what the device took rather than what was asked. A zero
 * driver return counts as accepted. Every Open and change ends with TeldenexChanged, even when no
 * device was found or a request was refused.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace FenriRix
{
    /// <summary>
    /// The attenuator, reached through its native driver library. Each read or change of the
    /// device is kept in TeldenexState and raises TeldenexChanged.
    /// </summary>
    public class TeldenexDevice
    {
        const string Driver = "TeldenexDriver";
        const int DevID = 0; // the first attached device

        [DllImport(Driver)] static extern int tdx_GetNumDevices();
        [DllImport(Driver)] static extern int tdx_InitDevice(int id);
        [DllImport(Driver)] static extern int tdx_CloseDevice(int id);
        /// <summary>
        /// The driver writes into the StringBuilder, so its capacity bounds the text it can return;
        /// Open gives it 64.
        /// </summary>
        [DllImport(Driver)] static extern int tdx_GetModelName(int id, StringBuilder name);
        [DllImport(Driver)] static extern int tdx_GetSoftwareVersion(int id, StringBuilder version);
        [DllImport(Driver)] static extern int tdx_GetSerialNumber(int id);
        [DllImport(Driver)] static extern int tdx_GetMinAttenuation(int id);
        [DllImport(Driver)] static extern int tdx_GetMaxAttenuation(int id);
        [DllImport(Driver)] static extern int tdx_GetMinAttenStep(int id);
        [DllImport(Driver)] static extern int tdx_GetNumChannels(int id);
        [DllImport(Driver)] static extern int tdx_GetProfileMaxLength(int id);
        [DllImport(Driver)] static extern int tdx_GetAttenuation(int id);
        [DllImport(Driver)] static extern int tdx_GetRFOn(int id);
        [DllImport(Driver)] static extern int tdx_SetAttenuation(int id, int attenuation);
        [DllImport(Driver)] static extern int tdx_SetRFOn(int id, bool on);
        /// <summary>
        /// Points are attenuations in tenths of dB; GetProfile fills the caller's array and returns
        /// length, dwell and idle through out parameters.
        /// </summary>
        [DllImport(Driver)] static extern int tdx_SetProfile(int id, ushort[] points, uint length, uint dwell, uint idle);
        [DllImport(Driver)] static extern int tdx_GetProfile(int id, ushort[] points, out uint length, out uint dwell, out uint idle);

        /// <summary>
        /// Per-channel arrays are indexed by Channel, and this class only reads or writes the
        /// current channel's entries.
        /// </summary>
        public TeldenexState TeldenexState = new TeldenexState();

        public event TeldenexChangedEventHandler TeldenexChanged;

        /// <summary>
        /// Opens the first attached device and reads its parameters and settings; false when
        /// no device is attached.
        /// </summary>
        public bool Open()
        {
            // The && keeps InitDevice from being called when no device is counted; a nonzero
            // InitDevice result leaves HaveDevice false and skips every read below.
            TeldenexState.HaveDevice = tdx_GetNumDevices() > 0 && tdx_InitDevice(DevID) == 0;
            if (TeldenexState.HaveDevice)
            {
                StringBuilder text = new StringBuilder(64);
                tdx_GetModelName(DevID, text);
                TeldenexState.RFDevParameters.VnxModel = text.ToString();
                // Clear empties the same builder so the version is not appended to the model name.
                tdx_GetSoftwareVersion(DevID, text.Clear());
                TeldenexState.RFDevParameters.VnxSwversion = text.ToString();
                TeldenexState.RFDevParameters.DevSerialNumber = (uint)tdx_GetSerialNumber(DevID);
                TeldenexState.RFDevParameters.VnxSerialNumber = TeldenexState.RFDevParameters.DevSerialNumber.ToString();
                TeldenexState.RFDevParameters.MinAttenuation = tdx_GetMinAttenuation(DevID);
                TeldenexState.RFDevParameters.MaxAttenuation = tdx_GetMaxAttenuation(DevID);
                TeldenexState.RFDevParameters.MinAttenuationStep = tdx_GetMinAttenStep(DevID);
                // The driver gives a channel count and MaxChannel keeps the highest index: 4
                // channels give 3.
                TeldenexState.RFDevParameters.MaxChannel = (uint)tdx_GetNumChannels(DevID) - 1;
                TeldenexState.ProfileMaxLength = (uint)tdx_GetProfileMaxLength(DevID);
                TeldenexState.PowerLevel[TeldenexState.Channel] = (uint)tdx_GetAttenuation(DevID);
                TeldenexState.RF_On[TeldenexState.Channel] = tdx_GetRFOn(DevID) != 0;
                ReadProfile();
            }
            // Raised whether or not a device was found, so listeners can show the no-device case.
            OnTeldenexChanged();
            return TeldenexState.HaveDevice;
        }

        public void Close()
        {
            // Only a device that Open initialised is handed back to the driver.
            if (TeldenexState.HaveDevice)
                tdx_CloseDevice(DevID);
        }

        /// <summary>
        /// Attenuation in tenths of dB; false when the device refuses it.
        /// </summary>
        public bool SetAttenuation(int attenuation)
        {
            bool accepted = tdx_SetAttenuation(DevID, attenuation) == 0;
            // Read back whether or not the request was accepted, so the state follows the device;
            // an accepted 255 is stored as 255, meaning 25.5 dB.
            TeldenexState.PowerLevel[TeldenexState.Channel] = (uint)tdx_GetAttenuation(DevID);
            OnTeldenexChanged();
            return accepted;
        }

        public bool SetRFOn(bool on)
        {
            bool accepted = tdx_SetRFOn(DevID, on) == 0;
            TeldenexState.RF_On[TeldenexState.Channel] = tdx_GetRFOn(DevID) != 0;
            OnTeldenexChanged();
            return accepted;
        }

        /// <summary>
        /// Points in tenths of dB, dwell and idle times in ms; false when the device refuses them.
        /// </summary>
        public bool SetProfile(ushort[] points, uint length, uint dwell, uint idle)
        {
            bool accepted = tdx_SetProfile(DevID, points, length, dwell, idle) == 0;
            // Re-read so length, dwell and idle match what the device holds, accepted or not.
            ReadProfile();
            OnTeldenexChanged();
            return accepted;
        }

        void ReadProfile()
        {
            uint ch = TeldenexState.Channel;
            // Points go into the single Profile buffer, which is not split by channel, while
            // length, dwell and idle land in the current channel's slots.
            tdx_GetProfile(DevID, TeldenexState.Profile, out TeldenexState.ProfileLength[ch], out TeldenexState.ProfileDwell[ch], out TeldenexState.ProfileIdle[ch]);
        }

        void OnTeldenexChanged()
        {
            if (TeldenexChanged != null)
                TeldenexChanged(this, new TeldenexChangedEventArgs(TeldenexState));
        }
    }
}
