using BCPrint.Common;
using DeviceId;

namespace BCPrint.Comms
{
    internal static class AppTools
    {
        public static string Decrypt(string text)
        {
            return StringUtil.Decrypt(text);
        }

        /// <summary>An identifier of this computer and user, which a registration key is bound to.</summary>
        public static string DeviceId()
        {
            return new DeviceIdBuilder()
                .AddMachineName()
                .AddUserName()
                .ToString();
        }
    }
}
