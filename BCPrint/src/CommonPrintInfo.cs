/*
 * Builds the report's layout and texts from settings on each construction: a start position and
 * line spacing, one font family at five sizes and styles, the company texts and the on/off
 * switches. Every value comes from CommonTools.GetRegistrySetting, and most of them have a
 * default. The static constructor runs before the first instance, so the font resolver is in place
 * before any XFont is made. The switches stay as the texts "true" or "false", and the code that
 * reads them compares the text.
 */
using BCPrint.Common;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;

namespace BCPrint
{
    /// <summary>
    /// The report's layout and texts, read from the registry settings (HKCU\SOFTWARE\BCPRINT) of
    /// the same names. The switches are the texts "true" or "false".
    /// </summary>
    public class CommonPrintInfo
    {
        public readonly double x;
        public readonly double y;
        public readonly double ls;
        public readonly XFont fontH1;
        public readonly XFont fontH2;
        public readonly XFont fontH3;
        public readonly XFont font;
        public readonly XFont fontItalic;
        public readonly string companyName;
        public readonly string companyAddress;
        public readonly string showaddress;
        public readonly string calstatus;
        public readonly string showCalDate;
        public readonly string mot;
        public readonly string motServiceBrake;
        public readonly string motSecondary;
        public readonly string motParking;

        /// <summary>
        /// This runs once, before the first instance is built, so the fonts that the instance
        /// constructor creates can already use the resolver. The null check keeps a resolver that
        /// was installed earlier.
        /// </summary>
        static CommonPrintInfo()
        {
            // PDFsharp finds no system fonts outside Windows; the fallback resolver serves its own.
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
        }

        public CommonPrintInfo()
        {
            // double.Parse uses the current culture and throws FormatException on text that is not
            // a number, so a bad x, y or ls setting stops construction. "50.5", for example,
            // parses as 50.5 only where the decimal separator is a point.
            x = double.Parse(CommonTools.GetRegistrySetting("x", "50"));
            y = double.Parse(CommonTools.GetRegistrySetting("y", "60"));
            ls = double.Parse(CommonTools.GetRegistrySetting("ls", "16"));
            // One family name serves all five fonts: bold at 20, 16 and 11 for the headings, and
            // regular and italic at 11 for body text.
            var fontName = CommonTools.GetRegistrySetting("fontName", "Arial");
            fontH1 = new XFont(fontName, 20, XFontStyleEx.Bold);
            fontH2 = new XFont(fontName, 16, XFontStyleEx.Bold);
            fontH3 = new XFont(fontName, 11, XFontStyleEx.Bold);
            font = new XFont(fontName, 11, XFontStyleEx.Regular);
            fontItalic = new XFont(fontName, 11, XFontStyleEx.Italic);
            companyName = CommonTools.GetRegistrySetting("companyName");
            companyAddress = CommonTools.GetRegistrySetting("companyAddress");
            // The defaults hide the address, show the calibration status and date, and turn the
            // mot section off.
            showaddress = CommonTools.GetRegistrySetting("showaddress", "false");
            calstatus = CommonTools.GetRegistrySetting("calstatus", "true");
            showCalDate = CommonTools.GetRegistrySetting("showCalDate", "true");
            mot = CommonTools.GetRegistrySetting("mot", "false");
            motServiceBrake = CommonTools.GetRegistrySetting("motServiceBrake");
            motSecondary = CommonTools.GetRegistrySetting("motSecondary");
            motParking = CommonTools.GetRegistrySetting("motParking");
        }
    }
}
