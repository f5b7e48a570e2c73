using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

        /// <summary>Saves the project to a new temporary file (no message box) and opens that file in a
        /// new form, which must read it without an error.</summary>
        internal static FormGeneral SaveAndOpen(FormGeneral form)
        {
            FormGeneral.BreaseFile = Path.GetTempFileName();
            form.TimerAutoSaveOn = true;
            form.WriteCbzFile();
            form.Dispose();
            var reopened = Open(FormGeneral.BreaseFile);
            Xunit.Assert.Empty(reopened.ReadErrorMessages);
            return reopened;
        }

        /// <summary>Saves the project and reads the file back, both where the decimal separator is a
        /// comma.</summary>
        internal static FormGeneral SaveAndReadWithDecimalComma(FormGeneral form)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                FormGeneral.BreaseFile = Path.GetTempFileName();
                form.TimerAutoSaveOn = true;
                form.WriteCbzFile();
                return Read(FormGeneral.BreaseFile);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        /// <summary>The form's reader alone, without filling the tabs.</summary>
        internal static FormGeneral Read(string file)
        {
            var form = new FormGeneral { SuppressReadErrorDialogs = true };
            form.ReadInCbzFile(file);
            return form;
        }

        /// <summary>Runs open(), which shows a modal dialog; every 200 ms tick() drives the dialog
        /// until it returns true.</summary>
        internal static void WithDialog(Action open, Func<bool> tick)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => { timer.Stop(); if (!tick()) timer.Start(); };
            timer.Start();
            open();
            timer.Stop();
        }

        /// <summary>Runs open(); the first message box it shows is answered with the given result and
        /// its caption and text returned.</summary>
        internal static string AnswerMessageBox(Action open, DialogResult answer)
        {
            string text = null;
            WithDialog(open, () =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                if (box == null) return false;
                text = box.Text + ": " + Get<string>(box, "msgbox_text");
                box.DialogResult = answer;
                return true;
            });
            return text;
        }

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
