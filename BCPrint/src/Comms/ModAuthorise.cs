/*
 * Runs a challenge-response exchange with a BrakeCheck device over TlpCommand. The device's 8-byte
 * challenge is encrypted with a shared, lazily created clsTEA instance, and the result is sent
 * back. The same instance is what SetBrakeCheckKey and SetTintTestaKey act on.
 */
#region

using System;
using System.Windows.Forms;
using BCPrint.Comms;
using Microsoft.VisualBasic;
using UpgradeHelpers.Helpers;

#endregion

namespace BCPrint.Comms
{
    internal static class ModAuthorise
    {
        private static clsTEA CAuthEncrypt;
        public const int CLoginStatusUnknown = 0;
        public const int CLoginLoginCancelled = 1;
        public const int CLoginLoggedIn = 2;

        public const int CIndentAuthorise = 8;
        public const int CIndentClearIo = 12;

        internal static clsTEA AuthEncrypt
        {
            // Created on first use. The setter can replace the instance for every caller.
            get => CAuthEncrypt ?? (CAuthEncrypt = new clsTEA());
            set => CAuthEncrypt = value;
        }

        internal static bool AuthTmeAuthorise_api(BrakeCheck pIo)
        {
            var functionReturnValue = false;
            try
            {
                var tmpKey = new byte[8];
                pIo.TlpCommand("pz" + Environment.NewLine, 50);
                // The reply must hold 16 hex digits between the first two '|' characters. For
                // "x|0011223344556677|", PSpos is 1. InStr is 1-based, so starting at 2 it finds
                // the second '|' at 18, and 18-1=17 passes.
                var res = pIo.TlpCommand("pc" + Environment.NewLine, 1050);
                if (Strings.Len(res) > 18)
                {
                    var PSpos = res.IndexOf('|') + 1;
                    if (Strings.InStr(PSpos + 1, res, "|", CompareMethod.Binary) - PSpos == 17)
                    {
                        for (var I = 0; I <= 7; I++)
                            tmpKey[I] = Convert.ToByte(Convert.ToInt32(res.Substring(PSpos + I * 2, Math.Min(2, res.Length - (PSpos + I * 2))), 16));


                        AuthEncrypt.EncryptByte(tmpKey, "");
                        // Whatever tmpKey holds after EncryptByte is sent as "pC" followed by
                        // eight three-digit decimals joined by '-', for example "pC010-255-…".
                        // Only a reply that starts with "pCOk1" counts as authorised.
                        var hexVal = "pC" + StringsHelper.Format(tmpKey[0], "000");

                        for (var I = 1; I <= 7; I++)
                            hexVal = hexVal + "-" + StringsHelper.Format(tmpKey[I], "000");

                        if (pIo.TlpCommand(hexVal + Environment.NewLine, 1050).StartsWith("pCOk1"))
                            functionReturnValue = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any error, such as a bad hex digit or a null reply, is shown and leaves the
                // result false.
                MessageBox.Show(e.ToString());
            }
            return functionReturnValue;
        }


        internal static void SetBrakeCheckKey()
        {
            AuthEncrypt.SetBrakeCheckKey();
        }


        internal static void SetTintTestaKey()
        {
            AuthEncrypt.SetTintTestaKey();
        }
    }
}
