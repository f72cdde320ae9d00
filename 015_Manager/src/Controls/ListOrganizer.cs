/*
 * Lets the user browse and edit values tied to structure parameters of the current region: contact
 * entries, per-culture custom lists and custom structure names. A navigation bar is rebuilt by
 * ListOrganizer_Load, and its click handlers bind a single grid either to the shared affiliation
 * collection, filtered by parameter id, or to a CListParameter's value list. The structure-names
 * link swaps in a separate editor control instead. Edits are committed and saved on row updates,
 * on nav-bar mouse-up for the list just left, and in SaveLists, while the isInternalChange flag
 * keeps the nav bar's own expand events from re-clicking links during rebuilds. Export and import
 * pack three XML documents into a .usrx zip archive, and custom lists also travel to and from an
 * instrument through step sequences that exchange a temporary JSON file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using System.IO;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Xml.Linq;
using DevExpress.XtraSplashScreen;
using ResourceDealer.Properties;
using System.IO.Compression;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Core;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraDialogs;
using DevExpress.XtraPrinting.Native;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.Communication;
using Manager.Database;
using Manager.Database.AffiliationFromFile;
using Manager.Main.Communication;
using Manager.Properties;
using Manager.Util;
using Manager.WindowsComponents;
using Manager.Database.StructureDefinition.Parameters;
using Newtonsoft.Json;
using IxvoTro.StructureTranslator.SdkAggregator;
using Constants = Manager.AppUtility.Constants;
using Resources = ResourceDealer.Properties.Resources;

namespace Manager.Controls
{
    public partial class ListOrganizer : XtraUserControl
    {
        #region fields
        /// <summary>
        /// These names serve both as the entry names inside the .usrx archive and as the file names
        /// in the application data folder, so export and import refer to the same three documents.
        /// </summary>
        private const string CUSTOMLISTXMLNAME = "Lists.xml";
        private const string GENERICVALUESXMLNAME = "GenericValues.xml";
        private const string STRUCTURENAMESXMLNAME = "StructureNames.xml";

        /// <summary>
        /// The affiliation collection last taken from AffiliationObjectCollection.AffObjectColl;
        /// each load reassigns it, and AffObjectColl_Saved compares against it by reference to
        /// notice when the store hands out a different instance.
        /// </summary>
        private AffiliationObjectTypedList coll;
        private DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Holds the Tag of the current nav item or group: a StructureParameter, the string
        /// "StructureName", or whatever Tag a clicked group caption carries.
        /// </summary>
        private object selectedItem;
        /// <summary>
        /// Set at the end of each nav-bar mouse-up so the next mouse-up can save the list that was
        /// being edited before the new selection.
        /// </summary>
        private object oldSelectedItem;
        /// <summary>
        /// True while the control rebuilds or reselects nav links, so navBarControl1_GroupExpanding
        /// does not auto-click the first link of groups expanded by code.
        /// </summary>
        private bool isInternalChange;
        /// <summary>
        /// Compared by reference with Constants.CurrentRegion on visibility changes to decide
        /// whether the nav bar must be rebuilt.
        /// </summary>
        private SimpleRegion region = Constants.CurrentRegion;
        /// <summary>
        /// Only the first load auto-selects the first contact link; later loads and reloads leave
        /// selection to ReloadListOrganizer or the user.
        /// </summary>
        private bool firstLoad = true;
        #endregion

        /// <summary>
        /// Every assignment raises SelectedItemChanged, even when the same value is assigned again.
        /// </summary>
        private object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                SelectedItemChanged?.Invoke(sender: this, e: EventArgs.Empty);
            }
        }

        /// <summary>
        /// When this setting is on, contact lists become read-only here: the grid is made
        /// non-editable and the erase, delete and row-update paths return early for contacts.
        /// </summary>
        internal bool IsClientDataSynchronizedWithCloud => Manager.Properties.Settings.Default.ClientDataInCloud;

        /// <summary>
        /// Uses the same value-type test (id 10) that ListOrganizer_Load uses to put parameters
        /// into the contacts group.
        /// </summary>
        internal bool IsContactSelected =>
            SelectedItem is StructureParameter selectedItem && selectedItem.ValueDataType.Id == 10;

        /// <summary>
        /// Runs on both showing and hiding; the rebuild happens only when the current region object
        /// has changed since the last check, and passes null sender and arguments to the load
        /// handler.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!ReferenceEquals(region, Constants.CurrentRegion))
            {
                region = Constants.CurrentRegion;
                ListOrganizer_Load(null, null);
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file, and the archive gets exactly three entries:
        /// generic values, custom lists and structure names, each written as a whole XDocument
        /// through its own stream.
        /// </summary>
        private void WriteDatabaseToZipArchive(string fileName)
        {
            using (FileStream zipToOpen = new FileStream(fileName, FileMode.Create))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                {
                    var genericValueEntry = archive.CreateEntryWithStandardizedPath(GENERICVALUESXMLNAME);
                    var genericValueDoc = new XDocument();

                    var innerGvNode = new XElement(MStructure.GVDatabase.ToString());

                    // Grouping by parameter definition id keeps all entries of one parameter next
                    // to each other in the output, with groups ordered by the first appearance of
                    // each id in the collection.
                    foreach (var groupbyParameterIdColl in coll.GroupBy(x => x.ParameterDefinition.Id))
                    {
                        foreach (var entry in groupbyParameterIdColl)
                        {
                            innerGvNode.Add(entry.ToXML(true));
                        }
                    }

                    genericValueDoc.Add(innerGvNode);

                    using (StreamWriter writer = new StreamWriter(genericValueEntry.Open()))
                    {
                        writer.Write(genericValueDoc);
                    }



                    // Custom lists of every culture are exported, one Parameter element per
                    // CListParameter carrying Id and Culture attributes and one Value child per
                    // list value.
                    var customListEntry = archive.CreateEntryWithStandardizedPath(CUSTOMLISTXMLNAME);
                    var customListDoc = new XDocument();

                    customListDoc.Add(new XElement(MStructure.Lists.ToString()));
                    foreach (CListParameter p in CLists.Parameters)
                    {
                        // The Lists root was added just above, so this lookup always finds it; it
                        // is repeated for each parameter.
                        var innerXNode = customListDoc.Element(MStructure.Lists.ToString());
                        var innerCLParameter = new XElement(MStructure.Parameter.StringValue);
                        innerCLParameter.SetAttributeValue(MStructure.Id.StringValue, p.ParameterId);
                        innerCLParameter.SetAttributeValue(MStructure.Culture.StringValue, p.Culture);

                        foreach (var v in p.Values)
                        {
                            innerCLParameter.Add(new XElement(MStructure.Value.StringValue, v.SValue));
                        }

                        innerXNode.Add(innerCLParameter);
                    }

                    using (StreamWriter writer = new StreamWriter(customListEntry.Open()))
                    {
                        writer.Write(customListDoc);
                    }

                    // Structure names are nested as Lists, then CustomNames, then one
                    // CustomStructureName element per key/value pair, using the key as Id and the
                    // value as the Value attribute.
                    var structureNamesEntry = archive.CreateEntryWithStandardizedPath(STRUCTURENAMESXMLNAME);
                    var structureNamesDoc = new XDocument();
                    structureNamesDoc.Add(new XElement(MStructure.Lists.ToString()));

                    var innerSNXElement = new XElement( MStructure.CustomNames.ToString());
                    foreach (var customStructureName in CStructureNames.DefaultStructureNames)
                    {
                        var cSNElement = new XElement(MStructure.CustomStructureName.StringValue);
                        cSNElement.SetAttributeValue(MStructure.Id.StringValue, customStructureName.Key);
                        cSNElement.SetAttributeValue(MStructure.ValueAttribute.StringValue, customStructureName.Value);
                        innerSNXElement.Add(cSNElement);
                    }

                    structureNamesDoc.Element(MStructure.Lists.ToString()).Add(innerSNXElement);

                    using (StreamWriter writer = new StreamWriter(structureNamesEntry.Open()))
                    {
                        writer.Write(structureNamesDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh GVDatabase root and copies into it every GenericValue element found at
        /// any depth in the archive entry, so the written file does not depend on the entry's own
        /// root; a missing entry yields an empty root. The entry is matched by Name, the file part
        /// only, while the other two builders match FullName.
        /// </summary>
        private static XDocument BuildDataBaseXmlFromArchive(ZipArchive archive)
        {
            var genericValueDoc = new XDocument();

            genericValueDoc.Add(new XElement(MStructure.GVDatabase.StringValue));
            var genericValueEntry = archive.Entries.FirstOrDefault(x => x.Name == GENERICVALUESXMLNAME);
            if (genericValueEntry != null)
            {
                using (var genericValueStream = genericValueEntry.Open())
                {
                    var innerValueXml = XDocument.Load(genericValueStream);
                    genericValueDoc.Element(MStructure.GVDatabase.StringValue)
                        .Add(innerValueXml.Descendants(MStructure.GenericValue.StringValue));
                }
            }

            return genericValueDoc;
        }

        /// <summary>
        /// Same pattern as the generic-value builder: a Lists root receiving every Parameter
        /// element from the entry, or staying empty when the archive has no such entry.
        /// </summary>
        private static XDocument BuildCustomListXmlFromArchive(ZipArchive archive)
        {
            var customListDoc = new XDocument();
            customListDoc.Add(new XElement(MStructure.Lists.StringValue));

            var customListEntry = archive.Entries.FirstOrDefault(x => x.FullName == CUSTOMLISTXMLNAME);
            if (customListEntry != null)
            {
                using (var customListStream = customListEntry.Open())
                {
                    var innerListXml = XDocument.Load(customListStream);
                    customListDoc.Element(MStructure.Lists.StringValue)
                        .Add(innerListXml.Descendants(MStructure.Parameter.StringValue));
                }
            }

            return customListDoc;
        }

        /// <summary>
        /// The CustomNames element is created whether or not the entry exists, so the resulting
        /// document always has the Lists/CustomNames shape that the export writes.
        /// </summary>
        private static XDocument BuildStructureNamesXmlFromArchive(ZipArchive archive)
        {
            var structureNamesDoc = new XDocument();
            structureNamesDoc.Add(new XElement(MStructure.Lists.StringValue));

            var innerSNXElement = new XElement(MStructure.CustomNames.StringValue);
            var structureNamesEntry = archive.Entries.FirstOrDefault(x => x.FullName == STRUCTURENAMESXMLNAME);
            if (structureNamesEntry != null)
            {
                using (var structureNamesStream = structureNamesEntry.Open())
                {
                    var innerSNXml = XDocument.Load(structureNamesStream);
                    foreach (var el in innerSNXml.Descendants(MStructure.CustomStructureName.StringValue))
                    {
                        innerSNXElement.Add(el);
                    }
                }
            }

            structureNamesDoc.Element(MStructure.Lists.StringValue).Add(innerSNXElement);

            return structureNamesDoc;
        }

        /// <summary>
        /// Creates the application data folder when absent, removes any existing file of that name
        /// and then saves the new document in its place.
        /// </summary>
        private static void OverwriteDatabaseXmlInAppDataFolder(XDocument newXml, string fileNameInAppDataFolder)
        {
            var applicationDirectory = Path.Combine(Constants.ApplicationDataFolder, fileNameInAppDataFolder);
            if (!Directory.Exists(Constants.ApplicationDataFolder))
            {
                Directory.CreateDirectory(Constants.ApplicationDataFolder);
            }

            if (File.Exists(applicationDirectory))
            {
                File.Delete(applicationDirectory);
            }

            newXml.Save(applicationDirectory);
        }

        /// <summary>
        /// Pending grid edits are committed and the affiliation collection saved before the dialog
        /// opens, so these saves happen even when the user then cancels and no archive is written.
        /// </summary>
        public void ExportContentToUsrxFile()
        {
            CommitChanges();
            AffiliationObjectCollection.Save(null);
            var fileName = string.Empty;
            using (var saveDialog = new XtraSaveFileDialog())
            {
                saveDialog.OverwritePrompt = true;
                saveDialog.AddExtension = true;
                saveDialog.CheckPathExists = true;
                saveDialog.DefaultExt = ".usrx";
                saveDialog.Filter = "MESM database files (*.usrx)|*.usrx";
                if (saveDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fileName = saveDialog.FileName;
            }
            WriteDatabaseToZipArchive(fileName);
        }

        /// <summary>
        /// Default button index 1 makes No the default answer to the overwrite warning, so pressing
        /// Enter leaves the database untouched.
        /// </summary>
        public void ImportContentFromUsrxFile()
        {
            var args = new XtraMessageBoxArgs()
            {
                Caption = Resources.Warning,
                Text = Manager.Properties.Resources.WarningOverwriteDatabase,
                Buttons = new[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No },
                DefaultButtonIndex = 1
            };

            if (XtraMessageBox.Show(args) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            var fileName = string.Empty;
            using (var openDialog = new XtraOpenFileDialog())
            {
                openDialog.AddExtension = true;
                openDialog.CheckPathExists = true;
                openDialog.DefaultExt = ".usrx";
                openDialog.Filter = "MESM database files (*.usrx)|*.usrx";
                if (openDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fileName = openDialog.FileName;
            }

            // The dialog checks only that the path exists, so a file removed in the meantime ends
            // the import quietly here.
            if (!File.Exists(fileName))
            {
                return;
            }

            // A failure to show the wait form is swallowed so the import proceeds without it.
            try
            {
                SplashScreenManager.ShowDefaultWaitForm(Resources.PleaseWait, null);
            }
            catch
            { }

            try
            {

                using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (var archive = new ZipArchive(file, ZipArchiveMode.Read))
                    {
                        // All three documents are built before any file is overwritten, so an
                        // entry that fails to load as XML throws before the application data
                        // folder is touched.
                        var genericValueDoc = BuildDataBaseXmlFromArchive(archive);
                        var customListDoc = BuildCustomListXmlFromArchive(archive);
                        var structureNamesDoc = BuildStructureNamesXmlFromArchive(archive);

                        OverwriteDatabaseXmlInAppDataFolder(genericValueDoc, GENERICVALUESXMLNAME);
                        OverwriteDatabaseXmlInAppDataFolder(customListDoc, CUSTOMLISTXMLNAME);
                        OverwriteDatabaseXmlInAppDataFolder(structureNamesDoc, STRUCTURENAMESXMLNAME);
                    }
                }

                // Calls the reset methods of the three stores and rebuilds the nav bar so the
                // control is rebuilt after the files have been replaced.
                ReloadListOrganizer();
            }
            finally
            {
                // The wait form may never have been shown, so it is closed only when one is
                // visible.
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
            }
        }

        /// <summary>
        /// Remembers the selected link's caption and tag, resets the affiliation, custom-list and
        /// structure-name stores, rebuilds the nav bar and then reselects the matching link.
        /// isInternalChange stays true throughout so expand events raised by the rebuild are
        /// ignored.
        /// </summary>
        public void ReloadListOrganizer()
        {
            isInternalChange = true;
            navBarControl1.BeginUpdate();
            try
            {
                var previousLink = navBarControl1.SelectedLink;
                var selectedCaption = previousLink?.Item.Caption;
                var selectedTag = previousLink?.Item.Tag;
                AffiliationObjectCollection.ResetAffiliationObjects();
                CLists.ResetCLists();
                CStructureNames.ResetStructureNames();
                ListOrganizer_Load(this, EventArgs.Empty);
                // Reselect the previously selected item
                if (previousLink != null)
                {
                    // A link matches when its caption equals the saved caption and either the tags
                    // are equal or both are StructureParameters with the same Id; after a reset a
                    // tag can be a different object with the same Id, e.g. a new parameter object
                    // with the same Id as the old one still matches.
                    var itemLink = navBarControl1.Groups.Cast<NavBarGroup>().SelectMany(g => g.ItemLinks.Cast<NavBarItemLink>()).FirstOrDefault(l =>
                    {
                        if (l.Item.Caption == selectedCaption)
                        {
                            if (Equals(l.Item.Tag, selectedTag))
                            {
                                return true;
                            }

                            if (l.Item.Tag is StructureParameter tag && selectedTag is StructureParameter paramTag)
                            {
                                return tag.Id == paramTag.Id;
                            }

                            return false;
                        }

                        return false;
                    });
                    if (itemLink != null)
                    {
                        navBarControl1.SelectedLink = itemLink;
                        // The click binds the grid to the reselected list, and SelectedItem is set
                        // again explicitly afterwards.
                        itemLink.PerformClick();
                        SelectedItem = itemLink.Item.Tag;
                    }
                }
            }
            finally
            {
                isInternalChange = false;
                navBarControl1.EndUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the contact and custom-list groups from the current region's structure
        /// parameters. It can be called repeatedly: links are cleared first, and the saved-event
        /// handler is re-subscribed at the end.
        /// </summary>
        internal void ListOrganizer_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            isInternalChange = true;
            navBarControl1.BeginUpdate();
            try
            {
                // Expanding every group here happens while isInternalChange is true, so the
                // GroupExpanding handler does not click any link.
                foreach (NavBarGroup navBarGroup in navBarControl1.Groups)
                {
                    navBarGroup.Expanded = true;
                }

                coll = AffiliationObjectCollection.AffObjectColl;
                using (new WaitCursor())
                {
                    SuspendLayout();
                    navbarContacts.ItemLinks.Clear();
                    navbarCustomList.ItemLinks.Clear();
                    navBarStructureNames.ItemLinks.Clear();
                    // The structure-names group holds a single fixed item from the designer, which
                    // is put back after the clear.
                    navBarStructureNames.ItemLinks.Add(navBarItemStructureNames);
                    NavBarItem navBarItem = null;
                    var parameters = IntLayer.StructureParameters.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard);
                    if (parameters.Count != 0)
                    {
                        // Parameters whose value type id is 10 become contact links, which bind
                        // the grid to the shared affiliation collection.
                        foreach (StructureParameter parameter in
                                 parameters.Where(x => x.ValueDataType.Id == 10))
                        {
                            navBarItem = new NavBarItem(parameter.Caption) { Tag = parameter };
                            navBarItem.LinkClicked += item_AddressesLinkClicked;
                            navbarContacts.ItemLinks.Add(navBarItem);
                        }

                        // The custom-list group is filled only when the dealer setting allows it
                        // and the region is not an old-instruments region; parameters with value
                        // type id 8 become its links.
                        navbarCustomList.Visible = DealerSpecificProperties.ListOrganizer_navbarCustomListVisible && !DealerSpecificProperties.IsOldInstrumentsRegion(Constants.CurrentRegion);
                        if (navbarCustomList.Visible)
                        {
                            foreach (StructureParameter parameter in
                                     parameters.Where(x => x.ValueDataType.Id == 8))
                            {
                                navBarItem = new NavBarItem(parameter.Caption) { Tag = parameter };
                                navBarItem.LinkClicked += item_LinkClicked;
                                navbarCustomList.ItemLinks.Add(navBarItem);
                            }
                        }
                    }

                    // Second pass over the groups: the custom-list group, found by its designer
                    // Tag "CustomLists", is also hidden when it ended up with no links.
                    foreach (NavBarGroup navGroup in navBarControl1.Groups)
                    {
                        if (navGroup.Tag != null && navGroup.Tag.Equals("CustomLists"))
                        {
                            if (navGroup.ItemLinks.Count == 0 ||
                                !DealerSpecificProperties.ListOrganizer_navbarCustomListVisible || DealerSpecificProperties.IsOldInstrumentsRegion(Constants.CurrentRegion))
                            {
                                navGroup.Visible = false;
                            }
                            else
                            {
                                navGroup.Visible = true;
                            }
                        }
                    }

                    (ParentForm as MainForm)?.EvaluateRibbonCommands();

                    ResumeLayout();

                    // On the first load the first contact link, if any, is activated and clicked,
                    // which binds the grid; when there are no contact parameters nothing is
                    // selected and the grid is hidden below.
                    if (firstLoad)
                    {
                        var firstLink = navbarContacts.ItemLinks.FirstOrDefault();
                        if (firstLink != null)
                        {
                            navBarControl1.ActiveGroup = navbarContacts;
                            navBarControl1.SelectedLink = firstLink;
                            firstLink.PerformClick();
                            SelectedItem = firstLink.Item.Tag;
                        }
                    }

                    // With no selected link there is nothing to show in the grid.
                    gridControl1.Visible = navBarControl1.SelectedLink != null;
                    firstLoad = false;
                }

            }
            finally
            {
                isInternalChange = false;
                navBarControl1.EndUpdate();
            }

            // The handler is removed before it is added so loads and reloads don't subscribe it
            // more than once; Dispose removes it.
            AffiliationObjectCollection.AffObjectCollSaved -= AffObjectColl_Saved;
            AffiliationObjectCollection.AffObjectCollSaved += AffObjectColl_Saved;
        }

        /// <summary>
        /// Reloads only when the saved collection is no longer the one bound here, so a save that
        /// keeps the same collection instance leaves the grid as it is.
        /// </summary>
        private void AffObjectColl_Saved(object sender, EventArgs e)
        {
            if (!ReferenceEquals(coll, AffiliationObjectCollection.AffObjectColl))
            {
                ReloadListOrganizer();
            }
        }

        /// <summary>
        /// Binds the grid to the custom list of the clicked parameter for the current UI language.
        /// Lists are matched on the two-letter ISO name, so de-DE and de-AT share one list. When
        /// none exists yet, one is created from the captions of the parameter's region values and
        /// added to CLists.Parameters, so the next click finds it instead of recreating it.
        /// </summary>
        private void item_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // The grid and the structure-name editor are first made visible according to whether a
            // link is selected; toggleGrid further down then hides the editor again.
            gridControl1.Visible = navBarControl1.SelectedLink != null;
            structureNameControl1.Visible = navBarControl1.SelectedLink != null;
            using (new WaitCursor())
            {
                var item = sender as NavBarItem;
                SelectedItem = item?.Tag;
                SuspendLayout();
                if (item.Tag is StructureParameter)
                {
                    BindingList<StringValue> coll;
                    var valuesBySelectedParameter = CLists.Parameters.FirstOrDefault(x =>
                        x.ParameterId == (item.Tag as StructureParameter).Id && x.Culture.TwoLetterISOLanguageName
                            .Equals(CultureInfo.CurrentCulture.TwoLetterISOLanguageName));
                    if (valuesBySelectedParameter == null)
                    {
                        valuesBySelectedParameter = new CListParameter((item.Tag as StructureParameter).Id,
                            (item.Tag as StructureParameter).Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Select(x => x.Caption), CultureInfo.CurrentCulture);
                        CLists.Parameters.Add(valuesBySelectedParameter);
                        coll = valuesBySelectedParameter.Values;
                        coll.AllowEdit = true;
                        coll.AllowNew = true;
                        coll.AllowRemove = true;
                    }
                    else
                    {
                        coll = valuesBySelectedParameter.Values;
                        coll.AllowEdit = true;
                        coll.AllowNew = true;
                        coll.AllowRemove = true;
                    }

                    gridView1.ClearColumnsFilter();
                    gridView1.OptionsView.ShowColumnHeaders = true;

                    // Clearing the data source before assigning it forces the grid to rebind even
                    // when the same list instance is assigned again.
                    gridControl1.DataSource = null;
                    gridControl1.DataSource = coll;

                    gridView1.OptionsBehavior.Editable = true;

                    var controlsToHide = new List<Control>(1) { structureNameControl1 };
                    toggleGrid(gridControl1, controlsToHide);

                    // Columns are regenerated after each rebind because the previous source may
                    // have been the affiliation collection with a different set of properties.
                    gridControl1.MainView.PopulateColumns();
                    
                    // Removing before adding keeps the handler attached once no matter how often
                    // the same list is clicked; new rows then start as empty StringValue objects.
                    coll.AddingNew       -= list_AddingNew;
                    coll.AddingNew       += list_AddingNew;
                }

                ResumeLayout();
            }
        }

        private void navBarControl1_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
        {
        }

        /// <summary>
        /// Hides every control in the list, then shows the given one docked to fill the remaining
        /// space.
        /// </summary>
        private void toggleGrid( Control controlToShow, List<Control> controlsToHide)
        {
            foreach (Control controlToHide in controlsToHide)
            {
                controlToHide.Visible = false;
            }
            controlToShow.Visible = true;
            controlToShow.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// All contact parameters share one affiliation collection, narrowed by FilterParameterId
        /// and a grid filter on ParameterId. The grid is rebound and its columns rebuilt when the
        /// filter id changed or when the grid was bound to something else, such as a custom list.
        /// Errors are logged, not shown.
        /// </summary>
        private void item_AddressesLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    SuspendLayout();
                    gridView1.BeginDataUpdate();

                    var item = sender as NavBarItem;
                    SelectedItem = item?.Tag;

                    gridView1.OptionsView.ShowColumnHeaders = true;
                    // With client data synchronized to the cloud, adding and editing are switched
                    // off both on the collection and in the grid view.
                    var allowEdit = !IsClientDataSynchronizedWithCloud;
                    coll.AllowNew      = allowEdit;
                    coll.AllowEdit     = allowEdit;

                    gridView1.OptionsBehavior.Editable = allowEdit;

                    var parameterId = (item.Tag as StructureParameter).Id;

                    // Example: moving from the contact parameter with Id 5 to the one with Id 7
                    // makes reset true, so the cache is cleared and the grid rebound; clicking Id
                    // 7 again leaves reset false.
                    var reset = coll.FilterParameterId != parameterId;
                    coll.FilterParameterId = parameterId;

                    var requiresReset = !ReferenceEquals(gridControl1.DataSource, coll);

                    if (requiresReset)
                    {
                        gridControl1.DataSource = coll;
                    }

                    if (reset || requiresReset)
                    {
                        coll.ClearCache();
                        gridControl1.DataSource = null;
                        gridControl1.DataSource = coll;
                        gridControl1.MainView.PopulateColumns();
                    }

                    // The grid filter is set on every click so that only rows of the chosen
                    // parameter are shown.
                    gridView1.ActiveFilterString = "[ParameterId]='" + parameterId + "'";
                    // Removed before added so repeated clicks do not attach the handler more than
                    // once.
                    coll.AddingNew -= Addresscoll_AddingNew;
                    coll.AddingNew += Addresscoll_AddingNew;
                    gridView1.EndDataUpdate();
                    var controlsToHide = new List<Control>(1) { structureNameControl1 };
                    toggleGrid(gridControl1, controlsToHide);
                    ResumeLayout();
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error addressLinkClicked", ex);
                }
            }
        }

        /// <summary>
        /// New contact rows are built from the current SelectedItem, which the link-click handler
        /// sets before any row can be added.
        /// </summary>
        private void Addresscoll_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new GenericValueParameter(SelectedItem as StructureParameter);
        }

        private void list_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new StringValue("");
        }

        /// <summary>
        /// Saves the selected custom list only when its current-language entry reports IsModified,
        /// saves the affiliation collection for contact parameters only when it is dirty, and
        /// always saves the custom structure names.
        /// </summary>
        public void SaveLists()
        {
            CommitChanges();
            var parameter = SelectedItem;
            if (parameter is StructureParameter)
            {
                if ((parameter as StructureParameter).ValueDataType.Id == 8
                    && (CLists.Parameters.FirstOrDefault(x => x.ParameterId == (parameter as StructureParameter).Id && x.Culture.TwoLetterISOLanguageName.Equals(CultureInfo.CurrentCulture.TwoLetterISOLanguageName))?.IsModified ?? false))
                {
                    CLists.SaveList((parameter as StructureParameter).Id, gridControl1.DataSource);
                }
                else if (((parameter as StructureParameter).ValueDataType.Id == 10))
                {
                    if (coll?.IsDirty ?? false)
                    {
                        AffiliationObjectCollection.Save(null);
                    }
                }
            }

            CStructureNames.SaveCustomStructureNames();
        }

        /// <summary>
        /// When the user expands a group that has links, its first link is selected and clicked so
        /// the grid shows that list; expansions done by the control itself are ignored.
        /// </summary>
        private void navBarControl1_GroupExpanding(object sender, NavBarGroupCancelEventArgs e)
        {
            if (isInternalChange)
            {
                return;
            }

            if (e.Group.ItemLinks.Count != 0)
            {
                e.Group.SelectedLink = e.Group.ItemLinks[0];
                e.Group.ItemLinks[0].PerformClick();
            }
        }
        #region CustomListUploadAndDownload
        /// <summary>
        /// Shape of each item in the JSON exchanged with the instrument: a parameter id and its
        /// plain string values.
        /// </summary>
        private class CustomListParameter
        {
            public int ParameterId { get; set; }

            public List<string> Values { get; set; }
        }

        /// <summary>
        /// Requires communication protocol version 1.7 or later. Version compares component by
        /// component, so "1.10" passes while "1.6" marks the step InstrumentNotSupported and the
        /// whole sequence FinishedFailed.
        /// </summary>
        internal abstract class CustomListSequence : StepSequence
        {
            protected override StepState CheckInstrumentCompatibility(IStep step)
            {
                if (Version.Parse(InstrumentData.CommProtocolVersion).CompareTo(new Version("1.7")) < 0)
                {
                    sequenceState = StepState.FinishedFailed;
                    step.StepState = StepState.InstrumentNotSupported;
                }
                else
                {
                    step.StepState = StepState.FinishedOK;
                }

                return step.StepState;
            }

            protected CustomListSequence()
            {
            }
        }

        /// <summary>
        /// Runs four steps in order: user confirmation, instrument readiness, reading instrument
        /// data, then uploading the JSON file given to the constructor.
        /// </summary>
        internal class UploadSequence : CustomListSequence
        {
            private readonly string sourceJsonPath;

            public UploadSequence(string sourceJsonPath)
            {
                this.sourceJsonPath = sourceJsonPath;
                SequenceName = Resources.UploadCustomList;

                this.steps.Add(UserConfirm, string.Empty, StepControlType.OKOnly);
                this.steps.Add(IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Progress);
                this.steps.Add(ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Progress);
                this.steps.Add(UploadCustomList, Resources.UploadingCustomList, StepControlType.Progress);
            }

            /// <summary>
            /// Answering No marks the step Cancelled and cancels the sequence, so none of the later
            /// steps run.
            /// </summary>
            private StepState UserConfirm(IStep step)
            {
                if (MessageBox.Show(Resources.Custom_lists_on_the_instrument_will_be_overwritten + ".\n\n" +
                                    Resources.Do_you_want_to_continue + "?"
                        , Resources.WarningCaption
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    step.StepState = StepState.FinishedOK;
                }
                else
                {
                    step.StepState = StepState.Cancelled;
                    Cancel();
                }

                return step.StepState;
            }

            /// <summary>
            /// A connection-based aggregator is created for this step and disposed after it; a
            /// failed result or any exception is logged and ends the step as FinishedFailed.
            /// </summary>
            private StepState UploadCustomList(IStep step)
            {
                try
                {
                    using (var aggregator =
                           new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper().LoadConnection()))
                    {
                        var result = aggregator.UploadCustomList(new FileInfo(this.sourceJsonPath));
                        if (result.IsFailed)
                        {
                            MLogger.WriteError($"Communication error --> Status: {result}");
                            step.StepState = StepState.FinishedFailed;
                        }
                        else
                        {
                            step.StepState = StepState.FinishedOK;
                        }
                    }
                }
                catch (Exception e)
                {
                    MLogger.WriteError("Error while uploading custom list ", e);
                    step.StepState = StepState.FinishedFailed;
                }

                return step.StepState;
            }
        }

        /// <summary>
        /// Same steps as the upload without the confirmation; the downloaded lists are written to
        /// the JSON path passed in.
        /// </summary>
        internal class DownloadSequence : CustomListSequence
        {
            private readonly string targetJsonPath;

            public DownloadSequence(string targetJsonPath)
            {
                this.targetJsonPath = targetJsonPath;
                SequenceName = Resources.DownloadCustomList;

                this.steps.Add(IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Progress);
                this.steps.Add(ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Progress);
                this.steps.Add(DownloadCustomList, Resources.DownloadingCustomList, StepControlType.Progress);
            }

            /// <summary>
            /// Mirrors the upload step: one aggregator per call, with failures and exceptions
            /// logged and turned into FinishedFailed.
            /// </summary>
            private StepState DownloadCustomList(IStep step)
            {
                try
                {
                    using (var aggregator =
                           new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper().LoadConnection()))
                    {
                        var result = aggregator.DownloadCustomList(new FileInfo(this.targetJsonPath));
                        if (result.IsFailed)
                        {
                            MLogger.WriteError($"Communication error --> Status: {result}");
                            step.StepState = StepState.FinishedFailed;
                        }
                        else
                        {
                            step.StepState = StepState.FinishedOK;
                        }
                    }
                }
                catch (Exception e)
                {
                    MLogger.WriteError("Error while downloading custom list", e);
                    step.StepState = StepState.FinishedFailed;
                }

                return step.StepState;
            }
        }

        /// <summary>
        /// Downloads the instrument's lists into a temporary JSON file and merges them into the
        /// local lists of the current language. The temporary file is deleted in every case.
        /// </summary>
        public void DownloadCustomLists()
        {
            this.CommitChanges();
            // GetTempFileName creates the file, so the later existence check passes even when the
            // dialog downloaded nothing.
            var sourceJsonPath = Path.GetTempFileName();
            try
            {
                using (var dialog = new CommunicationDialog(new DownloadSequence(sourceJsonPath)))
                {
                    dialog.ShowDialog();
                }

                if (!File.Exists(sourceJsonPath))
                {
                    return;
                }

                var list = JsonConvert.DeserializeObject<List<CustomListParameter>>(File.ReadAllText(sourceJsonPath));

                // An unreadable or empty result ends the merge without changing any local list.
                if (list == null)
                {
                    return;
                }

                // Only downloaded lists with values are merged, and only into an existing local
                // list of the same parameter and current language; downloaded lists without such a
                // counterpart are skipped.
                foreach (var source in list.Where(p => p.Values.Any()))
                {
                    var destination = CLists.Parameters.FirstOrDefault(p =>
                        p.ParameterId == source.ParameterId && p.Culture.TwoLetterISOLanguageName ==
                        CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

                    if (destination == null)
                    {
                        continue;
                    }

                    // Values already present are skipped case-insensitively: local {"Red"} plus
                    // downloaded {"red", "Blue"} adds only "Blue".
                    var existingValues = new HashSet<string>(destination.Values.Select(v => v.SValue), StringComparer.InvariantCultureIgnoreCase);

                    destination.Values.AddRange(source.Values.Where(v => !existingValues.Contains(v)).Select(v => new StringValue(v)).ToList());
                }
            }
            finally
            {
                if (File.Exists(sourceJsonPath))
                {
                    File.Delete(sourceJsonPath);
                }
            }
        }

        /// <summary>
        /// Uploads every current-language custom list that has at least one value; lists of other
        /// cultures and empty lists are left out of the JSON.
        /// </summary>
        public void UploadCustomLists()
        {
            this.CommitChanges();
            var list = CLists.Parameters
                .Where(p => p.Values.Any() && p.Culture.TwoLetterISOLanguageName == CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                .Select(p => new CustomListParameter
                    { ParameterId = p.ParameterId, Values = p.Values.Select(
                            v => v.SValue).ToList(), }).ToList();

            var json = JsonConvert.SerializeObject(list);
            // The JSON is written to a temporary file because the upload sequence takes a file
            // path; the file is deleted after the dialog closes.
            var sourceJsonPath = Path.GetTempFileName();
            File.WriteAllText(sourceJsonPath, json);
            try
            {
                using (var dialog = new CommunicationDialog(new UploadSequence(sourceJsonPath)))
                {
                    dialog.ShowDialog();
                }
            }
            finally
            {
                if (File.Exists(sourceJsonPath))
                {
                    File.Delete(sourceJsonPath);
                }
            }
        }
        #endregion
        /// <summary>
        /// Erases the list behind the current selection. A custom list is passed the captions of
        /// the parameter's region values along with its id, contacts are erased by parameter id,
        /// and the "StructureName" selection clears the custom structure names. Both editors are
        /// refreshed afterwards.
        /// </summary>
        public void EraseSelectedList()
        {
            CommitChanges();

            // Contacts synchronized with the cloud are never erased from here.
            if (IsContactSelected && IsClientDataSynchronizedWithCloud)
            {
                return;
            }

            if (SelectedItem is StructureParameter item)
            {
                // Data updates on the grid view are suspended while the underlying list changes
                // and resumed in finally even if erasing throws.
                gridView1.BeginDataUpdate();
                try
                {
                    if (item.ValueDataType.Id == 8)
                    {
                        CLists.EraseList(item.Id, item.Values.GetByRegion(Constants.CurrentRegion, !Constants.Nadstandard).Select(x => x.Caption));
                    }
                    else if (item.ValueDataType.Id == 10)
                    {
                        AffiliationObjectCollection.EraseList(item.Id);
                    }
                }
                finally
                {
                    gridView1.EndDataUpdate();
                }
            }
            else
            {
                if (SelectedItem is string structureName && structureName == "StructureName")
                {
                    CStructureNames.EraseCustomStructureNames();
                }
            }

            gridControl1.RefreshDataSource();
            structureNameControl1.RefreshDataSource();
        }

        /// <summary>
        /// Deletes the grid's selected rows unless the selection is a cloud-synchronized contact
        /// list.
        /// </summary>
        public void ClearSelected()
        {
            if (IsContactSelected && IsClientDataSynchronizedWithCloud)
            {
                return;
            }

            gridView1.DeleteSelectedRows();
        }

        /// <summary>
        /// The Delete key does the same as ClearSelected, under the same cloud guard.
        /// </summary>
        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (IsContactSelected && IsClientDataSynchronizedWithCloud)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                gridView1.DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Commits edits, updates SelectedItem from what was clicked, then saves the item that was
        /// selected before this click if it has changes. A group caption whose Tag is
        /// "StructureName" opens the structure-name editor; a link click shows the ribbon's delete
        /// button.
        /// </summary>
        private void navBarControl1_MouseUp(object sender, MouseEventArgs e)
        {
            CommitChanges();
            var hitInfo = navBarControl1.CalcHitInfo(e.Location);
            switch (hitInfo.HitTest)
            {
                case NavBarHitTest.GroupCaption:
                    var group = hitInfo.Group;
                    SelectedItem = group.Tag;
                    if (group.Tag is string && (group.Tag as string) == "StructureName")
                    {
                        navBarItemStructureNames_LinkClicked(null, null);
                    }

                    break;
                case NavBarHitTest.Link:
                    (ParentForm as MainForm).ShowRibbonButton("btnDeleteItem", BarItemVisibility.Always);
                    var itemLink = hitInfo.Link;
                    SelectedItem = itemLink.Item.Tag;
                    break;
            }


            // The previous selection is saved with the same rules as SaveLists, except that
            // structure names are not saved here.
            var parameter = oldSelectedItem;
            if (parameter is StructureParameter)
            {
                if ((parameter as StructureParameter).ValueDataType.Id == 8
                    && (CLists.Parameters.FirstOrDefault(x => x.ParameterId == (parameter as StructureParameter).Id && x.Culture.TwoLetterISOLanguageName.Equals(CultureInfo.CurrentCulture.TwoLetterISOLanguageName))?.IsModified ?? false))
                {
                    CLists.SaveList((parameter as StructureParameter).Id, gridControl1.DataSource);
                }
                else if (((parameter as StructureParameter).ValueDataType.Id == 10))
                {
                    if (coll?.IsDirty ?? false)
                    {
                        AffiliationObjectCollection.Save(null);
                    }
                }
            }

            // Remembered so the next mouse-up knows which list to save.
            oldSelectedItem = SelectedItem;
        }

        /// <summary>
        /// Closes the active cell editor and pushes the current row into the data source, so saves
        /// that follow see edits still being typed; without a focused view it does nothing.
        /// </summary>
        internal void CommitChanges()
        {
            if (gridControl1.FocusedView == null)
            {
                return;
            }

            gridControl1.FocusedView.CloseEditor();
            gridControl1.FocusedView.UpdateCurrentRow();
            gridControl1.RefreshDataSource();
        }

        /// <summary>
        /// Shows the structure-name editor in place of the grid and hides the ribbon's delete
        /// button, which does not apply to structure names.
        /// </summary>
        private void navBarItemStructureNames_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SelectedItem = "StructureName";
            (ParentForm as MainForm)?.ShowRibbonButton("btnDeleteItem", BarItemVisibility.Never);
            structureNameControl1.SetDataSource();
            var controlsToHide = new List<Control>(1) { gridControl1 };
            toggleGrid(structureNameControl1, controlsToHide);
        }

        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // with a single column, don't allow _empty_ strings
            if (gridView1.Columns.Count == 1)
            {
                // A grid with more than one column skips this check, so empty values are accepted
                // there.
                string info = e.Value.ToString();
                e.Valid = info.Length > 0;
            }
        }

        /// <summary>
        /// Saves after each updated row using the same rules as SaveLists, without the structure
        /// names; cloud-synchronized contacts return before any commit or save.
        /// </summary>
        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // Prevent overwritting of default contacts in the cloud
            if (IsContactSelected && IsClientDataSynchronizedWithCloud)
            {
                return;
            }

            CommitChanges();
            var parameter = SelectedItem;
            if (parameter is StructureParameter)
            {
                if ((parameter as StructureParameter).ValueDataType.Id == 8
                    && (CLists.Parameters.FirstOrDefault(x => x.ParameterId == (parameter as StructureParameter).Id && x.Culture.TwoLetterISOLanguageName.Equals(CultureInfo.CurrentCulture.TwoLetterISOLanguageName))?.IsModified ?? false))
                {
                    CLists.SaveList((parameter as StructureParameter).Id, gridControl1.DataSource);
                }
                else if (((parameter as StructureParameter).ValueDataType.Id == 10))
                {
                    if (coll?.IsDirty ?? false)
                    {
                        AffiliationObjectCollection.Save(null);
                    }
                }
            }
        }

        #region Constructors
        /// <summary>
        /// The row-updated handler is attached here in code, after the designer setup has run.
        /// </summary>
        public ListOrganizer()
        {
            InitializeComponent();

            this.gridView1.RowUpdated += this.gridView1_RowUpdated;
        }
        #endregion

        /// <summary>
        /// Raised by the SelectedItem setter on every assignment.
        /// </summary>
        internal event EventHandler SelectedItemChanged;
    }
}
