/*
 * Holds a device's settings and status as public mutable fields. Most per-index settings sit in
 * parallel 64-entry arrays that share one index. The constructor fills all fourteen uint arrays
 * with uint.MaxValue. The scalar fields, the bool arrays and Profile keep their language defaults
 * of zero or false. Because every field is public, any code holding a reference can read or change
 * the values directly.
 */
namespace FenriRix
{
    public class TeldenexState
    {
        public bool HaveDevice;
        public bool HaveQType;
        public int DeviceType;
        public uint ProfileMaxLength;
        public uint ProfileMaxLengthSaved;
        public uint Channel;
        public bool QuadLDA;
        public bool OctoLDA;
        public bool MultiChannel;
        public bool MayHaveExpansionBus;
        public bool HasExpansionBus;
        public bool ExpBusActive;
        public uint GlobalChannel;
        public uint TotalChannels;
        public uint ActiveBank;
        public uint BankID;

        /// <summary>
        /// Every per-index array has 64 entries, so valid indexes run from 0 to 63. An index of 64
        /// or more throws IndexOutOfRangeException.
        /// </summary>
        public uint[] PowerLevel = new uint[64];
        public uint[] Frequency = new uint[64];
        public uint[] DwellTime = new uint[64];
        public uint[] DwellTime2 = new uint[64];
        public uint[] IdleTime = new uint[64];
        public uint[] HoldTime = new uint[64];
        public uint[] RampStart = new uint[64];
        public uint[] RampEnd = new uint[64];
        public uint[] AttenuationStep = new uint[64];
        public uint[] AttenuationStep2 = new uint[64];
        /// <summary>
        /// The constructor does not set the bool arrays, so every entry starts false.
        /// </summary>
        public bool[] SweepDirection = new bool[64];
        public bool[] SweepRepeat = new bool[64];
        public bool[] SweepBidirectional = new bool[64];
        public bool[] ProfileActive = new bool[64];
        public bool[] SweepDirectionOut = new bool[64];
        public bool[] SweepRepeatOut = new bool[64];
        public bool[] SweepBidirectionalOut = new bool[64];
        public bool[] ProfileActiveOut = new bool[64];
        public bool[] RF_On = new bool[64];
        public bool[] SweepActive = new bool[64];
        public bool[] ParamsChanged = new bool[64];

        public uint[] ProfileLength = new uint[64];
        public uint[] ProfileDwell = new uint[64];
        public uint[] ProfileIdle = new uint[64];
        public uint[] ProfileIndex = new uint[64];
        public RFDeviceParameters RFDevParameters = new RFDeviceParameters();
        public bool HasEthernet;
        public bool UseDHCP;
        public uint IP_Address;
        public uint IP_Subnetmask;
        public uint IP_Gateway;
        public uint IP_Port;

        /// <summary>
        /// Profile has 1000 entries and the constructor does not touch it, so each entry starts at
        /// zero.
        /// </summary>
        public ushort [] Profile = new ushort [1000];
        public TeldenexState()
        {
            // The loop bound 64 matches the array sizes. Changing one without the other leaves
            // entries at zero or overruns the arrays.
            for (int i = 0; i < 64; i++)
            {
                PowerLevel[i] = uint.MaxValue;
                Frequency[i] = uint.MaxValue;
                DwellTime[i] = uint.MaxValue;
                DwellTime2[i] = uint.MaxValue;
                IdleTime[i] = uint.MaxValue;
                HoldTime[i] = uint.MaxValue;
                RampStart[i] = uint.MaxValue;
                RampEnd[i] = uint.MaxValue;
                AttenuationStep[i] = uint.MaxValue;
                AttenuationStep2[i] = uint.MaxValue;
                ProfileLength [i] = uint.MaxValue;
                ProfileDwell  [i] = uint.MaxValue;
                ProfileIdle   [i] = uint.MaxValue;
                ProfileIndex  [i] = uint.MaxValue;
            }
        }
    }
}
