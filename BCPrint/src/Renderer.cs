/*
 * Draws a vehicle brake test report onto a PdfSharp XGraphics surface, either for one test
 * (Render) or for two tests side by side (Render2). Test values come from two ArrayLists read at
 * fixed indexes, layout and visibility flags come from a CommonPrintInfo instance, and labels come
 * from PreviewForm's resources, some of them holding placeholder tokens that are replaced with
 * values. Each render method moves a running y coordinate down the page, adding a multiple of the
 * line spacing ls after each row, so the order of the draw calls sets the layout. Which group of
 * fields is printed depends on whether the test type equals "incline brake", ignoring case.
 * Neither method changes the fields, so the same instance can be rendered more than once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace BCPrint
{
    /// <summary>
    /// Holds two test records and the print settings, and lays them out as text rows. The lists are
    /// read by index up to 21, so each list that is read must hold at least 22 elements or
    /// ArrayList throws ArgumentOutOfRangeException.
    /// </summary>
    public class Renderer
    {
        // Global Variables
        private ArrayList _strTest1;
        /// <summary>
        /// Second test record, read only by Render2 for the right-hand column at x = 300; Render
        /// never touches it. Its indexes mean the same as in the first list, for example 2 follows
        /// the testPerformed label and 10 the serialNumber label.
        /// </summary>
        private ArrayList _strTest2;
        /// <summary>
        /// Supplies the origin x and y, the line spacing ls, the fonts and the visibility flags.
        /// The flags are strings compared with "true" using the ordinal ==, so "True" or "1" counts
        /// as off.
        /// </summary>
        private readonly CommonPrintInfo registrySetting;
        /// <summary>
        /// Looks up label text such as "testPerformed.Text" from PreviewForm's resources.
        /// ResourceManager.GetString returns null for a missing key, which leaves only the value in
        /// a concatenation but makes the Replace calls below throw.
        /// </summary>
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PreviewForm));

        /// <summary>
        /// Stores the caller's list references, not copies, so changes the caller makes before a
        /// render call show up in the output.
        /// </summary>
        public Renderer(ArrayList strTest1, ArrayList strTest2)
        {
            _strTest1 = strTest1;
            _strTest2 = strTest2;

            // Each renderer builds its own settings object, and both render methods read it on
            // every call.
            registrySetting = new CommonPrintInfo();
        }

        /// <summary>
        /// Returns the left x that centres the text on x = 300, based on the width measured with
        /// the given font.
        /// </summary>
        private double GetCentredX(XGraphics gfx, string data, XFont font)
        {
            XSize size = gfx.MeasureString(data, font);
            // Worked example: text 120 points wide gives 300 - 60 = 240, so it spans 240 to 360.
            // Text wider than 600 gives a negative x and starts left of the origin.
            return 300 - (size.Width / 2);
        }

        /// <summary>
        /// Lays out a single-test report in one column at x = 70: an optional address, a centred
        /// header, a test block chosen by test type, an optional MOT box, then the tester and note
        /// rows.
        /// </summary>
        public void Render(XGraphics gfx)
        {
            // The settings origin is the start position; y is overwritten when the address block
            // is shown.
            double x = registrySetting.x;
            double y = registrySetting.y;

            // With the address shown, the address starts at a fixed y of 50 and the header is
            // moved to a fixed y of 130.
            if (registrySetting.showaddress == "true")
            {
                y = 50;
                // CRLF pairs are first turned into '~' so one Split covers them, which means a
                // literal '~' in the address also starts a new line. A lone "\n" is not split.
                string[] addressLines = registrySetting.companyAddress.Replace("\r\n", "~").Split('~');
                foreach(var text in addressLines)
                {
                    // Empty entries, such as the one produced by a blank line ("A\r\n\r\nB" gives
                    // "A", "", "B"), are skipped and take no vertical space.
                    if(!string.IsNullOrEmpty(text))
                    {
                        // A new 12-point bold Calibri font is built for every address line instead
                        // of using a font from the settings.
                        gfx.DrawString(text, new XFont("Calibri", 12, XFontStyleEx.Bold), XBrushes.Black, x, y);
                        y += registrySetting.ls *1;
                    }
                }
                // The header always starts at 130, however many address lines were drawn. With ls
                // = 15, the lines sit at 50, 65, 80, and so on, so a sixth line lands at 125.
                y = 130;
            }

            // The company name is centred with the H1 font and followed by a 1.5-line gap.
            gfx.DrawString(registrySetting.companyName, registrySetting.fontH1, XBrushes.Black,
                GetCentredX(gfx, registrySetting.companyName, registrySetting.fontH1), y);
            y += registrySetting.ls * 1.5;


            // The title is measured again with the same font so that the centring matches what is
            // drawn.
            gfx.DrawString(resources.GetString("vehicleBreakTest.Text"), registrySetting.fontH2, XBrushes.Black,
                GetCentredX(gfx, resources.GetString("vehicleBreakTest.Text"), registrySetting.fontH2), y);
            y += registrySetting.ls * 1.5;


            // The resource text holds the literal token "{_strTest1[0]}", which is replaced with
            // element 0. Element 0 is converted with ToString directly rather than through
            // GetString, so it must not be null.
            gfx.DrawString(resources.GetString("vehicleRegistration.Text").Replace("{_strTest1[0]}", _strTest1[0].ToString()), registrySetting.font, XBrushes.Black,
            GetCentredX(gfx, resources.GetString("vehicleRegistration.Text").Replace("{_strTest1[0]}", _strTest1[0].ToString()), registrySetting.font), y);
            y += registrySetting.ls * 1.5;

            // The mileage row (element 20) appears only when that value is non-empty. When it is
            // absent, no gap is left for it.
            if (!string.IsNullOrEmpty(GetString(_strTest1[20])))
            {
                gfx.DrawString(resources.GetString("vehicleMileage.Text").Replace("{_strTest1[20]}", _strTest1[20].ToString()), registrySetting.font, XBrushes.Black,
                GetCentredX(gfx, resources.GetString("vehicleMileage.Text").Replace("{_strTest1[20]}", _strTest1[20].ToString()), registrySetting.font), y);
                y += registrySetting.ls * 1.5;
            }

            // Element 14 is also converted without a null guard. A 2-line gap separates the header
            // from the test block.
            gfx.DrawString(resources.GetString("trailerID.Text").Replace("{_strTest1[14]}", _strTest1[14].ToString()), registrySetting.font, XBrushes.Black,
               GetCentredX(gfx, resources.GetString("trailerID.Text").Replace("{_strTest1[14]}", _strTest1[14].ToString()), registrySetting.font), y);
            y += registrySetting.ls * 2;


            // The test type (element 1) is printed in italics followed by the "test.Text" label,
            // for example "Incline brake Test".
            if (!string.IsNullOrEmpty(GetString(_strTest1[1])))
            {
                gfx.DrawString(GetString(_strTest1[1]) + " " + resources.GetString("test.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;
            }

            // Lowercasing makes "Incline Brake" and "INCLINE BRAKE" match. A null or empty type
            // falls through to the else branch.
            if (!string.IsNullOrEmpty(GetString(_strTest1[1])) && GetString(_strTest1[1]).ToLower() == "incline brake")
            {
                // In the incline layout the device details (serial, software version, calibration)
                // come first and the test details follow; the else branch prints them in the
                // reverse order.
                gfx.DrawString(resources.GetString("serialNumber.Text") + GetString(_strTest1[10]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("sWVersion.Text") + GetString(_strTest1[11]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                // The calibration row is printed only when calstatus is exactly "true", and the y
                // advance stays inside the if so that no gap is left when it is hidden.
                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString(resources.GetString("calibrated.Text") + GetString(_strTest1[12]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // The due row is controlled by its own flag, independent of calstatus, so either
                // one can show without the other.
                if (registrySetting.showCalDate == "true")
                {
                    gfx.DrawString(resources.GetString("due.Text") + GetString(_strTest1[13]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // From here on the rows give the test details: performed (2), then the optional
                // ground condition (17), incline (19) and result (18).
                gfx.DrawString(resources.GetString("testPerformed.Text") + GetString(_strTest1[2]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (!string.IsNullOrEmpty(GetString(_strTest1[17])))
                {
                    gfx.DrawString(resources.GetString("groundCondition.Text") + GetString(_strTest1[17]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // The incline row (element 19) is printed only in this branch; the else branch
                // never reads element 19.
                if (!string.IsNullOrEmpty(GetString(_strTest1[19])))
                {
                    gfx.DrawString(resources.GetString("incline.Text") + GetString(_strTest1[19]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // When a result is printed, a 2-line gap follows. Without one, only a single line
                // is added, so the next section still starts below the last drawn row.
                if (!string.IsNullOrEmpty(GetString(_strTest1[18])))
                {
                    gfx.DrawString(resources.GetString("result.Text") + GetString(_strTest1[18]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 2;
                }
                else
                {
                    y += registrySetting.ls;
                }
            }
            else
            {
                // Layout for any test type other than "incline brake": test details first, then
                // the deceleration and acceleration groups, then the device block.
                gfx.DrawString(resources.GetString("testPerformed.Text") + GetString(_strTest1[2]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (!string.IsNullOrEmpty(GetString(_strTest1[17])))
                {
                    gfx.DrawString(resources.GetString("groundCondition.Text") + GetString(_strTest1[17]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // Here the result row is followed by only one line, unlike the 2-line gap in the
                // incline branch.
                if (!string.IsNullOrEmpty(GetString(_strTest1[18])))
                {
                    gfx.DrawString(resources.GetString("result.Text") + GetString(_strTest1[18]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                gfx.DrawString(resources.GetString("testSpeed.Text") + GetString(_strTest1[3]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                // y is not advanced after the stopping distance row. The next step either moves
                // down for the adjusted distance row or leaves the gap to the following block.
                gfx.DrawString(resources.GetString("stoppingDistance.Text") + GetString(_strTest1[4]), registrySetting.font, XBrushes.Black, 70, y);
                // The adjusted distance (element 21) is printed one line below only when it is
                // non-empty, and y ends on that row.
                if (ShowAdjustedDistance(_strTest1[21]))
                {
                    y += registrySetting.ls;
                    gfx.DrawString(resources.GetString("adjBrakeDistance.Text") + GetString(_strTest1[21]), registrySetting.font, XBrushes.Black, 70, y);
                }
                // The deceleration group needs both peak (5) and average (6) to be present. Trace
                // with ls = 15: the stopping row is at y, the heading at y + 30 and peak at y +
                // 52.5; with either value missing, efficiency is drawn at y + 15 instead.
                if (!string.IsNullOrEmpty(GetString(_strTest1[5])) && !string.IsNullOrEmpty(GetString(_strTest1[6])))
                {
                    y += registrySetting.ls * 2;
                    gfx.DrawString(resources.GetString("frontBackDeceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 1.5;

                    gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[5]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;

                    gfx.DrawString(resources.GetString("average.Text") + GetString(_strTest1[6]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }
                else
                {
                    y += registrySetting.ls;
                }

                // Brake efficiency (element 7) is always printed, even when empty, and is followed
                // by a 2-line gap.
                gfx.DrawString(resources.GetString("brakeEfficiency.Text") + GetString(_strTest1[7]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls * 2;


                // The acceleration group appears only when both the peak (8) and pulls (9) values
                // are non-empty. When it is skipped, no space is added.
                if (!string.IsNullOrEmpty(GetString(_strTest1[8])) && !string.IsNullOrEmpty(GetString(_strTest1[9])))
                {
                    gfx.DrawString(resources.GetString("leftRightAcceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 1.5;

                    gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[8]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;

                    gfx.DrawString(resources.GetString("vehiclePulls.Text") + GetString(_strTest1[9]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 2;
                }

                // The device block heading and its serial (10) and software version (11) rows are
                // always printed.
                gfx.DrawString(resources.GetString("brakeCheck.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;

                gfx.DrawString(resources.GetString("serialNumber.Text") + GetString(_strTest1[10]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("sWVersion.Text") + GetString(_strTest1[11]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString(resources.GetString("calibrated.Text") + GetString(_strTest1[12]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                // The due row does not advance y; the 2-line gap after it covers both the shown
                // and hidden cases, so the total spacing stays the same.
                if (registrySetting.showCalDate == "true")
                {
                    gfx.DrawString(resources.GetString("due.Text") + GetString(_strTest1[13]), registrySetting.font, XBrushes.Black, 70, y);
                }
                y += registrySetting.ls * 2;
            }
            // The MOT box is drawn only when the mot flag is "true". It sits at the current x and
            // y, after whichever branch ran.
            if (registrySetting.mot == "true")
            {


                // The box is fixed at 500 by 20 points, so MOT text longer than one line can run
                // below the rounded border.
                XRect motLine = new XRect(x, y, 500, 20);
                XPen pen = new XPen(XColors.Black, 1.5);

                // Both gradient ends are fully transparent, so the fill is invisible and only the
                // 1.5-point black outline shows.
                var color = XColor.FromKnownColor(XKnownColor.Transparent);
                var color2 = XColors.Transparent;

                var gradientXBrush = new XLinearGradientBrush(motLine, color, color2,
                XLinearGradientMode.Vertical);
                // The rectangle has corners rounded with a 10 by 10 radius.
                gfx.DrawRoundedRectangle(
                        pen,
                        gradientXBrush,
                        motLine,
                        new XSize(10, 10));


                // XTextFormatter wraps and aligns the text within the rectangle; Alignment sets
                // the centring, and the formatter accepts only XStringFormats.TopLeft as its
                // format.
                XTextFormatter tf = new XTextFormatter(gfx);
                tf.Alignment = XParagraphAlignment.Center;

                // Three literal tokens in the resource text are replaced with the service,
                // secondary and parking MOT figures from the settings.
                tf.DrawString(resources.GetString("MOTPassFigures.Text").Replace("{registrySetting.motServiceBrake}", registrySetting.motServiceBrake)
                    .Replace("{registrySetting.motSecondary}", registrySetting.motSecondary)
                    .Replace("{registrySetting.motParking}", registrySetting.motParking), registrySetting.font, XBrushes.Black, motLine, XStringFormats.TopLeft);

                // A 3-line gap is added after the box, independent of the box's 20-point height,
                // so with a small ls the footer can start inside the box area.
                y += registrySetting.ls * 3;
            }

            // The footer labels use the H3 font at x, and their values (15 for the tester, 16 for
            // the note) start 110 points to the right. The note row does not advance y, since
            // nothing is drawn after it.
            gfx.DrawString(resources.GetString("testerName.Text"), registrySetting.fontH3, XBrushes.Black, x, y);
            gfx.DrawString(GetString(_strTest1[15]), registrySetting.font, XBrushes.Black, x + 110, y);
            y += registrySetting.ls * 1.5;
            gfx.DrawString(resources.GetString("note.Text"), registrySetting.fontH3, XBrushes.Black, x, y);
            gfx.DrawString(GetString(_strTest1[16]), registrySetting.font, XBrushes.Black, x + 110, y);
        }

        /// <summary>
        /// Turns a list element into text, mapping null to an empty string so that the
        /// IsNullOrEmpty checks treat missing and blank values alike.
        /// </summary>
        private static string GetString(object data)
        {
            return data != null ? data.ToString() : string.Empty;
        }

        /// <summary>
        /// Lays out two tests side by side: the first list in a column at x = 70 and the second at
        /// x = 300, with the same header, MOT box and footer as Render.
        /// </summary>
        public void Render2(XGraphics gfx)
        {
            double x = registrySetting.x;
            double y = registrySetting.y;

            // The address and header steps repeat Render's layout exactly, including the fixed
            // positions 50 and 130 and the centring on x = 300.
            if (registrySetting.showaddress == "true")
            {
                y = 50;
                string[] addressLines = registrySetting.companyAddress.Replace("\r\n", "~").Split('~');
                foreach(var text in addressLines)
                {
                    if(!string.IsNullOrEmpty(text))
                    {
                        gfx.DrawString(text, new XFont("Calibri", 12, XFontStyleEx.Bold), XBrushes.Black, x, y);
                        y += registrySetting.ls *1;
                    }
                }
                y = 130;
            }

            gfx.DrawString(registrySetting.companyName, registrySetting.fontH1, XBrushes.Black,
                GetCentredX(gfx, registrySetting.companyName, registrySetting.fontH1), y);
            y += registrySetting.ls * 1.5;

            gfx.DrawString(resources.GetString("vehicleBreakTest.Text"), registrySetting.fontH2, XBrushes.Black,
                GetCentredX(gfx, resources.GetString("vehicleBreakTest.Text"), registrySetting.fontH2), y);
            y += registrySetting.ls * 1.5;

            gfx.DrawString(resources.GetString("vehicleRegistration.Text").Replace("{_strTest1[0]}", _strTest1[0].ToString()), registrySetting.font,
                XBrushes.Black, GetCentredX(gfx, resources.GetString("vehicleRegistration.Text").Replace("{_strTest1[0]}", _strTest1[0].ToString()), registrySetting.font), y);
            y += registrySetting.ls * 1.5;

            if (!string.IsNullOrEmpty(GetString(_strTest1[20])))
            {
                gfx.DrawString(resources.GetString("vehicleMileage.Text").Replace("{_strTest1[20]}", _strTest1[20].ToString()), registrySetting.font,
                XBrushes.Black, GetCentredX(gfx, resources.GetString("vehicleMileage.Text").Replace("{_strTest1[20]}", _strTest1[20].ToString()), registrySetting.font), y);
                y += registrySetting.ls * 1.5;
            }

            gfx.DrawString(resources.GetString("trailerID.Text").Replace("{_strTest1[14]}", _strTest1[14].ToString()), registrySetting.font, XBrushes.Black,
               GetCentredX(gfx, resources.GetString("trailerID.Text").Replace("{_strTest1[14]}", _strTest1[14].ToString()), registrySetting.font), y);
            y += registrySetting.ls * 2;

            // Both test-type headings are drawn on the same row, each only if its value is
            // present, and y advances once after them so that both columns start level.
            if (!string.IsNullOrEmpty(GetString(_strTest1[1])))
            {
                gfx.DrawString(_strTest1[1] + " " + resources.GetString("test.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
            }

            if (!string.IsNullOrEmpty(GetString(_strTest2[1])))
            {
                gfx.DrawString(_strTest2[1] + " " + resources.GetString("test.Text"), registrySetting.fontItalic, XBrushes.Black, 300, y);
            }

            y += registrySetting.ls * 1.5;

            // The layout choice depends only on the second test's type. The first column prints
            // its full braking details either way, and the right column shows the incline fields
            // only when the second test is "incline brake".
            if (!string.IsNullOrEmpty(GetString(_strTest2[1])) && GetString(_strTest2[1]).ToLower() == "incline brake")
            {
                // resultY stores the starting row of the right column, so the second test's rows
                // begin level with the first test's rows while y keeps tracking the left column.
                var resultY = y;

                gfx.DrawString(resources.GetString("testPerformed.Text") + GetString(_strTest1[2]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (!string.IsNullOrEmpty(GetString(_strTest1[17])))
                {
                    gfx.DrawString(resources.GetString("groundCondition.Text") + GetString(_strTest1[17]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                gfx.DrawString(resources.GetString("testSpeed.Text") + GetString(_strTest1[3]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                // As in Render, y stays on the stopping distance row unless the adjusted distance
                // (21) is printed below it.
                gfx.DrawString(resources.GetString("stoppingDistance.Text") + GetString(_strTest1[4]), registrySetting.font, XBrushes.Black, 70, y);
                if (ShowAdjustedDistance(_strTest1[21]))
                {
                    y += registrySetting.ls;
                    gfx.DrawString(resources.GetString("adjBrakeDistance.Text") + GetString(_strTest1[21]), registrySetting.font, XBrushes.Black, 70, y);
                }
                // In this branch the deceleration heading and peak are always printed, and only
                // the average (element 6) is optional.
                y += registrySetting.ls * 2;

                gfx.DrawString(resources.GetString("frontBackDeceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;

                gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[5]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (!string.IsNullOrEmpty(GetString(_strTest1[6])))
                {
                    gfx.DrawString(resources.GetString("average.Text") + GetString(_strTest1[6]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                gfx.DrawString(resources.GetString("brakeEfficiency.Text") + GetString(_strTest1[7]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls * 2;

                if (!string.IsNullOrEmpty(GetString(_strTest1[8])) && !string.IsNullOrEmpty(GetString(_strTest1[9])))
                {
                    gfx.DrawString(resources.GetString("leftRightAcceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 1.5;

                    gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[8]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;

                    gfx.DrawString(resources.GetString("vehiclePulls.Text") + GetString(_strTest1[9]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 2;
                }

                gfx.DrawString(resources.GetString("brakeCheck.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;

                gfx.DrawString(resources.GetString("serialNumber.Text") + GetString(_strTest1[10]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("sWVersion.Text") + GetString(_strTest1[11]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString(resources.GetString("calibrated.Text") + GetString(_strTest1[12]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                if (registrySetting.showCalDate == "true")
                    gfx.DrawString(resources.GetString("due.Text") + GetString(_strTest1[13]), registrySetting.font, XBrushes.Black, 70, y);
                // The due row does not advance y; the 2-line gap covers both cases, the same as in
                // Render's else branch.
                y += registrySetting.ls * 2;

                // The right column restarts at the saved row, with the second test's performed and
                // ground condition rows ahead of its device details.
                gfx.DrawString(resources.GetString("testPerformed.Text") + GetString(_strTest2[2]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                if (!string.IsNullOrEmpty(GetString(_strTest2[17])))
                {
                    gfx.DrawString(resources.GetString("groundCondition.Text") + GetString(_strTest2[17]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

                gfx.DrawString(resources.GetString("serialNumber.Text") + GetString(_strTest2[10]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString(resources.GetString("sWVersion.Text") + GetString(_strTest2[11]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString(resources.GetString("calibrated.Text") + GetString(_strTest2[12]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

                // Unlike the left column, the right column's due row also needs a non-empty value
                // (element 13), so a blank due date leaves no row.
                if (registrySetting.showCalDate == "true" && !string.IsNullOrEmpty(GetString(_strTest2[13])))
                {
                    gfx.DrawString(resources.GetString("due.Text") + GetString(_strTest2[13]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

                if (!string.IsNullOrEmpty(GetString(_strTest2[19])))
                {
                    gfx.DrawString(resources.GetString("incline.Text") + GetString(_strTest2[19]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

                // After the result row, resultY is no longer read, because the sections below
                // follow y, the height of the left column only.
                if (!string.IsNullOrEmpty(GetString(_strTest2[18])))
                {
                    gfx.DrawString(resources.GetString("result.Text") + GetString(_strTest2[18]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

            }
            else
            {
                // In the non-incline layout both columns print the same field sequence, starting
                // at the same row.
                var resultY = y;

                gfx.DrawString(resources.GetString("testPerformed.Text") + GetString(_strTest1[2]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("testSpeed.Text") + GetString(_strTest1[3]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("stoppingDistance.Text") + GetString(_strTest1[4]), registrySetting.font, XBrushes.Black, 70, y);
                if (ShowAdjustedDistance(_strTest1[21]))
                {
                    y += registrySetting.ls;
                    gfx.DrawString(resources.GetString("adjBrakeDistance.Text") + GetString(_strTest1[21]), registrySetting.font, XBrushes.Black, 70, y);
                }
                y += registrySetting.ls * 2;

                gfx.DrawString(resources.GetString("frontBackDeceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;

                gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[5]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("average.Text") + GetString(_strTest1[6]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("brakeEfficiency.Text") + GetString(_strTest1[7]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls * 2;


                if (!string.IsNullOrEmpty(GetString(_strTest1[8])) && !string.IsNullOrEmpty(GetString(_strTest1[9])))
                {
                    gfx.DrawString(resources.GetString("leftRightAcceleration.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 1.5;

                    gfx.DrawString(resources.GetString("peak.Text") + GetString(_strTest1[8]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;

                    gfx.DrawString(resources.GetString("vehiclePulls.Text") + GetString(_strTest1[9]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls * 2;
                }

                gfx.DrawString(resources.GetString("brakeCheck.Text"), registrySetting.fontItalic, XBrushes.Black, 70, y);
                y += registrySetting.ls * 1.5;

                gfx.DrawString(resources.GetString("serialNumber.Text") + GetString(_strTest1[10]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                gfx.DrawString(resources.GetString("sWVersion.Text") + GetString(_strTest1[11]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls;

                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString(resources.GetString("calibrated.Text") + GetString(_strTest1[12]), registrySetting.font, XBrushes.Black, 70, y);
                    y += registrySetting.ls;
                }

                if (registrySetting.showCalDate == "true")
                    gfx.DrawString(resources.GetString("due.Text") + GetString(_strTest1[13]), registrySetting.font, XBrushes.Black, 70, y);
                y += registrySetting.ls * 2;

                // The right column's labels in this branch are literal English strings rather than
                // resource lookups, so they stay the same whatever the resource culture.
                gfx.DrawString("Test Performed: " + GetString(_strTest2[2]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString("Test Speed: " + GetString(_strTest2[3]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString("Stopping Distance: " + GetString(_strTest2[4]), registrySetting.font, XBrushes.Black, 300, resultY);
                // The second test's adjusted distance uses the same non-empty rule as the first
                // column's.
                if (ShowAdjustedDistance(_strTest2[21]))
                {
                    resultY += registrySetting.ls;
                    gfx.DrawString("Adj Brake Distance(20mph): " + GetString(_strTest2[21]), registrySetting.font, XBrushes.Black, 300, resultY);
                }
                resultY += registrySetting.ls * 2;

                gfx.DrawString("Front Back Deceleration: ", registrySetting.fontItalic, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls * 1.5;

                gfx.DrawString("Peak: " + GetString(_strTest2[5]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString("Average: " + GetString(_strTest2[6]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString("Brake Efficiency: " + GetString(_strTest2[7]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls * 2;

                // Both acceleration values of the second test must be non-empty for its group to
                // print, the same rule as in the left column.
                if (!string.IsNullOrEmpty(GetString(_strTest2[8])) && !string.IsNullOrEmpty(GetString(_strTest2[9])))
                {
                    gfx.DrawString("Left Right Acceleration: ", registrySetting.fontItalic, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls * 1.5;

                    gfx.DrawString("Peak: " + GetString(_strTest2[8]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;

                    gfx.DrawString("Vehicle Pulls: " + GetString(_strTest2[9]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls * 2;
                }

                gfx.DrawString("BrakeCheck: ", registrySetting.fontItalic, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls * 1.5;

                gfx.DrawString("Serial Number: " + GetString(_strTest2[10]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                gfx.DrawString("S/W Version: " + GetString(_strTest2[11]), registrySetting.font, XBrushes.Black, 300, resultY);
                resultY += registrySetting.ls;

                if (registrySetting.calstatus == "true")
                {
                    gfx.DrawString("Calibrated: " + GetString(_strTest2[12]), registrySetting.font, XBrushes.Black, 300, resultY);
                    resultY += registrySetting.ls;
                }

                if (registrySetting.showCalDate == "true")
                    gfx.DrawString("Due: " + GetString(_strTest2[13]), registrySetting.font, XBrushes.Black, 300, resultY);
                // This final advance of resultY has no later reader. The MOT box and footer are
                // placed from y alone, so a right column taller than the left one can overlap
                // them.
                resultY += registrySetting.ls * 2;
            }

            // The MOT box and footer are the same as in Render and sit below the left column.
            if (registrySetting.mot == "true")
            {
                XRect motLine = new XRect(x, y, 500, 20);
                XPen pen = new XPen(XColors.Black, 1.5);

                var color = XColor.FromKnownColor(XKnownColor.Transparent);
                var color2 = XColors.Transparent;

                var gradientXBrush = new XLinearGradientBrush(motLine, color, color2,
                XLinearGradientMode.Vertical);
                gfx.DrawRoundedRectangle(
                        pen,
                        gradientXBrush,
                        motLine,
                        new XSize(10, 10));



                XTextFormatter tf = new XTextFormatter(gfx);
                tf.Alignment = XParagraphAlignment.Center;

                tf.DrawString(resources.GetString("MOTPassFigures.Text").Replace("{registrySetting.motServiceBrake}", registrySetting.motServiceBrake)
                    .Replace("{registrySetting.motSecondary}", registrySetting.motSecondary)
                    .Replace("{registrySetting.motParking}", registrySetting.motParking), registrySetting.font, XBrushes.Black, motLine, XStringFormats.TopLeft);

                y += registrySetting.ls * 3;
            }

            // The footer takes the tester (15) and note (16) only from the first list; the second
            // list's values at those indexes are never drawn.
            gfx.DrawString(resources.GetString("testerName.Text"), registrySetting.fontH3, XBrushes.Black, x, y);
            gfx.DrawString(GetString(_strTest1[15]), registrySetting.font, XBrushes.Black, x + 110, y);
            y += registrySetting.ls * 1.5;
            gfx.DrawString(resources.GetString("note.Text"), registrySetting.fontH3, XBrushes.Black, x, y);
            gfx.DrawString(GetString(_strTest1[16]), registrySetting.font, XBrushes.Black, x + 110, y);
        }

        /// <summary>
        /// Returns true when the value is non-null and its text is non-empty, the same test as
        /// !string.IsNullOrEmpty(GetString(val)). Whitespace still counts as present.
        /// </summary>
        private bool ShowAdjustedDistance(object val)
        {
            return val != null && !string.IsNullOrEmpty(val.ToString());
        }
    }
}
