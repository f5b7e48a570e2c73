/*
 * Defines two List subclasses nested in the form, one holding VaryingCrossSlope and one holding
 * SubstructureItem. Each can start empty or copy an existing sequence and can swap two entries.
 * The substructure list also carries an ItemNumber string.
 */
#region using

using System.Collections.Generic;
using System.Windows.Forms;
using Fenvafen.Core.Models;
using MathNet.Numerics;

#endregion

namespace Brease1
{
	public partial class FormGeneral
	{
		#region VaryingCrossSlopes Classes
		public class VaryCrossSlopeList : List<VaryingCrossSlope>
		{
			#region Constructor

			public VaryCrossSlopeList() { }
			public VaryCrossSlopeList(IEnumerable<VaryingCrossSlope> collection) : base(collection) { }

			#endregion

			#region Methods

			/// <summary>
			/// Standard swap method as array style indexer is not located for list
			/// </summary>
			/// <param name="list"></param>
			/// <param name="indexA"></param>
			/// <param name="indexB"></param>
			internal void Swap(VaryCrossSlopeList list, int indexA, int indexB)
			{
				// Swaps entries of the list passed in, which need not be this instance. Indexes
				// outside 0..Count-1 throw ArgumentOutOfRangeException, and equal indexes leave
				// the list unchanged.
				var temp = list[indexA];
				list[indexA] = list[indexB];
				list[indexB] = temp;
			}

			#endregion
		}
		#endregion

		#region ReducingSection
		public class SubstructureItemsList : List<SubstructureItem>
		{
			public string ItemNumber { get; set; }

			#region Constructor

			public SubstructureItemsList() { }
			public SubstructureItemsList(IEnumerable<SubstructureItem> collection) : base(collection) { }

			#endregion

			#region Methods

			/// <summary>
			/// Standard swap method as array style indexer is not located for list
			/// </summary>
			/// <param name="list"></param>
			/// <param name="indexA"></param>
			/// <param name="indexB"></param>
			internal void Swap(SubstructureItemsList list, int indexA, int indexB)
			{
				// Same swap as VaryCrossSlopeList.Swap, applied to substructure items.
				var temp = list[indexA];
				list[indexA] = list[indexB];
				list[indexB] = temp;
			}
			#endregion
		}
		#endregion
	}
}
