using System;
using System.IO;
using System.Reflection;
using Brease1;

namespace Brease.Tests
{
    /// <summary>What the program tests share: the sample opened as File > Open does, and access to
    /// the forms' private controls and handlers.</summary>
    internal static class App
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly string Sample = LoaderTests.Sample;

        /// <summary>A copy of the sample in a new temporary file, so saving never touches the original.</summary>
        internal static string SampleCopy()
        {
            string file = Path.Combine(Path.GetTempPath(), "brease_" + Guid.NewGuid().ToString("N") + ".cbz");
            File.Copy(Sample, file);
            return file;
        }

        /// <summary>Opens the file as File > Open does: the reader, then the tabs are filled.</summary>
        internal static FormGeneral Open(string file, bool show = true)
        {
            var form = new FormGeneral { SuppressReadErrorDialogs = true };
            if (show) form.Show();
            form.ReadInCbzFile(file);
            form.LoadValuesToForm();
            return form;
        }

        internal static FormGeneral OpenSample(bool show = true) => Open(SampleCopy(), show);

        /// <summary>A field or property, public or not, declared on the object's class or a base.</summary>
        internal static T Get<T>(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
                var p = t.GetProperty(name, Any);
                if (p != null) return (T)p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        internal static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>Runs a control's event handler as a click does.</summary>
        internal static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);
    }
}
