using System;

namespace BCPrint.Comms
{
    /// <summary>
    /// TEA (Tiny Encryption Algorithm) on one 8-byte block, used to answer the unit's
    /// authorisation challenge. The key is chosen with SetBrakeCheckKey or SetTintTestaKey.
    /// </summary>
    internal class clsTEA
    {
        private const uint Delta = 0x9E3779B9;
        private const int Rounds = 32;

        private static readonly uint[] BrakeCheckKey = { 0x42436B31, 0x7E2A9D05, 0x5C13F468, 0x0B9E27D4 };
        private static readonly uint[] TintTestaKey = { 0x54546B32, 0x31C84E7A, 0x6D0F5B29, 0x2A97E6C1 };

        private uint[] m_key = BrakeCheckKey;

        public void SetBrakeCheckKey()
        {
            m_key = BrakeCheckKey;
        }

        public void SetTintTestaKey()
        {
            m_key = TintTestaKey;
        }

        /// <summary>
        /// Encrypts the 8 bytes in place (two little-endian words) with the key set last; callers
        /// pass an empty key text.
        /// </summary>
        public void EncryptByte(byte[] data, string key)
        {
            var k = m_key;
            var v0 = BitConverter.ToUInt32(data, 0);
            var v1 = BitConverter.ToUInt32(data, 4);
            uint sum = 0;
            for (var i = 0; i < Rounds; i++)
            {
                sum += Delta;
                v0 += ((v1 << 4) + k[0]) ^ (v1 + sum) ^ ((v1 >> 5) + k[1]);
                v1 += ((v0 << 4) + k[2]) ^ (v0 + sum) ^ ((v0 >> 5) + k[3]);
            }
            Array.Copy(BitConverter.GetBytes(v0), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(v1), 0, data, 4, 4);
        }
    }
}
