global using VariablePts = Fenvafen.Core.Models.VariablePts;  // the core type serves every file of the program
using System.Collections.Generic;

namespace Brease1
{
    public class VSDList : List<VariableTemplate>
    {

    }

    public class VariableTemplate : List<VariablePts>
    {
        public string NameOfVsd { get; set; }
    }

 
}
