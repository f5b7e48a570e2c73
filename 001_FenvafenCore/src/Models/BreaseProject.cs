/*
 * Root object for one loaded project: identifying strings, the superstructure, cross slope
 * settings, substructure items, templates, vertical alignment, cross sections and logs. The list
 * members start empty, so they are not null after construction. Superstructure, CrossSlope and
 * ConstantCrossSlope stay null until assigned.
 */
using Fenvafen.Core.Models.Derived;
using System;
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class BreaseProject
    {
        public string Version { get; set; }
        public string FilePath { get; set; }
        public string ProjectName { get; set; }
        public string BridgeId { get; set; }
        public string Location { get; set; }
        public string XSectionSide { get; set; }        
        public string UnitSystem { get; set; }
        public string OriginalUser { get; set; }
        public string CurrentUser { get; set; }
        public Superstructure Superstructure { get; set; }
        public double? ConstantStructuralDepth { get; set; }
        public CrossSlope CrossSlope { get; set; }
        public double CrossSlopeHorizontalDistance { get; set; }
        public ConstantCrossSlope ConstantCrossSlope { get; set; }
        public List<SubstructureItem> Substructures { get; set; } = new List<SubstructureItem>();
        /// <summary>
        /// Kept apart from Superstructure.VariableDepthTemplates; the two lists are separate
        /// instances.
        /// </summary>
        public VSDList VsdTemplates { get; set; } = new VSDList();
        /// <summary>
        /// Get-only, so callers fill this list in place rather than replace it; the same holds for
        /// CrossSections and LotbLogs.
        /// </summary>
        public VerticalAlignmentList VerticalAlignment { get; } = new VerticalAlignmentList();

        public VaryCrossSlopeList VaryingCrossSlopes { get; set; } = new VaryCrossSlopeList();
        public XSectionsList CrossSections { get; } = new XSectionsList();

        public List<LotbLog> LotbLogs { get; } = new List<LotbLog>();
    }
}
