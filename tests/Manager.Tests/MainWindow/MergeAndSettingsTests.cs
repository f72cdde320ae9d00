/*
 * Drives the merge dialog and the settings control on their own, without the main window. Private
 * fields are read and private click handlers invoked through reflection. A DialogCloser is started
 * first and closes each modal form that appears, so a message box from a handler never blocks the
 * test. The merge tests check the dialog's MergeSucceded flag and its MergedTVD result after one
 * click. The language test checks that a chosen language reaches the ini file and resolves to a
 * catalogue language whose status captions are not empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using InterLayer.Common.Statuses;
using Manager.AppUtility;
using Manager.Controls;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// Answers the message boxes a command shows while it runs (their owner loop ticks this timer).
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop. A modal dialog runs its own
        /// loop and keeps pumping messages, so the tick still runs while ShowDialog is blocking the
        /// test's call.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        public DialogCloser()
        {
            timer.Tick += (s, e) =>
            {
                // The modal forms are copied into a list first, because closing a form changes
                // Application.OpenForms while it would still be enumerated.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    form.Close();
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class MergeAndSettingsTests
    {
        /// <summary>
        /// Reads a non-public instance field by its name. If the field is renamed, GetField returns
        /// null and this line throws, so the test fails here.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void MergingTwoProjectsGivesANewUnsavedProjectWithTheirObjects()
        {
            string master = ImportExport.MainWindow.CopyDemoFile(), target = ImportExport.MainWindow.CopyDemoFile();
            // The master file's object ids are read before the merge, so they can be looked for
            // again in the merged project.
            var ids = new ListTreeViewData(new ZipFileInfo(new FileInfo(master))).Select(x => x.Id).ToList();

            using (new DialogCloser())
            using (var form = new MergeFilesForm())
            {
                Field<ButtonEdit>(form, "txtMasterFile").EditValue = master;
                Field<ButtonEdit>(form, "txtTargetFile").EditValue = target;
                // The private handler is invoked the way the button's click would call it, with a
                // null sender, so the merge runs on this thread before the asserts.
                typeof(MergeFilesForm).GetMethod("btnMerge_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.True(form.MergeSucceded);
                // Each id of the master must be among the merged project's ids. Extra ids coming
                // from the target are allowed.
                Assert.Subset(new HashSet<string>(form.MergedTVD.Select(x => x.Id)), new HashSet<string>(ids));
                // The merged project is backed by a file of its own, neither of the two input
                // paths.
                Assert.DoesNotContain(form.MergedTVD.FileArchiveInfo.FileInfo.FullName, new[] { master, target });
            }
        }

        [Fact]
        public void MergingNeedsBothFiles()
        {
            using (new DialogCloser())
            using (var form = new MergeFilesForm())
            {
                Field<ButtonEdit>(form, "txtMasterFile").EditValue = ImportExport.MainWindow.CopyDemoFile();
                // Only the master box is filled, so the click must stop without merging. Any
                // message box it shows is closed by the DialogCloser.
                typeof(MergeFilesForm).GetMethod("btnMerge_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.False(form.MergeSucceded);
                Assert.Null(form.MergedTVD);
            }
        }

        [Fact]
        public void ALanguageChosenInTheSettingsIsTheNextStartsButOpeningThemStoresNone()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // The stored language is read first so it can be written back at the end.
            var ini = new IniFile(Constants.ApplicationDataFolder + @"\Program.ini");
            string before = ini.Read("Language");
            // A first start: no language stored, the program in English.
            ini.Write("Language", null);
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            using (new DialogCloser())
            using (var host = new Form())
            using (var settings = new SettingsControl())
            {
                host.Controls.Add(settings);
                host.Show();
                // One pass of the message queue lets the control's load handlers run. A language
                // would be stored at this point if opening the settings stored one.
                Application.DoEvents();
                // Opening the settings stores no language (and asks for no restart).
                Assert.Null(ini.Read("Language"));
                var languages = Field<RadioGroup>(settings, "radioGroupLanguages");
                var french = languages.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>()
                    .Select(i => (CultureInfo)i.Value).Single(c => c.Name == "fr-FR");

                // Setting EditValue raises the group's change handling just as a click would. The
                // choice must reach the ini at once.
                languages.EditValue = french;

                Assert.Equal("fr-FR", ini.Read("Language"));
                // The next start takes the catalogue's language of the stored one (else English), whose
                // status captions each status's reserved word looks up, falling back where it has no translation.
                var language = InterlayerUtils.GetInterlayerLanguage(new CultureInfo(ini.Read("Language")), null);
                Assert.Equal("fr-FR", language.LanguageCode);
                Assert.False(string.IsNullOrEmpty(new GeneralStatusWraper(GeneralStatus.NotEvaluated).GetCaption(language)));
            }
            ini.Write("Language", before ?? "");
        }
    }
}
