/*
 * Groups stage–discharge templates: each template is a named list of VariablePts points, and
 * VSDList holds the templates.
 */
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
