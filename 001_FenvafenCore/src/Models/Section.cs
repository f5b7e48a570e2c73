/*
 * One cross section: its header fields plus an ordered list of points. It can renumber the points,
 * list what is missing before a save, and test the station order.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class Section
    {
        public int Number { get; set; }
        public string Date { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string Comments { get; set; } = string.Empty;
        public string Collector { get; set; } = string.Empty;
        public double VertOffset { get; set; }
        public double VertAdjustment { get; set; }
        public bool RefFace { get; set; }
        public bool RefConstantVertical { get; set; }
        public double? RefConstantVerticalElevation { get; set; }
        public List<XData> Data { get; set; } = new List<XData>();

        public Section()
        {
        }

        public Section(int number)
        {
            Number = number;
        }

        /// <summary>
        /// Gives points consecutive numbers from 1 in list order; call it after inserting, removing
        /// or reordering points.
        /// </summary>
        public void RenumberPoints()
        {
            for (var i = 0; i < Data.Count; i++)
                Data[i].Point = i + 1;
        }

        /// <summary>
        /// Returns messages, not a bool; an empty list means the section passes. All three checks
        /// run, so one call can report several problems.
        /// </summary>
        public List<string> Validate()
        {
            var issues = new List<string>();

            if (string.IsNullOrWhiteSpace(Date))
                issues.Add("Date is required before saving a cross section.");

            if (string.IsNullOrWhiteSpace(Type))
                issues.Add("Type is required before saving a cross section.");

            if (Data == null || Data.Count == 0)
                issues.Add("No points to save.");

            return issues;
        }

        /// <summary>
        /// Equal stations count as ascending. For example, 10, 10, 12 passes, while 10, 12, 11
        /// fails at the third point.
        /// </summary>
        public bool ArePointsInAscendingStationOrder()
        {
            // Null, empty or single-point data has nothing to compare, so it passes.
            if (Data == null || Data.Count < 2)
                return true;

            for (var i = 1; i < Data.Count; i++)
            {
                if (Data[i].Station < Data[i - 1].Station)
                    return false;
            }

            return true;
        }
    }
}
