/*
 * A list of cross sections, with a helper to swap two of them.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class XSectionsList : List<Section>
    {
        public XSectionsList()
        {
        }

        public XSectionsList(IEnumerable<Section> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Swaps within the list passed in; an index out of range throws from the List indexer.
        /// </summary>
        internal void Swap(XSectionsList list, int indexA, int indexB)
        {
            var temp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = temp;
        }
    }
}
