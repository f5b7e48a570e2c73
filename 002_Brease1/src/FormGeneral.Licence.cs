/*
 * Refreshes the licensed features after File > Registration (Status or Register): rereads the
 * signed licence and shows the Hydraulics and Scour tabs as SetupInitialForm does.
 */
namespace Brease1
{
    public partial class FormGeneral
    {
        private void RefreshLicensedFeatures()
        {
            LicenseValidationForm.License.CheckLicense();
            Program.hydLicenseEnabled = LicenseValidationForm.License.HydrEnabled;
            Program.scourLicenseEnabled = LicenseValidationForm.License.ScourEnabled;
            tabGeneralForm.TabPages.Remove(tabHydraulics);
            tabGeneralForm.TabPages.Remove(tabScour);
            if (Program.hydLicenseEnabled)
            {
                tabGeneralForm.TabPages.Add(tabHydraulics);
                tabGeneralForm.TabPages.Add(tabScour);
            }
        }
    }
}
