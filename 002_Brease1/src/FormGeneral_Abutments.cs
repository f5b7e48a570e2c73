/*
 * Opens the LOTB dialog on the project's list and, only when the user confirms with OK, replaces
 * that list's contents with the dialog's result, so cancelling leaves the list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.AccessControl;
using MathNet.Numerics;

namespace Brease1
{
    public partial class FormGeneral
    {
        private void btnLOTB_Click(object sender, EventArgs e)
        {
            using (FormLOTB formLotb = new FormLOTB(ProjectLotbs))
            {
                if (formLotb.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog works on this same list, so its copy is taken before clearing.
                    var lotbs = formLotb.GetLotbs();
                    ProjectLotbs.Clear();
                    ProjectLotbs.AddRange(lotbs);
                }
            }
        }
    }
}
