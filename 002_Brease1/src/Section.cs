/*
 * Models surveyed cross-sections. Each Section carries header details, vertical offsets, reference
 * settings and an ordered list of XData points, and XSectionsList keeps the sections in order.
 * SameDate compares survey date texts, and WithNumber renumbers a point by copying it. Extensions
 * lets code open a DateTimePicker's drop-down by sending it a key message through user32.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Brease1
{
    public class XSectionsList : List<Section>
    {
        public XSectionsList() : base() { }

        public XSectionsList(IEnumerable<Section> collection) : base(collection) { }

        /// <summary>
        /// Swaps two entries of the list passed in, which need not be this instance; an index
        /// outside that list throws ArgumentOutOfRangeException from the List indexer.
        /// </summary>
        internal void Swap(XSectionsList list, int indexA, int indexB)
        {
            var tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// P/Invoke to user32 SendMessage, which delivers the message synchronously to the target
        /// window procedure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        private static extern Int32 SendMessage(IntPtr hWnd, UInt32 Msg, Int32 wParam, Int32 lParam);

        const UInt32 WM_SYSKEYDOWN = 0x0104;
        /// <summary>
        /// Sends Down as a system key press, which the native picker treats as the command to drop
        /// down its calendar. Reading Handle creates the control's window if it does not exist yet.
        /// </summary>
        public static void Open(this DateTimePicker obj)
        {
            const Int32 VK_DOWN = 0x28;
            SendMessage(obj.Handle, WM_SYSKEYDOWN, VK_DOWN, 0);
        }

    }

    public class Section
    {
        /// <summary>
        /// Sections are created with a number; there is no parameterless constructor.
        /// </summary>
        public Section(int number) { Number = number; }

        public int Number { get; set; }
        public string Date { get; set; }
        public string Type { get; set; }
        public string Comments { get; set; }
        public string Collector { get; set; }
        /// <summary>
        /// Vertical offset and adjustment start at zero, and the reference options start off with a
        /// zero elevation.
        /// </summary>
        public double VertOffset { get; set; } = 0.0;
        public double VertAdjustment { get; set; } = 0.0;
        public List<XData> Data { get; set; } = new List<XData>();
        public bool RefFace { get; set; } = false;
        public bool RefConstantVertical { get; set; } = false;
        public double RefConstantVerticalElevation { get; set; } = 0.0;

        /// <summary>
        /// Dates that parse are compared as days, so "03/07/2021" and "3/7/2021" are the same;
        /// otherwise the texts must be equal.
        /// </summary>
        public static bool SameDate(string a, string b)
        {
            // Both texts must parse under the invariant culture, which reads numeric dates month
            // first. Comparing .Date drops any time of day, so a text with a time still matches
            // the same day without one. If either text fails to parse, plain string equality
            // decides: two nulls match, and any difference in case or spacing does not.
            if (DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.None, out var da) &&
                DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.None, out var db))
                return da.Date == db.Date;
            return a == b;
        }
    }

    public class XData
    {
        public int Point { get; set; }
        public int FromItem { get; set; }
        public string FromItemNumber { get; set; }
        public double HDist { get; set; } = 0.0;
        public double VDist { get; set; } = 0.0;
        public bool VAdjustment { get; set; } = false;
        public string Description { get; set; }
        /// <summary>
        /// The entered texts sit next to the parsed Station and Elevation; the class does not keep
        /// each pair in step, so both must be set.
        /// </summary>
        public string StationString { get; set; }
        public string ElevationString { get; set; }
        public double Station { get; set; }
        public double Elevation { get; set; }

        /// <summary>
        /// A copy of the point with the given point number; the point itself is left as it is.
        /// </summary>
        public XData WithNumber(int number)
        {
            // MemberwiseClone makes a shallow copy, which is fully independent here because every
            // member is a value type or an immutable string; only Point differs.
            var copy = (XData)MemberwiseClone();
            copy.Point = number;
            return copy;
        }
    }

    public class StationDepthList : List<StationDepthPoint> { }
}
