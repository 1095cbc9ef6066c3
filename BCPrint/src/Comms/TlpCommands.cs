/*
 * Declares shared types for device communication: the possible outcomes of an authorisation
 * attempt, a record of a device's part numbers and thresholds, and a list of part-number
 * identifiers.
 */
using DeviceId;
using System;

namespace BCPrint.Comms
{
    /// <summary>
    /// Authorization result
    /// </summary>
    public enum AuthorisationResult
    {
        Level1,
        Level2,
        Incorrect,
        Timeout,
        SerialPortError,
        ParseError,
        Other
    }

    /// <summary>
    /// DeviceData
    /// </summary>
    internal struct DeviceData
    {
        /// <summary>
        /// DeviceData is a struct, so assigning it copies every field.
        /// </summary>
        public uint FPN;
        public uint BPN;
        public String SnoPrefix;
        public uint StoreTests;
        public uint LevelThreshold;
        public uint StartTestThreshold;
        public uint CalValidDays;
        public uint WarningDays;
    }

    /// <summary>
    /// FPN
    /// </summary>
    internal enum EFPN
    {
        /// <summary>
        /// The values follow declaration order, not the number in each name. FPN80013 is 0, and
        /// FPN80052 is 21, after FPN80065. Inserting or reordering members shifts every later
        /// value.
        /// </summary>
        FPN80013,
        FPN80014,
        FPN80015,
        FPN80017,
        FPN80018,
        FPN80019,
        FPN80020,
        FPN80021,
        FPN80053,
        FPN80054,
        FPN80055,
        FPN80056,
        FPN80057,
        FPN80058,
        FPN80059,
        FPN80060,
        FPN80061,
        FPN80062,
        FPN80063,
        FPN80064,
        FPN80065,
        FPN80052,
        FPN80036,
        FPN80051,
        FPN80034,
        FPN80035,
        FPN80037,
        FPN80038,
        FPN80099,
        FPN80080,
        FPN80101,
        FPN80102
    }
}
