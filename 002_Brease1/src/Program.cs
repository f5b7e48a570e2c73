/*
 * Starts the desktop application. It attaches handlers for unhandled exceptions, runs a license
 * check behind a fading splash screen, then runs the main form. License state is read from the
 * statically imported License members into two enabled flags that other code can read. Any
 * exception reaching the handlers is appended to a timestamped text file in a Logs folder beside
 * the executable and shown in a message box. An exception from a non-UI thread also ends the
 * process.
 */
using Brease1.Licensing;
using LicenseValidationForm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using static LicenseValidationForm.License;

namespace Brease1
{
    static class Program
    {
        /// <summary>
        /// Copied from HydrEnabled and ScourEnabled in RunSplash; both stay false until that runs,
        /// so anything reading them earlier sees both features off.
        /// </summary>
        public static bool hydLicenseEnabled = false;
        public static bool scourLicenseEnabled = false;
        public static string LicenseVersion = "1.3.1";
        // The signed licence saved in Local AppData, checked against the embedded trusted keys.
        internal static readonly DesktopRegistration Registration = SignedLicenseImport.Create();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both handlers are attached before anything else, so exceptions thrown by the license
            // check or the splash are logged too. ThreadException covers the UI message loop and
            // UnhandledException covers the rest.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // RunSplash returns true on every path, so the main form runs after any license
            // outcome that reaches the splash; what each feature may do rests on the two enabled
            // flags.
            if (RunSplash())
            {
                Application.Run(new FormGeneral());
            }
            // Reached once the main form closes; the process then ends with exit code -1.
            Environment.Exit(-1);

        }
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowExceptionDetails(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, hence the cast; after the report the process is
            // ended, since an unhandled exception on this path terminates the runtime anyway.
            ShowExceptionDetails(e.ExceptionObject as Exception);
            Environment.Exit(-1);
        }

        private static void ShowExceptionDetails(Exception e)
        {
            AddApplicationLog(e);
            // The caption is the failing method's signature, or null when the exception has no
            // TargetSite, because of the null-conditional.
            MessageBox.Show(e.Message, e.TargetSite?.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void AddApplicationLog(Exception exception)
        {
            // The OS name comes from the WMI Win32_OperatingSystem Caption; if the query throws or
            // returns nothing, the log says Unknown, so a WMI failure cannot stop the report.
            var os = Environment.OSVersion;
            object osName;
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                using (var results = searcher.Get())
                {
                    osName = results.OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
                }
                osName = (osName != null) ? osName.ToString() : "Unknown";
            }
            catch (Exception) { osName = "Unknown"; }
            // Each entry is written as a key line, then an indented value line, then a blank line.
            // Fields that depend on TargetSite or InnerException fall back to empty text when
            // those are null.
            Dictionary<string, string> exceptionDetails =
                new Dictionary<string, string>()
                {
                    {"Module", (exception.TargetSite != null) ? exception.TargetSite.Module.ToString() : string.Empty},
                    {
                        "ClassName", (exception.TargetSite != null && exception.TargetSite.ReflectedType != null)
                                         ? exception.TargetSite.ReflectedType.ToString()
                                         : string.Empty
                    },
                    {"MethodName", (exception.TargetSite != null) ? exception.TargetSite.Name : string.Empty},
                    {"ExceptionMessage", exception.Message},
                    {"StackTrace", exception.StackTrace ?? string.Empty},
                    {"InnerExceptionMessage", (exception.InnerException != null) ? exception.InnerException.Message : string.Empty},
                    {"InnerExceptionStackTrace", (exception.InnerException != null) ? exception.InnerException.StackTrace : string.Empty},
                    {"LoggedDate", DateTime.Now.ToString("F")},
                    {"Operating System", string.Format("OS Name: {0}, Version: {1}, Service Pack: {2}", osName, os.VersionString, os.ServicePack)}
                };

            // The file name holds month-day-year and 24-hour time to the second, so two reports in
            // the same second append to one file. DateTime.Now is read separately here, in the
            // header and in LoggedDate, so these can differ slightly.
            string filepathfilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", string.Format("Date={0:MM-dd-yyyy} Time={1:HH-mm-ss}.txt", DateTime.Now, DateTime.Now));
            string loggingMessage = string.Format("Exception Log at {0:F} {1} {2}", DateTime.Now, Environment.NewLine, Environment.NewLine);
            foreach (var exceptionDetail in exceptionDetails)
            {
                loggingMessage = loggingMessage + exceptionDetail.Key + ":" + Environment.NewLine + " " + exceptionDetail.Value + " " + Environment.NewLine + " " + Environment.NewLine;
            }

            try
            {
                // The Logs folder is created on first use; an I/O failure is shown in a message
                // box instead of being thrown, so logging cannot raise a second exception inside
                // the handler.
                if (!Directory.Exists(Path.GetDirectoryName(filepathfilename)))
                    Directory.CreateDirectory(Path.GetDirectoryName(filepathfilename));
                File.AppendAllText(filepathfilename, loggingMessage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// To run splash screen for licensing and version info
        /// </summary>
        private static bool RunSplash()
        {
            License License = new License();
            string licenseStatus;

            // CheckLicense returns the status text. Paid and Demo go straight to the splash, and
            // any other value opens the registration dialog. The static members HydrEnabled,
            // ScourEnabled, LicenseName and so on are read only after this call.
            licenseStatus = License.CheckLicense();
            hydLicenseEnabled = HydrEnabled;
            scourLicenseEnabled = ScourEnabled;
            SplashForm splashForm = new SplashForm();
            // Starts fully transparent so the loop below can fade it in.
            splashForm.Opacity = 0;
            splashForm.lblVersion.Text = "Version " + LicenseVersion;

            // Paid shows the licensee and company labels and hides the demo countdown; Demo does
            // the reverse and shows the days left.
            if (licenseStatus == "Paid")
            {
                splashForm.lblLicenseName.Visible = true;
                splashForm.lblLicenseCompany.Visible = true;
                splashForm.lblLicensedTo.Visible = true;
                splashForm.lblCompany.Visible = true;
                splashForm.lblDemo.Visible = false;
                splashForm.lblDaysRemaining.Visible = false;
                splashForm.lblNumDaysRemaining.Visible = false;
                splashForm.lblLicenseName.Text = LicenseName;
                splashForm.lblLicenseCompany.Text = LicenseCompany;
            }
            else if (licenseStatus == "Demo")
            {
                splashForm.lblLicenseName.Visible = false;
                splashForm.lblLicenseCompany.Visible = false;
                splashForm.lblLicensedTo.Visible = false;
                splashForm.lblCompany.Visible = false;
                splashForm.lblDemo.Visible = true;
                splashForm.lblDaysRemaining.Visible = true;
                splashForm.lblNumDaysRemaining.Visible = true;
                splashForm.lblNumDaysRemaining.Text = LicenseDaysRemaining.ToString();
            }
            else
            {
                // StatusOfLicense supplies the word in the message, so the text names whatever
                // state the check reported.
                MessageBox.Show("C-BrEase license is " + StatusOfLicense + ".\n\nPlease contact support@vendor.example for assistance.", "Registration Error!");

                LicenseValidationForm.LicenseValidationForm licForm = new LicenseValidationForm.LicenseValidationForm();
                licForm.tbNumDays.Text = LicenseDaysRemaining.ToString();
                // Only a Yes result counts as a registration. Any other result closes the dialog,
                // and the application exits only when StatusOfLicense reads Paid; otherwise
                // startup carries on to the splash.
                if (licForm.ShowDialog() != DialogResult.Yes)
                {
                    licForm.Close();
                    if (StatusOfLicense == "Paid")
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    // A licence registered in the form counts from this start on.
                    License.CheckLicense();
                    // The flags are read again so they reflect the re-check rather than the first
                    // check.
                    hydLicenseEnabled = HydrEnabled;
                    scourLicenseEnabled = ScourEnabled;
                }
            }
            
            splashForm.Show();


            // Fades in over about 100 steps of 0.01 opacity, refreshing each step so it is painted
            // before the short sleep; the finished splash is then held for three seconds.
            for (double i = 0; i < 1; i += 0.01)
            {
                splashForm.Opacity = i;
                splashForm.Refresh();
                Thread.Sleep(1);
            }
            Thread.Sleep(3000);
            splashForm.Close();
            return true;

           
        }
    }
}
