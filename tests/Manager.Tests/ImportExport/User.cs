using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Manager.Tests.ImportExport
{
    /// <summary>
    /// The user at the keyboard while a command runs: types the next path into each file dialog and
    /// presses its Open or Save button, answers each other window that waits with Yes or OK (the
    /// window's text is kept in Said), and cancels a file dialog when no path is left.
    /// </summary>
    public sealed class User : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly Queue<string> paths;

        public List<string> Said { get; } = new List<string>();

        public User(params string[] paths)
        {
            this.paths = new Queue<string>(paths);
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    Answer(form);
            };
            timer.Start();
        }

        private static object Field(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return field.GetValue(owner);
            }
            return null;
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private void Answer(Form form)
        {
            // Mono shows a file dialog in a form of its own that knows the dialog as its owner.
            if (Field(form, "owner") is FileDialog dialog)
            {
                if (paths.Count == 0)
                {
                    form.Close();
                    return;
                }
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = paths.Dequeue();
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
                return;
            }

            Said.Add(Field(form, "msgbox_text") as string ?? string.Join(" ", All(form).OfType<Label>().Select(l => l.Text)));
            var yes = All(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes")
                      ?? All(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.Text.Replace("&", "") == "OK");
            if (yes != null)
                yes.PerformClick();
            else
                form.Close();
        }

        /// <summary>
        /// Lets the window work until the condition holds or ten seconds have passed.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
