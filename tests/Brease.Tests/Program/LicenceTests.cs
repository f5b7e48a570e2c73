/*
 * Start and licence: with no trusted key the start's check finds no licence, every feature is off,
 * Registration > Status says so and the Hydraulics and Scour tabs stay hidden (a refresh hides them
 * again); licence files signed by an unknown throwaway key, expired or tampered are refused with
 * their reason and nothing is saved; an error is logged to the Logs folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Brease1;
using LicenseValidationForm;
using Xunit;

namespace Brease.Tests
{
    public class LicenceTests
    {
        static readonly Assembly Exe = typeof(FormGeneral).Assembly;
        static readonly Type Program = Exe.GetType("Brease1.Program");

        // Unlike App.Call, also calls static methods (o a Type), picks the overload by its number of
        // arguments and throws what the method threw.
        static object Call(object o, string name, params object[] args)
        {
            var type = o as Type ?? o.GetType();
            try { return type.GetMethods(App.Any | BindingFlags.Static).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o is Type ? null : o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static bool LicensedTabsShown(FormGeneral fg) =>
            App.Get<TabControl>(fg, "tabGeneralForm").TabPages.Cast<TabPage>().Any(p => p.Text == "Hydraulics" || p.Text == "Scour");

        // A throwaway key made here: the program does not trust it; only a verifier built by a test does.
        static readonly RSACryptoServiceProvider TestKey = new RSACryptoServiceProvider(2048);

        // A licence file in the program's format, signed by the throwaway key.
        static byte[] Signed(string terms)
        {
            var rsa = TestKey;
            using (var sha = SHA256.Create())
            {
                string id = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(rsa.ToXmlString(false)))).Replace("-", "").ToLowerInvariant();
                byte[] xml = Encoding.UTF8.GetBytes("<license version=\"1\" id=\"" + Guid.NewGuid() + "\" product=\"C-BrEase.Desktop\" key=\"" + id
                    + "\" holder=\"Test\" features=\"15\" " + terms + " />");
                return Encoding.ASCII.GetBytes(id + "." + Convert.ToBase64String(xml) + "."
                    + Convert.ToBase64String(rsa.SignData(xml, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)));
            }
        }

        [Fact]
        public void Start_WithNoKey_IsUnlicensed_StatusSaysSo_AndTabsStayHidden()
        {
            Assert.Equal("not installed", License.CheckLicense());
            Assert.False(License.HydrEnabled || License.ScourEnabled);
            Program.GetField("hydLicenseEnabled").SetValue(null, License.HydrEnabled);
            var fg = new FormGeneral();
            Assert.False(LicensedTabsShown(fg));

            using (var status = (Form)Activator.CreateInstance(Exe.GetType("Brease1.RegisteredStatusForm"), true))
                Assert.Equal("No license installed.", status.Controls["licenseStatus"].Text);

            // A flag set with no licence behind it shows the tabs; the refresh rereads the licence.
            Program.GetField("hydLicenseEnabled").SetValue(null, true);
            fg.SetupInitialForm();
            Assert.True(LicensedTabsShown(fg));
            Call(fg, "RefreshLicensedFeatures");
            Assert.False(LicensedTabsShown(fg));
            Assert.False((bool)Program.GetField("hydLicenseEnabled").GetValue(null));
        }

        [Fact]
        public void LicenceFiles_UnknownKeyExpiredOrTampered_AreRefusedWithReason()
        {
            string dir = Path.Combine(Path.GetTempPath(), "LicenceTests." + Guid.NewGuid());
            object registration = Call(Exe.GetType("Brease1.Licensing.SignedLicenseImport"), "Create", dir);
            byte[] unknown = Signed("issued=\"2024-01-01\" perpetual=\"true\"");
            byte[] expired = Signed("issued=\"2020-01-01\" perpetual=\"false\" expires=\"2020-12-31\"");
            string text = Encoding.ASCII.GetString(unknown);
            byte[] tampered = Encoding.ASCII.GetBytes(text.Substring(0, text.LastIndexOf('.')));
            foreach (var (file, reason) in new[] { (unknown, "not trusted"), (tampered, "malformed") })
            {
                foreach (var step in new Action[] { () => Call(registration, "Preview", file), () => Call(registration, "Activate", file, null) })
                {
                    var error = Assert.ThrowsAny<Exception>(step);
                    Assert.Equal("LicenseFileException", error.GetType().Name);
                    Assert.Contains(reason, error.Message);
                }
            }
            Assert.False(Directory.Exists(dir));

            // The verifier's own rules, with a verifier that a test builds to trust the throwaway key.
            object verifier = Activator.CreateInstance(Exe.GetType("Brease1.Licensing.SignedLicenseVerifier"), App.Any, null,
                new object[] { new[] { TestKey.ToXmlString(false) }, new Func<DateTime>(() => new DateTime(2026, 1, 1)) }, null);
            var signature = Convert.FromBase64String(text.Substring(text.LastIndexOf('.') + 1));
            signature[0] ^= 1;
            byte[] badSignature = Encoding.ASCII.GetBytes(text.Substring(0, text.LastIndexOf('.') + 1) + Convert.ToBase64String(signature));
            foreach (var (file, reason) in new[] { (expired, "expired"), (badSignature, "signature is invalid") })
                Assert.Contains(reason, Assert.ThrowsAny<Exception>(() => Call(verifier, "Verify", file)).Message);
            Assert.NotNull(Call(verifier, "Verify", unknown));

            // A saved licence file that is not signed by a trusted key, or is damaged, is refused too.
            Directory.CreateDirectory(dir);
            try
            {
                foreach (var (file, reason) in new[] { (unknown, "not trusted"), (Encoding.ASCII.GetBytes("damaged"), "malformed") })
                {
                    File.WriteAllBytes(Path.Combine(dir, "active.cblic"), file);
                    Call(registration, "ReadExisting");
                    Assert.Null(App.Get<object>(registration, "Current"));
                    Assert.Contains(reason, App.Get<string>(registration, "StatusText"));
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void UnhandledError_IsWrittenToLogsFolder()
        {
            string logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            var before = Directory.Exists(logs) ? Directory.GetFiles(logs) : new string[0];
            try { throw new InvalidOperationException("licence test error"); }
            catch (Exception e) { Call(Program, "AddApplicationLog", e); }
            string log = Directory.GetFiles(logs).Except(before).Single();
            Assert.Contains("licence test error", File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
