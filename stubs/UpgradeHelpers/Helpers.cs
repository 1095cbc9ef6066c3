// Stand-in for the UpgradeHelpers library (not served here): the helpers BCPrint calls, handing on
// to Microsoft.VisualBasic.
using System.Reflection;
using Microsoft.VisualBasic;

namespace UpgradeHelpers.Helpers
{
    public static class InteractionHelper
    {
        /// <summary>A VB setting (HKCU\Software\VB and VBA Program Settings\appName\section\key).</summary>
        public static string GetSettingRegistryKey(string appName, string section, string key, string defaultValue)
        {
            return Interaction.GetSetting(appName, section, key, defaultValue);
        }
    }

    public static class AssemblyHelper
    {
        /// <summary>The assembly's title, or its name when it has none.</summary>
        public static string GetTitle(Assembly assembly)
        {
            var title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
            return string.IsNullOrEmpty(title) ? assembly.GetName().Name : title;
        }
    }

    public static class StringsHelper
    {
        public static string Format(object expression, string style)
        {
            return Strings.Format(expression, style);
        }
    }
}
