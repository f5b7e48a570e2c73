/*
 * Holds the user's registration state in memory and drives license import. Create connects one
 * verifier, whose trusted keys come from embedded resources, to a store in Local AppData.
 * ReadExisting loads the stored grant. Show previews a chosen file, asks for confirmation, and
 * activates it while checking that the active license has not changed in the meantime.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Security;

namespace Brease1.Licensing
{
  internal sealed class DesktopRegistration
  {
    private readonly SignedLicenseVerifier verifier;
    private readonly SignedLicenseStore files;
    private readonly System.Func<System.DateTime> utcNow;
    private SignedGrant saved;
    internal string Status { get; private set; } = "No license installed.";
    internal DesktopRegistration(SignedLicenseVerifier verifier, SignedLicenseStore files, System.Func<System.DateTime> utcNow)
    {
      this.verifier = verifier;
      this.files = files;
      this.utcNow = utcNow;
    }
    /// <summary>
    /// The saved grant counts only while it is valid on the current UTC day, so a grant loaded
    /// earlier can lapse without a reload.
    /// </summary>
    internal SignedGrant Current { get { return saved != null && saved.ValidOn(utcNow().Date) ? saved : null; } }
    internal void ReadExisting()
    {
      try
      {
        var current = files.Load();
        // A reloaded grant with the same terms keeps the existing object, so only changed terms
        // replace it.
        if (current == null || !current.SameTerms(saved)) saved = current;
        Status = saved == null ? "No license installed." : "Valid";
      }
      catch (LicenseFileException error) { saved = null; Status = error.Message; }
      catch (System.Exception error) when (StorageError(error))
      {
        saved = null; Status = "The saved license could not be read.";
      }
    }
    /// <summary>
    /// Load already rejects expired files with an error Status, so the dates message appears only
    /// for a grant that lapsed after it was loaded.
    /// </summary>
    internal string StatusText { get { return Current != null ? "Valid" : saved == null ? Status : "Outside the license validity dates."; } }
    internal SignedGrant Preview(byte[] bytes) { return verifier.Verify(bytes); }
    internal void Activate(byte[] bytes, System.Action<SignedGrant> checkPrevious = null)
    {
      try
      {
        saved = files.Activate(bytes, checkPrevious);
        Status = "Valid";
      }
      catch (System.Exception error) when (StorageError(error))
      {
        // Storage failures become a LicenseFileException with a user message; license errors from
        // the store pass through unchanged.
        throw new LicenseFileException("Activation was not completed. C-BrEase could not save and verify the license in Local AppData.");
      }
    }
    private static bool StorageError(System.Exception e)
    {
      return e is IOException || e is System.UnauthorizedAccessException || e is SecurityException;
    }
  }

  internal static class SignedLicenseImport
  {
    internal static DesktopRegistration Create()
    {
      return Create(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "C-BrEase", "Licensing"));
    }
    internal static DesktopRegistration Create(string directory)
    {
      var utcNow = new System.Func<System.DateTime>(() => System.DateTime.UtcNow);
      var assembly = typeof(DesktopRegistration).Assembly;
      var keys = new System.Collections.Generic.List<string>();
      // Every resource whose name starts with CBrease.TrustedKeys. is read whole as the XML of one
      // key.
      foreach (var name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("CBrease.TrustedKeys.", System.StringComparison.Ordinal)))
        using (var reader = new StreamReader(assembly.GetManifestResourceStream(name))) keys.Add(reader.ReadToEnd());
      var verifier = new SignedLicenseVerifier(keys, utcNow);
      // The store verifies with the same dated check, so a stored file outside its dates makes
      // Load fail.
      return new DesktopRegistration(verifier, new SignedLicenseStore(directory, verifier.Verify), utcNow);
    }
    internal static bool Show(IWin32Window owner)
    {
      using (var dialog = new OpenFileDialog { Title = "Import C-BrEase license", Filter = "C-BrEase license (*.cblic)|*.cblic|All files (*.*)|*.*" })
      {
        if (dialog.ShowDialog(owner) != DialogResult.OK) return false;
        try
        {
          var bytes = SignedLicenseStore.ReadFile(dialog.FileName);
          var grant = Program.Registration.Preview(bytes);
          // The existing license is reread after the preview, so the warning and the later
          // comparison use what is on disk now.
          Program.Registration.ReadExisting();
          var previous = Program.Registration.Current;
          var warning = grant.ReplacementWarning(previous);
          var message = grant.Summary + "\n\n" + (warning.Length == 0 ? "" : warning + "\n\n")
                      + "Activate this license for your Windows account? It replaces your current license.";
          if (MessageBox.Show(owner, message, "Confirm signed license", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return false;
          Program.Registration.Activate(bytes, current =>
          {
            // current is the active license read under the store lock; activation aborts if it
            // differs from the one shown to the user, including a license that appeared or
            // disappeared.
            if (previous == null ? current != null : !previous.SameTerms(current))
              throw new LicenseFileException("The active license changed during confirmation. Review the replacement again.");
          });
          MessageBox.Show(owner, "Signed license saved and verified.", "Registration");
          return true;
        }
        catch (LicenseFileException error) { MessageBox.Show(owner, error.Message, "License import"); }
        catch (System.Exception error) when (error is IOException || error is System.UnauthorizedAccessException || error is SecurityException)
        { MessageBox.Show(owner, "C-BrEase could not read the selected file.", "License import"); }
        return false;
      }
    }
  }
}
