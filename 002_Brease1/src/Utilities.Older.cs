using Brease1;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Brease1
{
    public static class Utilities
    {
        static Assembly _assembly;

        // https://stackoverflow.com/a/13558918/6450050
        static Utilities()
        {
            _assembly = Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Gets a new guid that is suitable for use with a png image.
        /// </summary>
        /// <value>A guid filename compatible with an image file.</value>
        public static string NewImageFile
        {
            get { return Guid.NewGuid().ToString() + ".png"; }
        }

        /// <summary>
        /// Safely deletes a specified file.
        /// </summary>
        /// <param name="filename">The filename that is to be deleted.</param>
        public static void SafeDelete(string filename)
        {
            // A missing file makes Open throw FileNotFoundException, which is an IOException, so
            // it counts as locked and nothing is deleted.
            FileInfo info = new FileInfo(filename);

            FileStream stream = null;
            bool isLocked = false;

            // Based on: https://stackoverflow.com/questions/876473/
            // how-to-check-if-a-file-is-in-use

            try
            {
                // FileShare.None makes the open fail when any other handle holds the file, which
                // is how "in use" is detected.
                stream = info.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                isLocked = true;
            }
            finally
            {
                // The probe handle must be closed before deleting, or File.Delete would fail on
                // this process's own lock.
                if (stream != null)
                    stream.Close();
            }

            if (!isLocked)
            {
                // The file can still be opened by another process between the check and this call,
                // so Delete may still throw.
                File.Delete(filename);
            }
        }

        /// <summary>
        /// Converts an image that is stored in the executing assembly resources 
        /// into a bitmap image.
        /// </summary>
        /// <param name="filename">
        /// The filename (assuming it is in the "Images" folder).
        /// </param>
        /// <returns>
        /// A bitmap image of the requested resource or a 1-by-1 image if
        /// the resource does not exist.
        /// </returns>
        public static Bitmap BitmapFromResource(string filename)
        {
            // Resource names are the default namespace plus folder path joined by dots, e.g.
            // "Brease1.Images.arrow.png".
            Stream stream = _assembly.GetManifestResourceStream("Brease1.Images." + filename);
            if (stream != null)
                return new Bitmap(stream);
            else
                return new Bitmap(1, 1);
        }
    }
}
