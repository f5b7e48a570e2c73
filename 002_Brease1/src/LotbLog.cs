/*
 * A boring log (LOTB) as FormLOTB builds it: its name, description, station text and creation
 * time, and its layers, each a top and bottom elevation with a material key from the LOTB
 * material catalog.
 */
using System;
using System.Collections.Generic;

namespace Brease1
{
    public class LotbLog
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Station { get; set; }
        public DateTime Created { get; set; } = DateTime.Now;
        public List<LotbLayer> Layers { get; set; } = new List<LotbLayer>();
    }

    public class LotbLayer
    {
        public float TopElev { get; set; }
        public float BotElev { get; set; }
        public string MaterialKey { get; set; }
    }
}
