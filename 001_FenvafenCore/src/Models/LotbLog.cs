/*
 * A named log placed at a station and offset, holding layers. Each layer is bounded by a top and a
 * bottom elevation and carries a material key and a description.
 */
using System.Collections.Generic;

namespace Fenvafen.Core.Models
{
    public class LotbLayer
    {
        public double TopElev { get; set; }
        public double BotElev { get; set; }
        public string MaterialKey { get; set; }
        public string Description { get; set; }
    }

    public class LotbLog
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public double Station { get; set; }
        public double Offset { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// Starts as an empty list, so adding layers needs no setup.
        /// </summary>
        public List<LotbLayer> Layers { get; set; } = new List<LotbLayer>();

        public LotbLog()
        {
        }

        public LotbLog(string name)
        {
            Name = name;
        }
    }
}
