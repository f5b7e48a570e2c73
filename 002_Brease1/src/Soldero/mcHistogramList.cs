/*
 * A named list of mcHistogram entries that adds no members of its own.
 */
using System.Collections.Generic;

namespace Soldero
{
    public class mcHistogramList : List<mcHistogram>
    {
    }
}
