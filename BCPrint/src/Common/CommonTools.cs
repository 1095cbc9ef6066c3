/*
 * Wraps common UI, settings, licensing and port-discovery tasks. Message boxes for error and
 * exclamation are moved onto the owner form's thread when needed. String settings are read and
 * written under HKEY_CURRENT_USER, where read and write failures fall back to a default or are
 * ignored. RegistrationRequired joins the stored "Key" and "SN" values with AppTools to check the
 * install against this device. ComPortTools lists COM ports through WMI, and StringUtil adds DES
 * encrypt and decrypt string extensions that use a fixed key and IV.
 */
#region

using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BCPrint.Comms;
using Microsoft.Win32;

#endregion

namespace BCPrint.Common
{
    public static class CommonTools
    {
        /// <summary>
        /// Matches the (Form, string, string) overloads, so Invoke can call them again on the
        /// owner's thread.
        /// </summary>
        private delegate void ShowMessageDelegate(Form o, string e, string c);

        #region Public / Internal

        public static void ShowMessageError(string message, string caption)
        {
            ShowMessageError(null, message, caption);
        }

        public static void ShowMessageError(Form owner, string message, string caption)
        {
            // If the owner was created on another thread, Invoke runs this same overload on that
            // thread and waits for it. The return stops the box being shown twice. A null owner
            // shows an unowned box on the calling thread.
            if ((owner != null) && owner.InvokeRequired)
            {
                owner.Invoke(new ShowMessageDelegate(ShowMessageError), owner, message, caption);
                return;
            }
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// A missing value name makes GetValue return null, which gives defaultValue. A null key
        /// makes GetValue throw, and the exception is swallowed, so value keeps defaultValue.
        /// Values that are not strings, such as DWORDs, come back through ToString.
        /// </summary>
        public static string GetRegistrySetting(string name, RegistryKey key, string defaultValue = "")
        {
            object value = defaultValue;
            try
            {
                value = key.GetValue(name);
            }
            catch
            {
                // ignored
            }
            if (value != null) return value.ToString();
            return defaultValue;
        }

        public static string GetRegistrySetting(string regKey, string itemKey, string defaultValue = "")
        {
            // OpenSubKey returns null when the subkey does not exist. The overload above then
            // returns the default, and the ?. operator skips Close.
            var key = Registry.CurrentUser.OpenSubKey(regKey);
            var returnValue = GetRegistrySetting(itemKey, key, defaultValue);
            key?.Close();
            return returnValue;
        }

        public static string GetRegistrySetting(string itemKey, string defaultValue = "")
        {
            // The fixed application key that RegistrationRequired reads "Key" and "SN" from.
            var key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\BCPRINT");
            var returnValue = GetRegistrySetting(itemKey, key, defaultValue);
            key?.Close();
            return returnValue;
        }

        public static void SaveRegistrySetting(string regKey, string itemKey, string setValue)
        {
            try
            {
                // A null value is stored as an empty string. CreateSubKey creates any missing part
                // of the path. Any failure is swallowed, so the caller gets no sign that nothing
                // was written.
                setValue = setValue ?? string.Empty;
                var key = Registry.CurrentUser.CreateSubKey(regKey);
                key?.SetValue(itemKey, setValue);
                key?.Close();
            }
            catch
            {
                // ignored
            }
        }

        public static void SaveRegistrySetting(string itemKey, string setValue)
        {
            try
            {
                setValue = setValue ?? string.Empty;
                var key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\BCPRINT");
                key?.SetValue(itemKey, setValue);
                key?.Close();
            }
            catch
            {
                // ignored
            }
        }


        public static void ShowMessageExclamation(string message, string caption)
        {
            ShowMessageExclamation(null, message, caption);
        }

        /// <summary>
        /// Uses the same thread marshalling as ShowMessageError and differs only in the icon.
        /// </summary>
        public static void ShowMessageExclamation(Form owner, string message, string caption)
        {
            if ((owner != null) && owner.InvokeRequired)
            {
                owner.Invoke(new ShowMessageDelegate(ShowMessageExclamation), owner, message, caption);
                return;
            }

            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Maps each printable ASCII character to another through a fixed permutation of the 95
        /// codes from 32 to 126. A null message throws at Contains.
        /// </summary>
        public static string DecodeMessage(string message)
        {
            var suppressBlank = false;
            var decodedMessage = message;
            // Every occurrence of "blank" is removed before mapping, and one "blank" is added back
            // unmapped at the end.
            if (message.Contains("blank"))
            {
                suppressBlank = true;
                message = message.Replace("blank", "");
            }
            var ascii = Encoding.ASCII.GetBytes(message);
            var newAscii = new byte[ascii.Length];
            var offset = 0;
            foreach (var b in ascii)
            {
                int c = b;
                // Only codes 32 to 126 are remapped, and other bytes are copied. Characters
                // outside ASCII have already become '?' (63) in GetBytes, so they are remapped
                // too.
                if ((b >= 32) && (b <= 126))
                {
                    var d = b - 32;
                    // d from 0 to 94 is transposed across a 5 by 19 grid, shifted down by 5 mod
                    // 95, then mirrored. For 'A' (65): d=33, 33/5+3*19=63, (63-5+95)%95=58,
                    // c=126-58=68, which is 'D'.
                    d = d / 5 + d % 5 * 19;
                    d = (d - 5 + 95) % 95;
                    c = 126 - d;
                }
                newAscii[offset++] = (byte) c;
                // If the input is empty, the loop never runs and decodedMessage keeps the input as
                // given.
                decodedMessage = Encoding.ASCII.GetString(newAscii, 0, newAscii.Length);
            }
            if (suppressBlank)
                decodedMessage = decodedMessage + "blank";
            return decodedMessage;
        }

        /// <summary>
        /// Returns false only when the stored "Key" decrypts to exactly two "::"-separated parts,
        /// the first part decrypts again to the stored "SN", and the second part equals
        /// AppTools.DeviceId(). An empty or missing key returns true straight away.
        /// </summary>
        public static bool RegistrationRequired()
        {
            try
            {
                var regKey = GetRegistrySetting("Key");
                var regSerialNum = GetRegistrySetting("SN");

                if (string.IsNullOrEmpty(regKey))
                    return true;

                // One character is dropped from each end before decrypting. A one-character key
                // makes Substring throw, and the catch below handles it.
                var description = AppTools.Decrypt(regKey.Substring(1, regKey.Length - 2));
                var keyParts = description.Split(new[] { "::" }, StringSplitOptions.None);
                if (keyParts.Length != 2)
                    return true;

                if (AppTools.Decrypt(keyParts[0]) != regSerialNum)
                    return true;

                if (keyParts[1] != AppTools.DeviceId())
                    return true;

                return false;
            }
            catch (Exception e)
            {
                // Any exception is shown to the user and then treated as registration required.
                MessageBox.Show(e.Message);
            }
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Finds COM port names by using SerialPort and then Win32_PnPEntity queries through WMI.
    /// </summary>
    public class ComPortTools
    {
        /// <summary>
        ///     Gets a list of the available USB serial ports.
        /// </summary>
        /// <returns>
        ///     An array of strings representing the available serial ports.
        /// </returns>
        public string[] GetPorts()
        {
            // Create a list to hold the available ports
            var portNames = new System.Collections.Generic.List<string>();

            // Collect serial ports using System.IO.Ports.SerialPort
            portNames.AddRange(System.IO.Ports.SerialPort.GetPortNames());

            // Remove Bluetooth virtual serial ports
            try
            {
                // Removes every port whose name appears, ignoring case, in the Name of a
                // Bluetooth-enumerated Ports device. The loop walks backwards, so RemoveAt does
                // not skip entries.
                using (var search = new ManagementObjectSearcher(
                           "SELECT PNPClass, PNPDeviceID, Name, HardwareID FROM Win32_PnPEntity WHERE (Name LIKE '%COM%' AND PNPDeviceID LIKE '%BTHENUM%' AND PNPClass = 'Ports') "))
                {
                    foreach (var obj in search.Get())
                        for (var i = portNames.Count - 1; i >= 0; i--)
                            if (obj["Name"].ToString().ToUpper().Contains(portNames[i].ToUpper()))
                                portNames.RemoveAt(i);
                }
            }
            catch (ManagementException)
            {
                /* Do Nothing */
            }
            catch (Exception)
            {
            }

            // Collect USB virtual serial ports
            try
            {
                // If this query runs without an exception, its USB list replaces the list built
                // above. If it throws, the list from above is returned.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
                {
                    var usbPorts = new System.Collections.Generic.List<string>();

                    foreach (var queryObj in searcher.Get())
                    {
                        var caption = queryObj["Caption"].ToString();
                        if (caption.ToLower().Contains("usb"))
                        {
                            // Takes the text between the last "(" and the final character. For
                            // "USB Serial Device (COM3)", "(" is at index 18, so the substring
                            // starts at 19 with length 24-18-2=4, giving "COM3".
                            var name = caption.Substring(caption.LastIndexOf("(", StringComparison.Ordinal) + 1,
                                caption.Length - caption.LastIndexOf("(", StringComparison.Ordinal) - 2);

                            usbPorts.Add(name);
                        }
                    }

                    portNames = usbPorts;
                }
            }
            catch (Exception)
            {
            }

            // Return the port names as an array
            return portNames.ToArray();
        }
    }

    public static class EncryptionHelper
    {
        public static string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
    }

    public static class StringUtil
    {
        #region Private Consts

        /// <summary>
        /// Crypt and Decrypt share this key and the IV below, so changing either one makes text
        /// encrypted before the change unreadable.
        /// </summary>
        private static readonly byte[] Key = {
            0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF
        };

        private static readonly byte[] Iv = {
            1, 2, 3, 4, 5, 6, 7, 8
        };

        #endregion

        /// <summary>
        /// Encodes the text as UTF-16, encrypts it with DES in its default CBC mode with PKCS7
        /// padding, and returns Base64. A new transform is created on each call.
        /// </summary>
        public static string Crypt(this string text)
        {
            var transform = DES
                .Create()
                .CreateEncryptor(Key, Iv);

            var bytes = Encoding.Unicode.GetBytes(text);

            return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public static string Decrypt(this string text)
        {
            var transform = DES
                .Create()
                .CreateDecryptor(Key, Iv);

            // Input that is not Base64 throws FormatException. Ciphertext made with another key
            // fails with CryptographicException at the padding check. Neither is caught here.
            var bytes = Convert.FromBase64String(text);

            var val = transform.TransformFinalBlock(bytes, 0, bytes.Length);

            return Encoding.Unicode.GetString(val);
        }
    }
}
