/*
 * Checks signed license files and turns them into immutable grants. A file is ASCII text in three
 * dot-separated parts: a trusted key id, base64 XML, and a base64 RSA SHA-256 PKCS#1 signature
 * over those XML bytes. Inspect checks the key and signature before it parses the XML under strict
 * attribute rules, and Verify adds the UTC date checks. SignedGrant then answers module, term and
 * replacement questions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Brease1.Licensing
{
  internal sealed class LicenseFileException: Exception
  {
    internal LicenseFileException(string message): base(message) {}
  }

  internal sealed class SignedGrant
  {
    /// <summary>
    /// Order matters: the name at index i belongs to Features bit 1 &lt;&lt; i, so Basic Charting
    /// is bit 1 and Field is bit 8.
    /// </summary>
    internal static readonly string[] ModuleNames = new[] { "Basic Charting", "Hydraulics", "Scour", "Field" };
    internal readonly Guid Id;
    internal readonly string Holder;
    internal readonly string Organization;
    internal readonly string Installations;
    internal readonly DateTime Issued;
    internal readonly DateTime? Expires;
    internal readonly int Features;
    internal readonly int Version;
    internal readonly Guid? PriorId;

    internal SignedGrant(Guid id, string holder, string organization, string installations,
      DateTime issued, DateTime? expires, int features, int version, Guid? priorId)
    {
      Id = id;
      Holder = holder;
      Organization = organization;
      Installations = installations;
      Issued = issued;
      Expires = expires;
      Features = features;
      Version = version;
      PriorId = priorId;
    }

    internal bool Basic { get { return (Features & 1) != 0; } }
    internal bool Hydraulics { get { return (Features & 2) != 0; } }
    internal bool Scour { get { return (Features & 4) != 0; } }
    internal bool Field { get { return (Features & 8) != 0; } }
    /// <summary>
    /// Lists the names whose bits are set, in ModuleNames order; for example, Features 6 (bits 2
    /// and 4) gives "Hydraulics, Scour", and 0 gives "None".
    /// </summary>
    internal string Modules
    {
      get
      {
        return Features == 0 ? "None"
          : string.Join(", ", ModuleNames.Where((name, index) => (Features & (1 << index)) != 0));
      }
    }
    internal string Summary
    {
      get
      {
        return "Licensed to: " + Holder
          + (Organization == null ? "" : Environment.NewLine + "Organization: " + Organization) + Environment.NewLine
          + "License ID: " + Id.ToString() + Environment.NewLine
          + "Term: " + (Expires.HasValue
               ? "Time-limited through " + Expires.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " (UTC)"
               : "Perpetual") + Environment.NewLine
          + "Authorized installations: " + (Installations ?? "Unspecified (schema 1)") + Environment.NewLine
          + "Authorized modules: " + Modules;
      }
    }
    /// <summary>
    /// True only when every signed field matches, so two grants read from the same file compare
    /// equal even as separate objects; null never matches.
    /// </summary>
    internal bool SameTerms(SignedGrant other)
    {
      return other != null && Id == other.Id && Version == other.Version && Holder == other.Holder
        && Organization == other.Organization && Installations == other.Installations
        && Issued == other.Issued && Expires == other.Expires && Features == other.Features
        && PriorId == other.PriorId;
    }
    internal string ReplacementWarning(SignedGrant previous)
    {
      if (previous == null) return "";
      // A module counts as removed when its bit is set in the previous mask and clear in this one:
      // a previous mask of 0xF and a new mask of 3 gives Scour and Field.
      var removed = ModuleNames.Where((name, index) => (previous.Features & ~Features & (1 << index)) != 0).ToArray();
      var warnings = new List<string>();
      if (removed.Length != 0) warnings.Add("Modules being removed: " + string.Join(", ", removed) + ".");
      // Warns when the new grant expires and the old one either never did or expired later; a
      // perpetual new grant never triggers this warning.
      if (Expires.HasValue && (!previous.Expires.HasValue || Expires.Value < previous.Expires.Value))
        warnings.Add(previous.Expires.HasValue ? "The expiration date will be earlier." : "Your perpetual license will become time-limited.");
      return string.Join(Environment.NewLine, warnings);
    }
    internal string StartupTermText(DateTime today, CultureInfo culture)
    {
      if (!Expires.HasValue) return "License: Perpetual";
      // Whole days from today to the expiry date: ten days away adds "Expires in 10 days.", one
      // day adds "Expires in 1 day.", and more than 30 days shows only the date line.
      var days = (Expires.Value - today.Date).Days;
      var text = "License: Expires " + Expires.Value.ToString("d MMM yyyy", culture) + " (UTC)";
      if (days > 30) return text;
      return text + Environment.NewLine + (days == 0 ? "Expires today." : "Expires in " + days + (days == 1 ? " day." : " days."));
    }

    /// <summary>
    /// Both ends are inclusive, so a grant issued and expiring on the same day is valid for that
    /// whole UTC day.
    /// </summary>
    internal bool ValidOn(DateTime utcDay)
    {
      return Issued <= utcDay.Date && (!Expires.HasValue || utcDay.Date <= Expires.Value);
    }
  }

  internal sealed class SignedLicenseVerifier
  {
    internal const string Product = "C-BrEase.Desktop";
    internal const int MaxBytes = 16 * 1024;
    private readonly Dictionary<string, RSAParameters> keys = new Dictionary<string, RSAParameters>();
    private readonly Func<DateTime> utcNow;

    internal SignedLicenseVerifier(IEnumerable<string> publicKeys, Func<DateTime> utcNow)
    {
      this.utcNow = utcNow;
      foreach (string xml in publicKeys)
      {
        using (var rsa = RSA.Create())
        {
          rsa.FromXmlString(xml);
          // Any key under 2048 bits stops construction, so no verifier exists with a short key; a
          // repeated key simply overwrites its own entry.
          if (rsa.KeySize < 2048) throw new InvalidDataException("Verification key is too small.");
          keys[KeyId(rsa)] = rsa.ExportParameters(false);
        }
      }
    }

    internal static string KeyId(RSA rsa)
    {
      // Lowercase hex of SHA-256 over the public key's XML form, 64 characters long, which is what
      // a license file puts before its first dot.
      using (var sha = SHA256.Create())
        return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(rsa.ToXmlString(false)))).Replace("-", "").ToLowerInvariant();
    }

    internal SignedGrant Verify(byte[] file)
    {
      var grant = Inspect(file);
      var today = utcNow().Date;
      // ValidOn also covers this case; testing it first gives a not-yet-issued file its own
      // message instead of the expiry one.
      if (today < grant.Issued) throw new LicenseFileException("This license has not reached its issue date (UTC).");
      if (!grant.ValidOn(today)) throw new LicenseFileException("This signed license has expired.");
      return grant;
    }
    internal SignedGrant Inspect(byte[] file)
    {
      if (file == null || file.Length == 0 || file.Length > MaxBytes) throw Malformed();
      try
      {
        // Trailing line breaks are trimmed, so a file saved with a final newline still splits
        // cleanly; base64 never contains a dot, so a well-formed file has exactly three parts.
        var parts = Encoding.ASCII.GetString(file).TrimEnd('\r', '\n').Split('.');
        if (parts.Length != 3) throw Malformed();
        RSAParameters parameters;
        if (!keys.TryGetValue(parts[0], out parameters))
          throw new LicenseFileException("The license signing key is not trusted by this version of C-BrEase.");
        var xmlBytes = Convert.FromBase64String(parts[1]);
        var signature = Convert.FromBase64String(parts[2]);
        using (var rsa = RSA.Create())
        {
          rsa.ImportParameters(parameters);
          // The signature is checked over the raw XML bytes before they are parsed, so unsigned
          // XML never reaches the parser.
          if (!rsa.VerifyData(xmlBytes, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            throw BadSignature();
        }
        XElement root;
        // Parsing forbids DTDs, resolves nothing external and caps the document at MaxBytes
        // characters.
        using (var input = new MemoryStream(xmlBytes))
        using (var reader = XmlReader.Create(input, new XmlReaderSettings
        {
          DtdProcessing = DtdProcessing.Prohibit,
          XmlResolver = null,
          MaxCharactersInDocument = MaxBytes
        })) root = XDocument.Load(reader).Root;
        if (root == null || root.Name != "license") throw Malformed();
        var schema = (string)root.Attribute("version");
        if (schema != "1" && schema != "2") throw new LicenseFileException("Unsupported signed license format version.");
        if ((string)root.Attribute("product") != Product) throw new LicenseFileException("This license is for a different product.");
        // The key attribute inside the signed XML must equal the key id in the header, which ties
        // the body to the key that signed it.
        if ((string)root.Attribute("key") != parts[0]) throw BadSignature();
        var holder = (string)root.Attribute("holder");
        Guid id;
        // The id must be a hyphenated GUID other than Guid.Empty; the holder must be 1 to 200
        // characters, not only whitespace, and free of control characters.
        if (!Guid.TryParseExact((string)root.Attribute("id"), "D", out id) || id == Guid.Empty
          || string.IsNullOrWhiteSpace(holder) || holder.Length > 200 || holder.Any(char.IsControl)) throw Malformed();
        var issued = Date((string)root.Attribute("issued"));
        var perpetualText = (string)root.Attribute("perpetual");
        if (perpetualText != "true" && perpetualText != "false") throw Malformed();
        bool perpetual = perpetualText == "true";
        // Exactly one of perpetual="true" and an expires attribute must hold, so a perpetual grant
        // with a date, or a fixed-term grant without one, is malformed.
        if (perpetual == (root.Attribute("expires") != null)) throw Malformed();
        DateTime? expires = perpetual ? (DateTime?)null : Date((string)root.Attribute("expires"));
        int featureValue;
        // NumberStyles.None rejects signs, spaces and separators, so features is a plain
        // non-negative integer; the root must also have no text or child elements, and expiry may
        // not come before issue.
        if (!int.TryParse((string)root.Attribute("features"), NumberStyles.None, CultureInfo.InvariantCulture, out featureValue)
          || featureValue > 0xF || root.HasElements || root.Value.Length != 0 || (expires.HasValue && expires.Value < issued)) throw Malformed();
        var allowed = new HashSet<XName> { "version", "id", "product", "key", "holder", "issued", "perpetual", "features", "expires" };
        string organization = null, installations = null;
        Guid? prior = null;
        // Only schema 2 admits organization, installations and priorId; installations is required
        // there because ValidQuantity rejects null, while the other two stay optional.
        if (schema == "2")
        {
          allowed.UnionWith(new[] { XName.Get("organization"), XName.Get("installations"), XName.Get("priorId") });
          organization = (string)root.Attribute("organization");
          if (organization != null && (string.IsNullOrWhiteSpace(organization) || organization.Length > 200
            || organization.Any(char.IsControl))) throw Malformed();
          installations = (string)root.Attribute("installations");
          if (!ValidQuantity(installations)) throw Malformed();
          if (root.Attribute("priorId") != null)
          {
            Guid priorId;
            if (!Guid.TryParseExact((string)root.Attribute("priorId"), "D", out priorId) || priorId == Guid.Empty || priorId == id)
              throw Malformed();
            prior = priorId;
          }
        }
        // Any attribute outside the allowed set rejects the file, so a schema 1 file that carries
        // schema 2 attributes fails here.
        if (root.Attributes().Any(a => !allowed.Contains(a.Name))) throw Malformed();
        return new SignedGrant(id, holder, organization, installations, issued, expires, featureValue,
          schema == "1" ? 1 : 2, prior);
      }
      catch (FormatException) { throw Malformed(); }
      catch (XmlException) { throw Malformed(); }
      catch (CryptographicException) { throw BadSignature(); }
    }
    /// <summary>
    /// Accepts "Unlimited" or a positive decimal with no leading zero: "25" passes, while "0",
    /// "025", "" and null fail.
    /// </summary>
    internal static bool ValidQuantity(string text)
    {
      return text == "Unlimited" || (!string.IsNullOrEmpty(text) && text[0] != '0' && text.All(c => c >= '0' && c <= '9'));
    }
    private static DateTime Date(string value)
    {
      DateTime parsed;
      if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
        throw Malformed();
      return parsed;
    }
    private static LicenseFileException Malformed() { return new LicenseFileException("The signed license file is malformed."); }
    private static LicenseFileException BadSignature()
    { return new LicenseFileException("The digital signature is invalid. Request the original license file."); }
  }
}
