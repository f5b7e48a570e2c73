/*
 * Keeps the active license file in one directory and replaces it in a way that lets an interrupted
 * change be rolled back. Every read or write runs under an exclusive lock file and first calls
 * Recover, which restores previous.cblic over active.cblic if an earlier activation stopped
 * midway.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Brease1.Licensing
{
  internal sealed class SignedLicenseStore
  {
    private readonly string directory;
    private readonly Func<byte[], SignedGrant> verify;
    private string Active { get { return Path.Combine(directory, "active.cblic"); } }
    private string Previous { get { return Path.Combine(directory, "previous.cblic"); } }
    private string Staging { get { return Path.Combine(directory, "incoming.tmp"); } }

    internal SignedLicenseStore(string directory, Func<byte[], SignedGrant> verify)
    {
      this.directory = directory;
      this.verify = verify;
    }

    internal static byte[] ReadFile(string path)
    {
      using (var stream = File.OpenRead(path))
      using (var reader = new BinaryReader(stream))
      {
        if (stream.Length > SignedLicenseVerifier.MaxBytes) throw new LicenseFileException("The license file is too large.");
        return reader.ReadBytes((int)stream.Length);
      }
    }
    private FileStream Lock()
    {
      // Attempts 0 to 14 swallow IOException and wait 50 ms; the sixteenth failure propagates, so
      // a held lock gives up after about three quarters of a second.
      for (int attempt = 0; ; attempt++)
      {
        try
        {
          string path = Path.Combine(directory, "registration.lock");
          if (File.Exists(path)) return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
          return File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        }
        catch (IOException) when (attempt < 15) { System.Threading.Thread.Sleep(50); }
      }
    }
    private void Recover()
    {
      // previous.cblic exists only between a replace and its confirmation, so finding it means the
      // old license must be restored.
      if (!File.Exists(Previous)) return;
      if (File.Exists(Active)) File.Replace(Previous, Active, null); else File.Move(Previous, Active);
    }
    internal SignedGrant Load()
    {
      if (!Directory.Exists(directory)) return null;
      using (Lock())
      {
        Recover();
        try { return verify(ReadFile(Active)); }
        catch (FileNotFoundException) { return null; }
      }
    }
    internal SignedGrant Activate(byte[] candidate, Action<SignedGrant> checkPrevious = null)
    {
      // The candidate is verified before the directory or any file is touched.
      verify(candidate);
      Directory.CreateDirectory(directory);
      using (Lock())
      {
        Recover();
        if (checkPrevious != null)
        {
          SignedGrant current = null;
          // An active file that is absent or no longer valid is handed to checkPrevious as null.
          try { current = verify(ReadFile(Active)); } catch (FileNotFoundException) { } catch (LicenseFileException) { }
          checkPrevious(current);
        }
        using (var fs = new FileStream(Staging, FileMode.Create, FileAccess.Write, FileShare.None))
        {
          fs.Write(candidate, 0, candidate.Length);
          // Flush(true) forces the bytes to disk before the staging file takes the active name.
          fs.Flush(true);
        }
        bool replaced = File.Exists(Active);
        if (replaced) File.Replace(Staging, Active, Previous); else File.Move(Staging, Active);
        try
        {
          var verified = ReadFile(Active);
          // The installed file is read back, compared byte for byte and verified again, and only
          // then is the old copy dropped; any failure restores the old copy or removes the new
          // file before rethrowing.
          if (!candidate.SequenceEqual(verified)) throw new IOException();
          var grant = verify(verified);
          if (replaced) File.Delete(Previous);
          return grant;
        }
        catch { if (replaced) Recover(); else File.Delete(Active); throw; }
      }
    }
  }
}
