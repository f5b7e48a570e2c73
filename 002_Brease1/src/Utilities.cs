/*
 * Helpers for temporary and embedded images: a random .png file name, a delete that leaves in
 * place any file held open elsewhere, and bitmap loading from the assembly's Brease1.Images
 * resources.
 */
using System;
using System.Reflection;
using System.IO;

namespace Brease1
{
  public static class Utilities
  {
    static Utilities()
    {
      _assembly = Assembly.GetExecutingAssembly();
    }
    /// <summary>
    /// Returns a filename that can be used for saving images temporarily.
    /// </summary>
    public static string NewImageFile
    {
      get { return Guid.NewGuid().ToString() + ".png"; }
    }

    public static void SafeDelete(string filename)
    {
      var fileInfo = new FileInfo(filename);
      FileStream stream = null;
      bool inUse = false;
      try
      {
        // Opening with FileShare.None throws IOException while another handle is open, and a
        // missing file throws FileNotFoundException, which is also an IOException, so neither case
        // deletes anything.
        stream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
      }
      catch (IOException)
      {
        inUse = true;
      }
      finally
      {
        stream?.Close();
      }

      if (!inUse)
        File.Delete(filename);
    }

    public static System.Drawing.Bitmap BitmapFromResource(string filename)
    {
      Stream stream = _assembly.GetManifestResourceStream("Brease1.Images." + filename);
      if (stream != null)
        return new System.Drawing.Bitmap(stream);
      // An absent resource yields a 1x1 bitmap instead of null.
      return new System.Drawing.Bitmap(1, 1);
    }

    #region private
    private static Assembly _assembly = null;
    #endregion
  }
}
