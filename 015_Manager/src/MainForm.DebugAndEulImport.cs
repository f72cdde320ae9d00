/*
 * Adds a debug-only ribbon page to the main form and handles several import paths that turn
 * instrument export files into SolreRel databases. The debug buttons either rework the data of the
 * active MDI child, which they cast to BaseBrowser, or rewrite files in a chosen folder into
 * renamed copies. Each import follows the same steps. A file is chosen, the SDK aggregator
 * translates it into a file, SolrerelParser.OpenSolrerel loads that file, and the header region
 * and name are set. The result then opens in a new MDI window through AddNewMDIAndOpen and is
 * marked dirty. ImportFromEUL takes the translation step as a delegate, and OpenPATLinkExportFile
 * matches that delegate's signature.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Common;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using InterLayer.BaseClasses.Regions;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Database.Parser;
using Manager.Forms;
using Manager.Util;
using Manager.WindowsComponents;
using IxvoTro.StructureTranslator.SdkAggregator;
using ResourceDealer.Properties;
using ApplicationSettings = Manager.AppUtility.ApplicationSettings;

namespace Manager
{
    /// <summary>
    ///     Main application form.
    /// </summary>
    public partial class MainForm : RibbonForm
    {
        #region Methods

        #region DEBUG MODE


        /// <summary>
        /// Initiation for debug mode components
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void InitializeDebugComponent()
        {
            // Because of Conditional("DEBUG"), calls to this method are compiled away in other
            // builds, so the page exists only in DEBUG builds.
            var rpDebug = new DevExpress.XtraBars.Ribbon.RibbonPage();
            // Name and Tag are assigned again before the page is added, and the later Name
            // "debugRibbonPage" is the one that stays.
            rpDebug.Name = "DebugRibbonPage";
            rpDebug.Tag = "Debug";


            // Each button gets its click handler here, but a button only shows once its link is
            // added to rpgDatabase below.
            var btSaveDemo = new BarButtonItem()
            {
                Description = "Save file as Demo file",
                Hint = "",
                Name = "SaveDemo",
                Caption = "Save Demo File"
            };
            btSaveDemo.ItemClick += saveDemoFile_ItemClick;


            var btRunReportExporter = new BarButtonItem()
            {
                Description = "Run export report",
                Hint = "",
                Name = "Run",
                Caption = "Run"
            };
            btRunReportExporter.ItemClick += RunReportExporter_ItemClick;

            var btSaveNewIDs = new BarButtonItem()
            {
                Description = "Save file with new IDs",
                Hint = "",
                Name = "SaveNewIDs",
                Caption = "Save new IDs File"
            };
            btSaveNewIDs.ItemClick += saveFilewithNewIdse_ItemClick;

            var btAddChangetimeParameter = new BarButtonItem()
            {
                Description = "Add Change time parameter",
                Hint = "",
                Name = "changeTimeParameter",
                Caption = "Add change time parameter"
            };
            btAddChangetimeParameter.ItemClick += addChecheTimeParameter_ItemClick;

            var btRepairParameters = new BarButtonItem()
            {
                Description = "repairParameters",
                Hint = "",
                Name = "repairParameters",
                Caption = "Repair Parameters"
            };
            btRepairParameters.ItemClick += repairParameters_ItemClick;

            var btShowItemNumber = new BarButtonItem()
            {
                Description = "showItemNumber",
                Hint = "",
                Name = "showItemNumber",
                Caption = "Show Item Number"
            };
            btShowItemNumber.ItemClick += showItemNumber_ItemClick;

            // The group gets five links; the page shows only this one group.
            var rpgDatabase = new RibbonPageGroup();
            rpgDatabase.Name = "Database";
            rpgDatabase.Text = "Database";
            rpgDatabase.ItemLinks.Add(btSaveDemo);
            rpgDatabase.ItemLinks.Add(btRunReportExporter);
            rpgDatabase.ItemLinks.Add(btSaveNewIDs);
            rpgDatabase.ItemLinks.Add(btAddChangetimeParameter);
            rpgDatabase.ItemLinks.Add(btRepairParameters);

            rpDebug.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgDatabase });
            rpDebug.Name = "debugRibbonPage";
            rpDebug.Tag = "Debug";
            rpDebug.Text = "Debug";
            // This uses the ribbonControl field, so the method must run after that control has
            // been created.
            ribbonControl.Pages.Add(rpDebug);
        }

        /// <summary>
        /// Casts ActiveMdiChild to BaseBrowser, so a different kind of active child throws
        /// InvalidCastException, and having no child open throws NullReferenceException.
        /// </summary>
        private void repairParameters_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Takes the top-level elements of the browser's XML data as a list, so the loop works
            // on a snapshot of the children.
            var structureObjects = ((BaseBrowser)ActiveMdiChild).DatasourceTv.XDataSource.XData.Elements().ToList();
            foreach (var stro in structureObjects)
            {
                // Descendants finds measurement parameters at any depth below each top-level
                // object, not only direct children.
                var parameters = stro.Descendants(MStructure.MeasurementParameter.StringValue).ToList();
                foreach (var parameter in parameters)
                {
                    var parameterValue = parameter.Element(MStructure.Value.StringValue);
                    // The stored text is parsed into a StoredValue. Only values it reports as
                    // float are written back, in the form StoredValue.ToString renders; all other
                    // values keep their text.
                    var value = new StoredValue(parameterValue.Value);
                    if(value.IsFloat)
                    {
                        parameterValue.Value = value.ToString();
                    }
                }
            }
        }

        private void addChecheTimeParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stays empty unless the dialog returns OK, so the loop below then has nothing to do.
            List<string> atmpFiles = new List<string>(); ;
            using (DevExpress.XtraEditors.XtraFolderBrowserDialog dialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog())
            {
                dialog.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
                // On cancel the list stays empty, so no templates are touched.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the top level of the chosen folder is searched. EndsWith is
                    // case-sensitive here, so a file named "A.ATMPX" is skipped.
                    atmpFiles = Directory.GetFiles(dialog.SelectedPath)
                        .Where(x => x.EndsWith(".atmpx")).ToList();
                }
            }

            // The copies are written to the same folder with names that still end in .atmpx, so a
            // second run over that folder also picks up earlier "copy_" files.
            foreach (var tmp in atmpFiles)
            {
                var template = new AutotestTemplate(tmp);
                foreach (var structureObject in template.XDoc.Descendants(MStructure.Measurement.StringValue))
                {
                    // A measurement gets the new parameter only when some parameter below it has
                    // the Id "127". A match adds one element to its MeasurementParameters child,
                    // however many parameters match.
                    if (structureObject.Descendants(MStructure.MeasurementParameter.StringValue).Any(x => x.Attribute(MStructure.Id.StringValue).Value.Equals("127")))
                    {
                        structureObject.Element(MStructure.MeasurementParameters.StringValue).Add(createChangeTimePaameter());
                    }
                }
                // Folder and name are read before FileInfo is replaced, because the new path is
                // built from them.
                var directoryName = template.FileArchiveInfo.FileInfo.DirectoryName;
                var fileName = template.FileArchiveInfo.FileInfo.Name;
                // Points the template's archive info at "copy_" plus the original name in the same
                // folder, for example "copy_a.atmpx", and saves it there.
                template.FileArchiveInfo.FileInfo = new FileInfo(Path.Combine(directoryName, "copy_" + fileName));
                template.Save();
            }
        }

        /// <summary>
        /// Returns a fresh MeasurementParameter element with Id attribute 290 and a Value child
        /// holding "5 s", using the element names from MStructure.
        /// </summary>
        private XElement createChangeTimePaameter()
        {


            return new XElement(MStructure.MeasurementParameter.StringValue, new XAttribute(MStructure.Id.StringValue, 290),new XElement(MStructure.Value.StringValue,"5 s"));
        }

        /// <summary>
        /// The bool that RunReportExporter returns is ignored here.
        /// </summary>
        private void RunReportExporter_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunReportExporter();
        }

        private void showItemNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            // DatasourceTv is enumerated once per OfType call, which gives four separate counts by
            // node type.
            var list = ((BaseBrowser)ActiveMdiChild).DatasourceTv;
            // The message lists the counts of structure objects, measurements, inspections and
            // custom inspections, one per line.
            WindowsComponents.Prompt.ShowMessageBoxInfo($"V vaši strukturi je {list.OfType<TVDStructureObject>().Count()} strukturnih objektov\r\n" +
                $"{list.OfType<TVDMeasurement>().Count()} meritev\r\n" +
                $"{list.OfType<TVDInspection>().Count()} inspectionov\r\n" +
                $"{list.OfType<TVDCustomInspection>().Count()} custom inspectionov");
        }

        /// <summary>
        /// Same cast as the other debug handlers; the work is done entirely by the data source's
        /// SaveDemoFile.
        /// </summary>
        private void saveDemoFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((BaseBrowser)ActiveMdiChild).DatasourceTv.SaveDemoFile();
        }

        /// <summary>
        /// Writes a copy of every .solrerel under the chosen folder and its subfolders, with all
        /// structure object IDs replaced. The copy goes next to the source, so "a.solrerel" becomes
        /// "a_newIDs.solrerel".
        /// </summary>
        private void saveFilewithNewIdse_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The result is kept outside the using block, so it can still be checked after the
            // dialog is disposed.
            DialogResult dialogResult = DialogResult.None;
            string[] destFile;
            using (DevExpress.XtraEditors.XtraFolderBrowserDialog dialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog())
            {
                dialog.DialogStyle = DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle.Wide;
                dialogResult = dialog.ShowDialog();
                // SearchOption.AllDirectories includes every subfolder. On cancel an empty array
                // is used, so the later loop has nothing to iterate.
                destFile = dialogResult == DialogResult.OK ? Directory.GetFiles(dialog.SelectedPath, "*.solrerel", SearchOption.AllDirectories) : new string[0];
            }
            if (dialogResult == DialogResult.OK)
            {

                foreach (var src in destFile)
                {
                    // Each file is loaded into its own ListTreeViewData, so a failure in one file
                    // stops the loop before later files are processed.
                    var tvd = new ListTreeViewData(new ZipFileInfo(new FileInfo(src)));
                    generateNewIDs(tvd);
                    // The path is changed after the IDs are replaced but before Save, so the
                    // source file itself is never written.
                    tvd.FileArchiveInfo.FileInfo = new FileInfo(Path.Combine(tvd.FileArchiveInfo.FileInfo.DirectoryName, MFile.NameWithouExtension(tvd.FileArchiveInfo.FileInfo) + "_newIDs" + tvd.FileArchiveInfo.FileInfo.Extension));
                    tvd.Save();
                }
            }
        }

        /// <summary>
        /// Replaces each structure object's Id with a new unique key and points ParentID at the
        /// parent's new key. Only TVDStructureObject nodes are touched, in enumeration order.
        /// </summary>
        private void generateNewIDs(ListTreeViewData nodes)
        {
            var ids = new Dictionary<string, string>();
            string parrentId = "";
            // A parent must come before its children in this order, otherwise ids[node.ParentID]
            // throws KeyNotFoundException. For example, A (Id 1, ParentID -1) gets key X and the
            // map becomes {1: X}; B (Id 2, ParentID 1) then gets Y with ParentID X.
            foreach (TVDStructureObject node in nodes.Where(x => x is TVDStructureObject))
            {

                // Despite its name, this holds the current node's old Id; it becomes the map key
                // used by that node's children.
                parrentId = node.Id;
                node.Id = DatabaseUtils.GetUniqueKey();
                // Dictionary.Add throws ArgumentException if two nodes share the same old Id.
                ids.Add(parrentId, node.Id);

                // "-1" marks a root node, which has no parent to remap.
                if (node.ParentID != "-1")
                    node.ParentID = ids[node.ParentID];
            }
        }

        /// <summary>
        /// Returns a deep copy with new unique keys in the Id attributes of the root and of every
        /// StructureObject, Function and Autotest descendant. Other attributes that hold old IDs
        /// keep their values.
        /// </summary>
        private XElement generateNewIDs(XElement xElement, int i)
        {
            // The copy constructor makes a deep copy, so the element passed in is left unchanged.
            XElement clone = new XElement(xElement);
            if (clone.Attribute("Id") != null)
                clone.SetAttributeValue("Id", DatabaseUtils.GetUniqueKey());
            // The name comes from the original element plus the suffix, for example "Pump" with i
            // = 2 becomes "Pump - 2". SetElementValue creates a Name child if none exists.
            clone.SetElementValue("Name", (string)xElement.Element("Name") + " - " + i.ToString());
            foreach (XElement el in clone.Descendants(MStructure.StructureObject.StringValue))
            {
                if (el.Attribute("Id") != null)
                    el.Attribute("Id").SetValue(DatabaseUtils.GetUniqueKey());
            }
            foreach (XElement el in clone.Descendants("Function"))
            {
                if (el.Attribute("Id") != null)
                    el.Attribute("Id").SetValue(DatabaseUtils.GetUniqueKey());
            }
            foreach (XElement el in clone.Descendants("Autotest"))
            {
                if (el.Attribute("Id") != null)
                    el.Attribute("Id").SetValue(DatabaseUtils.GetUniqueKey());
            }
            return clone;
        }

        /// <summary>
        /// Starts ReportExporter.exe with fixed arguments and waits for it to finish. It returns
        /// false only if setting up, starting or waiting throws; the exporter's exit code is not
        /// read.
        /// </summary>
        public bool RunReportExporter()
        {
            string softwareFolder = @"D:\MESManager\trunk\Source\Application\Testing\ReportExporter\bin\Debug";
            // The interpolation "{41}" produces the literal text 41 in the argument string.
            var commands = $"Create -solrerel E:\\brisi\\reportExp\\ReferencneSolrerelDatoteke\\Installations_EU_ref.solrerel -out E:\\brisi\\reportExp -id {41} -guid P5f8da9fff21342b195f7f4dab4e7a29f";
            Process myProcess = new Process();

            try
            {

                ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(softwareFolder, "ReportExporter.exe"));
                myProcess.StartInfo = startInfo;

                // CreateNoWindow only takes effect when UseShellExecute is false, which also lets
                // the executable start directly.
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = false;
                startInfo.Arguments = commands;

                try
                {
                    // Any running ReportExporter instance is ended first, so only the new run is
                    // active.
                    foreach (var single_process in Process.GetProcesses())
                    {
                        if (single_process.ProcessName == "ReportExporter")
                        {
                            single_process.Kill();
                        }
                    }
                }
                catch
                {
                }

                // Errors from killing processes, such as access denied or a process that has
                // already exited, are swallowed above, so the launch still goes ahead.
                myProcess.Start();
                // This blocks the calling thread, here the UI thread, until the exporter exits.
                myProcess.WaitForExit();
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// Converts a chosen .padf into a .solrerel. Any failure is reported to the user with a
        /// message box instead of being thrown.
        /// </summary>
        private void btnFileFixer_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string path = "";
                using (XtraOpenFileDialog openFileDialog = new XtraOpenFileDialog())
                {
                    // With "padf" filled in, the filter reads "file (padf)|*.padf".
                    openFileDialog.Filter = string.Format("file ({0})|*.{0}", "padf");

                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        // Cancelling returns before any file is written or any message is shown.
                        return;
                    }
                    path = openFileDialog.FileName;
                }

                // FixPadf logs and rethrows, so its errors reach the catch below and show the
                // error message box.
                FixPadf(path);
                System.Windows.Forms.MessageBox.Show("Narejeno");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                System.Windows.Forms.MessageBox.Show("med zapisovanjem je prišlo do napake");
            }
        }


        /// <summary>
        /// Packs a raw .padf file into a new zip archive as the entry "DataSource.padf" and stores
        /// it at the same path with a .solrerel extension. For example, "C:\d\x.padf" becomes
        /// "C:\d\x.solrerel". FileMode.Create overwrites an existing .solrerel of that name. The
        /// exception is logged and then rethrown so the caller can report it.
        /// </summary>
        public void FixPadf(string path)
        {

            // Path.GetDirectoryName plus the stem keeps the copy in the source folder.
            string destName = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".solrerel");
            try
            {

                // ZipArchive takes ownership of the FileStream and closes it when the archive is
                // disposed, which is what lets the file be reopened below.
                using (ZipArchive archive = new ZipArchive(new FileStream(destName, FileMode.Create), ZipArchiveMode.Create))
                {
                    using (Stream stream = archive.CreateEntryWithStandardizedPath("DataSource.padf").Open())
                    using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        // The .padf bytes are copied into the entry unchanged.
                        fileStream.CopyTo(stream);
                    }
                }

                // The archive is read back only once it is complete and its file closed.
                var newStoredPadf = new ListTreeViewData(new ZipFileInfo(new FileInfo(destName)));
                // The archive is loaded as ListTreeViewData and saved again through that class.
                newStoredPadf.Save();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }

        }


        /// <summary>
        /// Reads the whole file into one array sized from the file's length.
        /// </summary>
        public static byte[] ReadFile(string filePath)
        {
            byte[] buffer;
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                // For files over int.MaxValue bytes the cast wraps to a negative number, and the
                // array allocation then throws.
                int totalBytes = (int)fileStream.Length;
                buffer = new byte[totalBytes];
                int bytesRead;
                int n = 0;
                // Read may return fewer bytes than asked for, so the loop keeps reading at offset
                // n until Read returns 0.
                while ((bytesRead = fileStream.Read(buffer, n, totalBytes - n)) > 0)
                    n += bytesRead;
            }
            finally
            {
                // The finally block closes the stream even when reading throws.
                fileStream.Close();
            }
            return buffer;
        }

        #endregion

        private void btnImportDataFromEUL_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The bool result, which says whether a window opened, is ignored.
            importEULWithMeasurments();
        }


        /// <summary>
        /// Lets the user pick a file with the given extension and passes its path to importEulFunc,
        /// which returns a success flag and a message. Cancelling does nothing.
        /// </summary>
        public async Task ImportFromEUL(Func<string, System.Threading.Tasks.Task<Tuple<bool, string>>> importEulFunc, string @extension)
        {
            try
            {
               
                DialogResult dialogResult = DialogResult.None;
                string path;
                using (XtraOpenFileDialog openFileDialog = new XtraOpenFileDialog())
                {
                    openFileDialog.DefaultExt = @extension;
                    // The extension is used directly after "*", so it must include its dot; for
                    // ".abc" the pattern is "*.abc".
                    openFileDialog.Filter = string.Format(Resources.DataFiles + " ({0})|*{0}", extension);
                    openFileDialog.InitialDirectory = ApplicationSettings.ApplicationSettingsPoco.DatabasePathFolder;
                    dialogResult = openFileDialog.ShowDialog();
                    path = openFileDialog.FileName;
                }
                if (dialogResult == DialogResult.OK)
                {
                    Tuple<bool, string> vsResult = await importEulFunc(path);
                    // A false flag is turned into an exception carrying the delegate's message, so
                    // that it reaches the same catch as any other error.
                    if (!vsResult.Item1)
                    {
                        throw new Exception(vsResult.Item2);
                    }
                }
            }

            catch (Exception ex)
            {
                // Invoke runs the error box on the form's UI thread, and the error is logged as
                // well.
                Invoke(new Action(() => { Prompt.ShowMessageBoxError(ex.Message, null); }));
                MLogger.WriteError("Can not Import file", ex);
            }
        }

        /// <summary>
        /// Reads an instrument export file through the wizard, has the SDK translate it with
        /// measurements into a SolreRel, and opens that SolreRel in a new MDI window. Returns true only
        /// when a window was opened. Any error outside the open step is swallowed and gives false.
        /// </summary>
        private bool importEULWithMeasurments()
        {
            FileInfo createdPadfXml = null;

            ImportEULfileWizard wizard = null;
            try
            {
                // Only building the wizard runs under the wait cursor; the dialogs after it use
                // the normal cursor.
                using (new WaitCursor())
                {
                    wizard = new ImportEULfileWizard();
                }

                // Returns false on cancel. The same applies when ReadFile fails below, and no
                // message box is shown in either case.
                if (!wizard.OpenFileDialog())
                {
                    return false;
                }

                if (!wizard.ReadFile())
                {
                    return false;
                }

                #region call SDK to get PADF xml

                using (var parser = new SdkLegacyAggregatorFactory())
                {
                    // The profile code that the wizard picked is passed along, so the SDK
                    // translates with measurements for that instrument profile.
                    var result = parser.ParseFullEulFile(wizard.SourceFileInfo, wizard.InstrumentProfile.ProfileCode);
                    if (result.IsFailed)
                    {
                        Prompt.ShowMessageBox(result);
                        return false;
                    }

                    // A predicate that always returns true matches any warning. Warnings are
                    // shown, but the import still goes on.
                    if (result.HasWarning(w => true))
                    {
                        Prompt.ShowMessageBox(result);
                    }

                    createdPadfXml = result.Value;
                }

                #endregion

                // try to open SolreRel
                if (createdPadfXml != null && createdPadfXml.Exists)
                {
                    try
                    {
                        var @cursor = System.Windows.Forms.Cursor.Current;
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                        var padfDB = SolrerelParser.OpenSolrerel(createdPadfXml);
                        // The database region comes from the header of the file the wizard read.
                        padfDB.Header.DatabaseRegion = wizard.FileHeader.DatabaseRegion;
                        // The name is the SDK output file's name without its extension, with
                        // special characters removed.
                        padfDB.Name = MString.RemoveSpecialCharacters(MFile.NameWithouExtension(createdPadfXml));
                        padfDB.FileArchiveInfo.IsVirtual = true;
                        AddNewMDIAndOpen(padfDB);
                        // IsDirty is set only after the window has opened.
                        padfDB.IsDirty = true;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                        MLogger.WriteError("importEULWithMeasurments  " + ex.Message);
                        return false;
                    }
                }

                // This is reached when the SDK returned no file or the file does not exist.
                Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                return false;
            }
            catch
            {
                // Any other exception, including one from the wizard or the SDK, gives false
                // without a message.
                return false;
            }
            finally
            {
                // The finally block runs on every return path, so the wizard is disposed once it
                // has been created, unless it is already disposed.
                if (wizard != null && !wizard.IsDisposed)
                    wizard.Dispose();
            }
        }

        /// <summary>
        /// Works like importEULWithMeasurments, but asks the SDK for the structure only. It skips
        /// the wizard's ReadFile step and lets the user choose the region.
        /// </summary>
        private bool OpenEUL()
        {
            FileInfo createdPadfXml = null;

            ImportEULfileWizard wizard = null;
            try
            {
                using (new WaitCursor())
                {
                    wizard = new ImportEULfileWizard();
                }

                if (!wizard.OpenFileDialog())
                {
                    return false;
                }

                #region call SDK to get STRUCTURE ONLY xml

                using (var parser = new SdkLegacyAggregatorFactory())
                {
                    // No profile code is passed here, unlike the full translation.
                    var result = parser.ParseStructureOnlyEulFile(wizard.SourceFileInfo);
                    if (result.IsFailed)
                    {
                        Prompt.ShowMessageBox(result);
                        return false;
                    }

                    if (result.HasWarning(w => true))
                    {
                        Prompt.ShowMessageBox(result);
                    }

                    createdPadfXml = result.Value;
                }
                #endregion

                // try to open SolreRel
                if (createdPadfXml != null && createdPadfXml.Exists)
                {
                    try
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                         var padfDB = SolrerelParser.OpenSolrerel(createdPadfXml);

                        // For the MELVIRIX OEM version the region is a fixed SimpleRegion(7000,
                        // 4); every other version asks the user.
                        if (dealerSpecificProperties.OEMVersion == CommonData.OEMVersion.MELVIRIX)
                        {
                            padfDB.Header.DatabaseRegion = new SimpleRegion(7000, 4);
                        }
                        else
                        {
                            //Set database region
                            SelectRegionForm _selectRegion = new SelectRegionForm();
                            _selectRegion.ShowDialog();

                            // Cancelling the region form returns false before any window is
                            // opened.
                            if (_selectRegion.DialogResult == DialogResult.Cancel)
                            {
                                return false;
                            }

                            padfDB.Header.DatabaseRegion = _selectRegion.SelectedRegion.GetSimpleRegion();
                        }
                        padfDB.Name = MString.RemoveSpecialCharacters(MFile.NameWithouExtension(createdPadfXml));
                        padfDB.FileArchiveInfo.IsVirtual = true;
                        AddNewMDIAndOpen(padfDB);
                        padfDB.IsDirty = true;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                        MLogger.WriteError("importEULWithMeasurments  " + ex.Message);
                        return false;
                    }
                }

                Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The null-conditional call covers a failure inside the wizard's constructor,
                // where wizard is still null.
                wizard?.Dispose();
            }
        }


        /// <summary>
        /// Translates a PATLink export file through the SDK into a temporary SolreRel and opens it
        /// in a new MDI window. The result is reported as a (success, message) pair that fits
        /// ImportFromEUL.
        /// </summary>
        private async Task<Tuple<bool, string>> OpenPATLinkExportFile(string path)
        {
            FileInfo fileinfo = new FileInfo(path);
            FileInfo sdkOutFile = null;
            try
            {
                if (fileinfo.Exists)
                {
                    var @cursor = System.Windows.Forms.Cursor.Current;
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    using (var sdkInterface = new SdkLegacyAggregatorFactory())
                    {
                        // create target SolreRel path
                        sdkOutFile = new FileInfo(Path.Combine(Path.GetTempPath(), string.Format("pxml-{0:N}{1}", Guid.NewGuid(), Constants.ZIP_FILE_EXTENSION)));

                        // call translate
                        var result = sdkInterface.ParsePatLinkProFile(fileinfo, sdkOutFile);
                        if (result.IsFailed)
                        {
                            // The reasons text is put in front of the FileIsEmptyOrCorrupted
                            // message, which is filled in with the file's full path.
                            var errorHandler = new ErrorHandlerHelper(result.Reasons);
                            return await  Task.FromResult(new Tuple<bool, string>(false, string.Format(errorHandler.ErrorBuilder?.ToString() + Environment.NewLine + Messages.FileIsEmptyOrCorrupted, fileinfo.FullName)));

                        }

                        if (result.HasWarning(w => true))
                        {
                            // Warnings open an OK/Cancel box; Cancel returns false with
                            // OperationCanceledByUser, which ImportFromEUL then shows as an error.
                            if (!Prompt.ShowMessageBoxOKCancel(new ErrorHandlerHelper(result.Reasons).ErrorBuilder.ToString(), ResourceDealer.Properties.Resources.WarningCaption))
                            {
                                return await Task.FromResult(new Tuple<bool, string>(false, Resources.OperationCanceledByUser));

                            }
                        }

                        var padfDB = SolrerelParser.OpenSolrerel(result.Value, false);
                        // The region is the first entry in InRegions of the profile belonging to
                        // the first instrument. Any exception raised here is caught below and
                        // reported as a corrupted file.
                        padfDB.Header.DatabaseRegion = InterLayer.InterLayer.IntLayer.InstrumentProfiles.GetByCode(padfDB.Instruments.FirstOrDefault()?.ProfilCode).InRegions[0];
                        padfDB.Name = MString.RemoveSpecialCharacters(MFile.NameWithouExtension(fileinfo));
                        padfDB.FileArchiveInfo.IsVirtual = true;
                        AddNewMDIAndOpen(padfDB);
                        padfDB.IsDirty = true;
                    }
                     // The cursor saved before the SDK call is put back only on this success path.
                     System.Windows.Forms.Cursor.Current = @cursor;
                     return await Task.FromResult(new Tuple<bool, string>(true, ""));
                }
                else
                {
                    // A path that does not exist returns FileNotExists, filled in with the full
                    // path.
                    return await Task.FromResult(new Tuple<bool, string>(false, String.Format(Messages.FileNotExists, fileinfo.FullName)));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a false result, so the caller shows the
                // message instead of receiving a throw.
                MLogger.WriteError("Open PATLink file error ", ex);
                return await Task.FromResult(new Tuple<bool, string>(false, string.Format(Messages.FileIsEmptyOrCorrupted, fileinfo.FullName)));

            }
        }

        #endregion
    }
}
