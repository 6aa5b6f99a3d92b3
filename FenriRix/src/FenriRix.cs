using System;

namespace FenriRix
{
    public struct RFDeviceParameters
    {
        public int MinimumFrequency;  // kHz
        public int MaximumFrequency;  // kHz
        /// <summary>
        /// Attenuation limits and step are in tenths of a unit, so a value of 5 means 0.5 and 630
        /// means 63.0.
        /// </summary>
        public int MinAttenuation;    // 10th dBm
        public int MaxAttenuation;    // 10th dBm
        public int MinAttenuationStep;// 10th dBm
        /// <summary>
        /// Channels are numbered from zero.
        /// </summary>
        public uint MaxChannel;       // Device channels representation is 0 based
        /// <summary>
        /// For low-resolution devices (HiRes false), values are scaled by 10.
        /// </summary>
        public int UnitScale;         // *10 for Low Resolution devices (HiRes = false)
        public bool HiRes;
        public bool HasWorkingFrequency;
        public uint DevSerialNumber;
        public string VnxSerialNumber;
        public string VnxModel;
        public UInt64 MAC_Address;
        public string VnxSwversion;
    }

    public delegate void TeldenexChangedEventHandler(object sender, TeldenexChangedEventArgs args);
}
