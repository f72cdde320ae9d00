/*
 * Loads, edits and saves a group of autotests kept in a zip archive whose "ATs.atmp" entry holds
 * an XML document, next to image entries under the autotest image folder. The file constructor
 * opens the archive, reads the XML, checks its CRC and file owner OEM, and then builds the Header,
 * the Autotest items and the tree-view links from it. The parameterless constructor makes an
 * unsaved, virtual template that is backed by a new archive name in the temp folder. Edits to
 * names, items or links set Modified and raise ModifiedChanged. Save writes whatever XDoc holds,
 * so CreateAutotestTemplateXML must rebuild XDoc from the tree links before the changes can reach
 * the file.
 */
using Ionic.Crc;
using Ionic.Zip;
using Manager.AppUtility;
using static Manager.AppUtility.ApplicationSettings;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using Manager.Util.Exceptions;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using static Manager.Util.MStructure;
using File = System.IO.File;

namespace Manager.Database.Autotests
{

    [Serializable]
    public class AutotestTemplate : INotifyPropertyChanged, ICloudDataSourceFile, IDisposable
    {
        /// <summary>
        /// Taken once, when the object is built, from the current dealer settings; SetDataSource
        /// compares its OEMVersion with the owner written in the file.
        /// </summary>
        DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        public event EventHandler<EventArgs<bool>> ModifiedChanged;

        /// <summary>
        /// Parent id given to every autotest parsed from the data section, and to the links created
        /// when the file has no tree-view section.
        /// </summary>
        public const string rootId = "-1";
        /// <summary>
        /// Archive entry holding the template XML. SetDataSource reads it, and Save creates it
        /// first if it is missing.
        /// </summary>
        private const string autotestTmpltXmlFile = "ATs.atmp";

        #region FIELDS

        /// <summary>
        /// True only for a template made by the parameterless constructor, until a save succeeds.
        /// </summary>
        private bool isVirtual;
        private string name;
        /// <summary>
        /// Set while parsing when a footer had to receive a screen result command. The file
        /// constructor then leaves Modified true, so the added command is not lost silently.
        /// </summary>
        private bool mustSaveBeforeAction;
        /// <summary>
        /// Image path inside ZipArchive or complete path, if archive is empty
        /// </summary>
        private ZipFileInfo fileArchiveInfo;
        public DataStorageType DataStorageType { get; set; } = DataStorageType.None;

        public string crc { get; set; }
        
        public Header Header { get; set; }
        public AutotestCollection AutotestItems { get; set; }

        /// <summary>
        /// Starts true, so a new template counts as changed until it is saved. The file constructor
        /// clears it unless MustSaveBeforeAction was set.
        /// </summary>
        private bool modified = true;
        /// <summary>
        /// Last time used to generate a UniqueShortcutCode in parseProperties. It keeps generated
        /// codes at least 1 ms apart within one template.
        /// </summary>
        private DateTime lastUniqueShortcutTime = DateTime.MinValue;
        /// <summary>
        /// Tree-view entries: folders, and links that point to autotests by id.
        /// </summary>
        private IAutotestTreeListItemCollection links = new IAutotestTreeListItemCollection();
        public CloudFileInformation CloudFileInfo { get; set; }
        public bool IsVirtual
        {
            get
            {
                return isVirtual;
            }
            private set { isVirtual = value; }
        }
        public string Name
        {
            get { return name; }
            // The setter goes through OnPropertyChanged, which also sets Modified to true, even
            // when the constructors assign the name.
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }
        public bool MustSaveBeforeAction
        {
            get { return mustSaveBeforeAction; }
            set
            {
                mustSaveBeforeAction = value;
                OnPropertyChanged("MustSaveBeforeAction");
            }
        }
        /// <summary>
        /// The setter raises ModifiedChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
            set
            {
                modified = value;
                OnModifiedChanged(new EventArgs<bool>(modified));
            }
        }

        public bool IsLoading { get; set; }
        private void OnModifiedChanged(EventArgs<bool> e)
        {
            ModifiedChanged?.Invoke(this, e);
        }

        public ZipFileInfo FileArchiveInfo
        {
            get { return fileArchiveInfo; }
            set
            {
                fileArchiveInfo = value;
            }
        }
        /// <summary>
        /// AT_RootTemplate.StringValue
        /// </summary>
        public XDocument XDoc { get; set; }

        #endregion

        /// <summary>
        /// Folder for this template's images inside the archive. For example, GUID "ab12" gives
        /// Path.Combine(AUTOTEST_IMAGE_FOLDER, "ab12"). It throws when the header GUID is null or
        /// empty.
        /// </summary>
        public string ImagePath => string.IsNullOrEmpty(Header.GUID) ? throw new Exception("Header guid is null") : Path.Combine(Constants.AUTOTEST_IMAGE_FOLDER, Header.GUID);
        public IAutotestTreeListItemCollection TreeViewLinks
        {
            get
            {
                return links;
            }
            set { links = value; }
        }

        #region CONSTRUCTORS

        /// <summary>
        /// Creates an empty, virtual template with a fresh GUID, a temp-folder archive name, the
        /// current region and the default group name.
        /// </summary>
        public AutotestTemplate()
        {
            AutotestItems = new AutotestCollection();
            Header = new Header();

            // The hyphens are removed, leaving 32 hex characters. The same format is used when a
            // loaded header has no GUID.
            Header.GUID = System.Guid.NewGuid().ToString().Replace("-", "");
            IsVirtual = true;
            // The archive gets a random file name in the temp folder. It is only written to disk
            // by a later save.
            FileInfo path = new FileInfo(Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString().Replace("-", "")));
            FileArchiveInfo = new ZipFileInfo(path);
            FileArchiveInfo.ZipArchive = new ZipFile(path.FullName, Encoding.UTF8);

            // Sets the shared static AutotestChildRegion to the current region, so other code
            // reading it sees this template's region.
            Constants.AutotestChildRegion = Constants.CurrentRegion;
            Header.DatabaseRegion = Constants.AutotestChildRegion;

            // The list handlers are attached here, so later item or link changes set Modified; the
            // Name assignment below marks it through OnPropertyChanged anyway.
            TreeViewLinks.ListChanged += TreeViewLinks_ListChanged;
            AutotestItems.ListChanged += AutotestItems_ListChanged;
            Name = MString.RemoveSpecialCharacters(ResourceDealer.Properties.Resources.NewGroupOfAutotests);
        }

        /// <summary>
        /// Keeps tree-view names in step with autotest names. When an autotest's Name changes, the
        /// non-shortcut AutotestLink with the same id gets the new name. Every list change, of any
        /// kind, marks the template as modified.
        /// </summary>
        private void AutotestItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name.Equals("Name"))
            {
                AutotestCollection list = sender as AutotestCollection;
                // NewIndex is the position of the changed item in the list that raised the event.
                Autotest autotest = list[e.NewIndex];

                IAutotestTreeListItem link = this.TreeViewLinks.FirstOrDefault(x => x is AutotestLink && !x.IsShortcut && autotest.Id == ((AutotestLink)x).AutotestID);
                if (link != null)
                {
                    link.IsLoading = true;
                    link.Name = autotest.Name;
                    link.IsLoading = false;
                }
            }
            Modified = true;
        }

        private void TreeViewLinks_ListChanged(object sender, ListChangedEventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Loads a template from an archive file. SetDataSource must run first because it fills
        /// XDoc, which parseAutotestFile reads. The handlers are attached only after parsing, so
        /// building the lists does not fire them.
        /// </summary>
        public AutotestTemplate(string autotestfileName)
        {
            IsLoading = true;
            ZipFileInfo zipArchive = new ZipFileInfo(new FileInfo(autotestfileName));

            // FileInfo.Name includes the extension, so the template name is the file name as it
            // appears on disk.
            Name = zipArchive.FileInfo.Name;
            SetDataSource(zipArchive);
            AutotestItems = new AutotestCollection();
            parseAutotestFile(XDoc.Root);

            // MustSaveBeforeAction is set only when parsing added a missing footer command;
            // Modified then stays true.
            if (!MustSaveBeforeAction) Modified = false;
            IsVirtual = false;
            
            AutotestItems.ListChanged += AutotestItems_ListChanged;
            TreeViewLinks.ListChanged += TreeViewLinks_ListChanged;
            IsLoading = false;
        }
        #endregion

        #region METHODS

        /// <summary>
        /// SetDataSource
        /// </summary>
        /// <param name="archive"></param>
        private void SetDataSource(ZipFileInfo archive)
        {
            // Reuses an archive already held by the ZipFileInfo and opens one from disk only when
            // there is none. Any read failure is replaced with the generic "Can not set
            // Datasource." exception.
            FileArchiveInfo = archive;
            try
            {
                if (FileArchiveInfo.ZipArchive == null)
                {
                    ReadOptions readOptions = new ReadOptions();
                    readOptions.Encoding = Encoding.UTF8;
                    FileArchiveInfo.ZipArchive = ZipFile.Read(archive.FileInfo.FullName, readOptions);
                }
            }
            catch
            {
                throw new Exception("Can not set Datasource.");
            }
            try
            {
                // If the archive has no such entry, the indexer gives null and the next line
                // throws. The catch below turns that into the corrupted-file message.
                ZipEntry xmlResources = FileArchiveInfo.ZipArchive[autotestTmpltXmlFile];
                if (xmlResources.FileName.EndsWith(".atmp"))
                {
                    xmlResources.AlternateEncoding = Encoding.UTF8;
                    using (CrcCalculatorStream resourceXDocument = xmlResources.OpenReader())
                    {
                        using (StreamReader sr = new StreamReader(resourceXDocument, Encoding.UTF8))
                        {
                            string content = sr.ReadToEnd();
                            XDoc = XDocument.Parse(content);

                            #region CHECK CRC START

                            CRCheck checkCRCAT = new CRCheck();
                            // The check value is computed over the content that CRCheck extracts
                            // for the root tag. It is compared with the root's Id attribute, which
                            // Save fills by the same computation.
                            string contentCheckCRCAT = checkCRCAT.getContentForElsalixCrcChecking(content, AT_RootTemplates.StringValue);
                            if (!checkCRCAT.CheckContentWithCrc(XDoc.Root.Attribute(Id.StringValue).Value, contentCheckCRCAT))
                            {
                                // With Constants.Nadstandard set, a mismatch only shows an info
                                // box and loading continues; otherwise it aborts.
                                if (Constants.Nadstandard)
                                {
                                    Prompt.ShowMessageBoxInfo("Crc Error. Ampak te spustimo skuzi.");
                                }
                                else
                                    throw new MessageBoxException(Messages.FileIsEmptyOrCorrupted);
                            }

                            #endregion

                            #region VALIDATES THE CORRECT OEM GROUP

                            // The owner is read from Header/FileOwner and uppercased before
                            // lookup. A missing element throws here and ends in the catch below.
                            CommonData.OEMVersion? oem = CommonData.GetOEM(XDoc.Root.Element(MStructure.Header.StringValue).Element(FileOwner.StringValue).Value.ToUpper());
                            if (DealerSpecificProperties.OEMVersion != oem)
                            {
                                if (Constants.Nadstandard)
                                {
                                    Prompt.ShowMessageBoxInfo("OEM ni pravi, ampak te spustimo skuzi.");
                                }
                                else
                                    throw new Exception(Messages.NotSupportedOEM);
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the block, including the CRC and OEM checks above, reaches the
                // caller as the same corrupted-file message with the update hint. The original
                // exception is only logged.
                MLogger.WriteError("FileIsEmptyOrCorrupted", ex, true);
                throw new MessageBoxException(Messages.FileIsEmptyOrCorrupted + Environment.NewLine + Messages.ToAvoidIssuesFilesUpdate);
            }
        }

        /// <summary>
        /// parse whole template-file
        /// </summary>
        /// <param name="xdoc"></param>
        private void parseAutotestFile(XElement xdoc)
        {
            // Builds the model from the root element: the header first, then the autotests, then
            // the links, which need the parsed autotests to resolve their ids.
            try
            {
                this.Header = new Header(xdoc.Element(MStructure.Header.StringValue));
                // Copies the file's region into the shared static, replacing the value set by any
                // earlier template.
                Constants.AutotestChildRegion = Header.DatabaseRegion;

                // A GUID is required by ImagePath, so a file without one gets a new one.
                if (string.IsNullOrEmpty(Header.GUID))
                {
                    Header.GUID = System.Guid.NewGuid().ToString().Replace("-", "");
                }

                // Descendants matches Autotests elements at any depth under the data tag. Each one
                // adds its direct Autotest children with parent rootId.
                foreach (var item in xdoc.Element(MStructure.AT_DataTag.StringValue).Descendants(MStructure.Autotests.StringValue))
                {
                    AutotestItems.AddRange(parseAutotests(item, rootId));
                }
                parseLinks(xdoc.Element(MStructure.AT_TreeVIew.StringValue), AutotestItems);
            }
            catch (System.Exception exception)
            {
                MLogger.WriteError("Parsing AutotestFile error", exception, true);
                throw;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every property change also marks the template as modified.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            Modified = true;
        }

        public void SetModified()
        {
            this.Modified = true;
        }

        public void SetModifiedFalse()
        {
            this.Modified = false;
        }

        /// <summary>
        /// check if image is referenced in any of Autotest.Step and in Autotest.Steps.Step
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public bool ImageHasReference(string imagePath)
        {
            // Only items whose exact type is Autotest are scanned. Both sides are compared as
            // FileInfo full paths, so relative names resolve against the same working directory. A
            // match on a header step image, or on the Search parameter of any flow command, counts
            // as a reference.
            foreach (var atItem in this.AutotestItems.Where(x => x.GetType().Equals(typeof(Autotest))))
            {
                foreach (var singleStep in atItem.Steps)
                {
                    //Header
                    if (singleStep is HeaderStep && ((HeaderStep)singleStep).Image != null && !string.IsNullOrEmpty(((HeaderStep)singleStep).Image.ImageFileName) && new System.IO.FileInfo(((HeaderStep)singleStep).Image.ImageFileName).FullName.Equals(new FileInfo(imagePath).FullName))
                    {
                        return true;
                    }

                    //Commands
                    foreach (var item in singleStep.Commands)
                    {
                        if (item is ATCFlowCommand)
                        {
                            var pms = ((item as ATCFlowCommand).Parameters).FirstOrDefault(x => x.TypeId == CommandParameterType.Search);
                            if (pms != null && !string.IsNullOrEmpty(pms.Value) && new System.IO.FileInfo(pms.Value).FullName.Equals(new FileInfo(imagePath).FullName))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (AutotestItems != null)
                AutotestItems.ListChanged -= AutotestItems_ListChanged;
            if (TreeViewLinks != null)
                TreeViewLinks.ListChanged -= TreeViewLinks_ListChanged;

            FileArchiveInfo?.Dispose();

        }

        /// <summary>
        /// Resets the name and appends deep copies of the other template's items and links after
        /// any existing ones. Each Add fires ListChanged, which marks this template as modified.
        /// </summary>
        public void UpdateWithTemplate(AutotestTemplate defaultAutotests)
        {
            Name = MString.RemoveSpecialCharacters(ResourceDealer.Properties.Resources.NewGroupOfAutotests);
            foreach (var item in defaultAutotests.AutotestItems)
            {
                AutotestItems.Add(item.DeepCopy(false) as Autotest);
            }
            foreach (var item in defaultAutotests.links)
            {
                links.Add(item.DeepCopy(false));
            }
        }

        /// <summary>
        /// Works on the passed template, not on this instance. It first tries
        /// ImagePath\proposedName; while an archive entry has that relative path, it tries a random
        /// five-digit subfolder, for example ImagePath\48213\a.png.
        /// </summary>
        public string CreateImageResourcePath(AutotestTemplate template, string proposedName)
        {
            Random randomNumber = new Random();
            string newName = Path.Combine(template.ImagePath, proposedName);
            while (template.FileArchiveInfo.ZipArchive.Entries.Any(x => MPath.IsEqualRelativePath(x.FileName, newName)))
            {
                newName = Path.Combine(template.ImagePath, $"{randomNumber.Next(10000, 99999)}\\{proposedName}");
            }
            return newName;
        }

        /// <summary>
        /// parse inner structure of AT_RootTemplates xDoc
        /// </summary>
        /// <param name="xTreeView"></param>
        /// <param name="list"></param>
        private void parseLinks(XElement xTreeView, IEnumerable<Autotest> AutotestItems)
        {
            // With a tree-view section, each AT_Node becomes a folder or an autotest link. Without
            // one, each autotest gets a root-level link that carries its name and id.
            if (xTreeView != null)
            {
                foreach (var xnode in xTreeView.Elements(AT_Node.StringValue))
                {
                    // xAutotest.Attribute(AT_Type.StringValue).Value may equals "null" or ""
                    LinkNodeType linkType = LinkNodeType.Folder;
                    // TryParse fails on the "null" or "" values mentioned above, so such a node
                    // stops the whole load.
                    if (!Enum.TryParse(xnode.Element(AT_Type.StringValue).Value, out linkType)) throw new ArgumentNullException("can not define Link Type in Autotest");

                    switch (linkType)
                    {
                        case LinkNodeType.Folder:
                            {
                                AutotestFolder folder = new AutotestFolder(this, xnode);
                                this.TreeViewLinks.Add(folder);

                                break;
                            }
                        case LinkNodeType.Autotest:
                            {
                                AutotestLink autotestLink = new AutotestLink(this, xnode);
                                try
                                {
                                    // The cast gives null for a missing AT_Link element, so no
                                    // item matches. A link whose id matches no autotest keeps
                                    // whatever AutotestID its constructor set.
                                    var item = AutotestItems.FirstOrDefault(x => x.Id == (string)xnode.Element(AT_Link.StringValue));
                                    if (item != null)
                                        autotestLink.AutotestID = item.Id;
                                }
                                catch
                                {
                                    throw new ArgumentNullException("Empty link value");
                                }
                                this.TreeViewLinks.Add(autotestLink);
                            }
                            break;
                    }
                }
            }
            else
            {
                foreach (var item in AutotestItems)
                {
                    AutotestLink autotestLink = new AutotestLink(this, item.Name, rootId);
                    autotestLink.AutotestID = item.Id;
                    this.TreeViewLinks.Add(autotestLink);
                }
            }
        }

        /// <summary>
        /// parse tag list of Autotests. "AT_DataTag" from whole template-file description
        /// </summary>
        /// <param name="xAutotest"></param>
        private IEnumerable<IAutotestTreeListItem> parseAutotests(XElement xATs, string parentId)
        {
            // Returns only the direct Autotest children of the element, in document order, all
            // with the given parent id.
            List<IAutotestTreeListItem> itemList = new List<IAutotestTreeListItem>();

            Autotest autotest;
            foreach (var xAutotest in xATs.Elements(MStructure.Autotest.StringValue))
            {
                autotest = ParseAutotestItem(parentId, xAutotest);
                itemList.Add(autotest);
            }
            return itemList;
        }

        /// <summary>
        /// parse whole Autotest item with subtags
        /// </summary>
        /// <param name="xAutotest"></param>
        /// <returns></returns>
        private Autotest ParseAutotestItem(string parentId, XElement xAutotest)
        {
            // The Id attribute and the AT_Steps element must exist, or the lookups below throw.
            // Header and footer are optional. The steps are added in the order header, general
            // steps, footer.
            Autotest item = new Autotest(this, parentId);
            item.Id = xAutotest.Attribute(MStructure.Id.StringValue).Value;
            parseProperties(item, xAutotest.Element(AT_Properties.StringValue));

            if (xAutotest.Element(AT_Header.StringValue) != null)
                item.Steps.Add(new HeaderStep(item, xAutotest.Element(AT_Header.StringValue)));


            if (xAutotest.Element(AT_Steps.StringValue).Elements().Count() > 0)
            {
                foreach (var xstep in xAutotest.Element(AT_Steps.StringValue).Elements(AT_step.StringValue))
                {
                    item.Steps.Add(new GeneralStep(xstep, item));
                }
            }
            if (xAutotest.Element(AT_Footer.StringValue) != null)
            {
                var footer = new FooterStep(item, xAutotest.Element(AT_Footer.StringValue));
                // A footer without a ScreenResults_Ritest or ALSP command gets a screen result
                // command added. The template is flagged so it must be saved.
                if (!footer.Commands.Any(x => x.Id == (int)(ATCType.ScreenResults_Ritest) || x.Id == (int)ATCType.ALSP))
                {
                    item.AutotestTemplate.Modified = true;
                    item.AutotestTemplate.MustSaveBeforeAction = true;
                    footer.Commands.AddScreenResultCommand();
                }
                item.Steps.Add(footer);
            }
            return item;
        }

        /// <summary>
        /// parse Properties from Autotest tag
        /// </summary>
        /// <param name="item"></param>
        /// <param name="xProperties"></param>
        private void parseProperties(Autotest item, XElement xProperties)
        {
            // Without a properties element, the autotest keeps the shortcut code its constructor
            // gave it.
            if (xProperties != null)
            {
                // The code the constructor gave is dropped, so an autotest whose properties
                // hold none gets its own one below.
                item.UniqueShortcutCode = null;
                foreach (var xProp in xProperties.Elements(AT_Property.StringValue))
                {
                    parseProperty(item, xProp);
                }
                if (string.IsNullOrEmpty(item.UniqueShortcutCode))
                {
                    // A clock reading less than 1 ms after the last code, or earlier than it, is
                    // moved to last + 1 ms. For example, two reads at 12:00:00.000 give .000 and
                    // .001, so codes never repeat within a template.
                    DateTime codeTime = DateTime.Now;
                    if ((codeTime - lastUniqueShortcutTime).TotalMilliseconds < 1)
                        codeTime = lastUniqueShortcutTime.AddMilliseconds(1);
                    lastUniqueShortcutTime = codeTime;
                    item.UniqueShortcutCode = Manager.Util.MDateTime.GetHexFromTotalMiliseconds(codeTime);
                }
            }
        }
        /// <summary>
        /// parse a single property node
        /// </summary>
        /// <param name="item"></param>
        /// <param name="xProp"></param>
        private void parseProperty(Autotest item, XElement xProp)
        {
            // The Type attribute selects the field to set. Unknown types are ignored, and a
            // boolean value that bool.TryParse rejects leaves the item's current value. A missing
            // Type attribute throws.
            string propertyType = xProp.Attribute(AT_Type.StringValue).Value;
            #region PARSING
            if (propertyType.Equals(ATProp_Readonly.StringValue))
            {
                bool value;
                if (bool.TryParse(xProp.Value, out value))
                    item.Readonly = value;
            }
            else if (propertyType.Equals(ATProp_ShortcutCode.StringValue))
            {
                string value = xProp.Value;
                item.ShortcutCode = value;
            }
            else if (propertyType.Equals(ATProp_UniqueShortcutCode.StringValue))
            {
                string value = xProp.Value;
                item.UniqueShortcutCode = value;
            }
            else if (propertyType.Equals(ATProp_SwitchAdapter.StringValue))
            {
                bool value;
                if (bool.TryParse(xProp.Value, out value))
                    item.UseSwitchAdapter = value;
            }
            else if (propertyType.Equals(ATProp_InstructedPerson.StringValue))
            {
                bool value;
                if (bool.TryParse(xProp.Value, out value))
                    item.InstructedPerson = value;
            }
            else if (propertyType.Equals(ATProp_Optimizer.StringValue))
            {
                bool value;
                if (bool.TryParse(xProp.Value, out value))
                    item.Optimizer = value;
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds XDoc as a root holding the header, a tree view with every list entry's XML in
        /// the given order, and one Autotests element. Only autotests referenced by an AutotestLink
        /// directly in the list are written, each once, in first-reference order. Items with no
        /// link are left out of the saved file.
        /// </summary>
        public void CreateAutotestTemplateXML(IEnumerable<IAutotestTreeListItem> list)
        {
            try
            {
                List<string> autotestIDs = new List<string>();

                XElement xRoot = new XElement(AT_RootTemplates.StringValue, "");
                xRoot.Add(createNewHeader());
                XElement treeNodes = new XElement(AT_TreeVIew.StringValue, "");
                foreach (var item in list)
                {
                    treeNodes.Add(item.ToXML());
                    if (item is AutotestLink)
                    {
                        autotestIDs.Add((item as AutotestLink).AutotestID);
                    }
                }
                xRoot.Add(treeNodes);

                XElement rootDataTag = new XElement(AT_DataTag.StringValue, "");

                XElement autotestsTag = new XElement(MStructure.Autotests.StringValue, "");
                foreach (var autotestId in autotestIDs.Distinct())
                {
                    var item = this.AutotestItems.FirstOrDefault(x => x.Id == autotestId);
                    if (item != null)
                        autotestsTag.Add(item.ToXML());
                }
                rootDataTag.Add(autotestsTag);
                xRoot.Add(rootDataTag);

                XDoc = new XDocument();
                XDoc.Add(xRoot);
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on Creating AutotestTemplate xml", e, true);
                throw e;
            }
        }

        private XElement createNewHeader()
        {
            return this.Header.ToXML();
        }

        /// <summary>
        /// Calls to this method are removed from builds without the DEBUG symbol. It follows Save()
        /// with an empty path, except that it does not create a missing ATs.atmp entry first.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        /// <summary>
        /// use ONLY in DEBUG mode. Is equal to Save(), except StreamWriter is customized. Only for debug purpose
        /// </summary>
        /// <param name="doc"></param>
        public void SaveDebug()
        {
            try
            {
                #region XDOC
                ZipEntry xmlResources = FileArchiveInfo.ZipArchive[autotestTmpltXmlFile];
                if (xmlResources.FileName.EndsWith(".atmp"))
                {
                    using (StringWriter sw = new Utf8StringWriter())
                    {
                        var xDocumentToSauve = this.XDoc.Root;

                        #region CALC CRC

                        CRCheck checkCRCAT = new CRCheck();
                        string contentCheckCRCAT = checkCRCAT.getContentForElsalixCrcChecking(xDocumentToSauve.ToString(), AT_RootTemplates.StringValue);

                        string crc = checkCRCAT.ComputeCRC(contentCheckCRCAT);
                        xDocumentToSauve.SetAttributeValue(Id.StringValue, crc);
                        #endregion

                        xDocumentToSauve.Save(sw, SaveOptions.None);
                        FileArchiveInfo.ZipArchive.UpdateEntry(xmlResources.FileName, sw.ToString(), Encoding.UTF8);
                    }
                }
                #endregion

                #region IMAGE-REMOVE
                foreach (var imagePath in FileArchiveInfo.ZipArchive.Entries.Where(y => !y.IsDirectory && y.FileName.StartsWith(Constants.AUTOTEST_IMAGE_FOLDER + "/")).Select(x => x.FileName).ToList())
                {
                    if (!ImageHasReference(imagePath)) FileArchiveInfo.ZipArchive.RemoveEntry(imagePath);
                }
                #endregion

                #region SAVE
                FileArchiveInfo.Save();
                if (ApplicationSettingsPOCO.LastUsedAutotestCollection.ContainsKey(Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion)))
                {
                    ApplicationSettingsPOCO.LastUsedAutotestCollection[Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion)] = FileArchiveInfo.FileInfo.FullName;
                }
                else
                {
                    ApplicationSettingsPOCO.LastUsedAutotestCollection.Add(Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion), FileArchiveInfo.FileInfo.FullName);
                }

                this.Modified = false;
                this.IsVirtual = false;
                #endregion
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, ex, true);
                Prompt.ShowMessageBoxError(Messages.SavingError + " \r\n" + Resources.PossibleReasons + ": \r\n" + Messages.FileIsInUse);
            }
        }
        /// <summary>
        /// Saves similar to Save()
        /// </summary>
        /// <param name="path">path to file with filename</param>
        public void SaveAs(string path)
        {
            Save(path);
        }

        /// <summary>
        /// Writes the XML with a fresh CRC, removes unreferenced images, saves the archive in place
        /// or to the given path, and records the file for the header's region. On failure it logs
        /// and shows an error, and the exception does not reach the caller.
        /// </summary>
        public void Save(string path = "")
        {
            try
            {
                #region XDOC

                // Makes sure the entry exists so the indexer below finds it. Its placeholder text
                // is replaced a few lines later.
                if (FileArchiveInfo.ZipArchive.Entries.FirstOrDefault(x => x.FileName.Equals(autotestTmpltXmlFile)) == null)
                {
                    FileArchiveInfo.ZipArchive.UpdateEntry(autotestTmpltXmlFile, "empty file");
                }

                ZipEntry xmlResources = FileArchiveInfo.ZipArchive[autotestTmpltXmlFile];
                if (xmlResources.FileName.EndsWith(".atmp"))
                {
                    using (StringWriter sw = new Utf8StringWriter())
                    {
                        var xDocumentToSauve = this.XDoc.Root;

                        #region CALC CRC

                        CRCheck checkCRCAT = new CRCheck();
                        string contentCheckCRCAT = checkCRCAT.getContentForElsalixCrcChecking(xDocumentToSauve.ToString(), AT_RootTemplates.StringValue);

                        // The value is stored in the root's Id attribute. SetDataSource recomputes
                        // it from the read text and compares the two on load.
                        string crc = checkCRCAT.ComputeCRC(contentCheckCRCAT);
                        xDocumentToSauve.SetAttributeValue(Id.StringValue, crc);
                        #endregion

                        xDocumentToSauve.Save(sw, SaveOptions.None);
                        FileArchiveInfo.ZipArchive.UpdateEntry(xmlResources.FileName, sw.ToString(), Encoding.UTF8);
                    }
                }
                #endregion

                #region IMAGE-REMOVE
                // The names are copied with ToList before any entry is removed, so the archive's
                // entry collection is not changed while it is being enumerated.
                foreach (var imagePath in FileArchiveInfo.ZipArchive.Entries.Where(y => !y.IsDirectory && y.FileName.StartsWith(Constants.AUTOTEST_IMAGE_FOLDER + "/")).Select(x => x.FileName).ToList())
                {
                    if (!ImageHasReference(imagePath)) FileArchiveInfo.ZipArchive.RemoveEntry(imagePath);
                }
                #endregion

                #region SAVE
                if (string.IsNullOrEmpty(path)) FileArchiveInfo.Save();
                else FileArchiveInfo.SaveAs(path);
                // Keyed by the region value of the header, so each region remembers the file last
                // saved for it.
                if (ApplicationSettingsPOCO.LastUsedAutotestCollection.ContainsKey(Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion)))
                {
                    ApplicationSettingsPOCO.LastUsedAutotestCollection[Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion)] = FileArchiveInfo.FileInfo.FullName;
                }
                else
                {
                    ApplicationSettingsPOCO.LastUsedAutotestCollection.Add(Manager.AppUtility.RegionHelper.GetRegionValue(this.Header.DatabaseRegion), FileArchiveInfo.FileInfo.FullName);
                }

                // Reached only when every step above succeeded. After a failure, Modified and
                // IsVirtual keep their old values.
                this.Modified = false;
                this.IsVirtual = false;
                #endregion
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, ex, true);
                Prompt.ShowMessageBoxError(Messages.SavingError + " \r\n" + Resources.PossibleReasons + ": \r\n" + Messages.FileIsInUse);
            }
        }
        #endregion

        /// <summary>
        /// Read-only view of a template file. Read loads the file through the file constructor,
        /// copies the header, links, items and file info, and disposes the template, and so its
        /// archive, before returning. The private constructor keeps Read as the only way to create
        /// one.
        /// </summary>
        public sealed class ReadonlyData
        {
            public Header Header { get; private set; }
            public IAutotestTreeListItemCollection TreeViewLinks { get; private set; }
            public AutotestCollection AutotestItems { get; private set; }
            public FileInfo FileInfo { get; private set; }


            ReadonlyData()
            {

            }

            public static ReadonlyData Read(string atmpx)
            {
                using (AutotestTemplate autoTestTemplate = new AutotestTemplate(atmpx))
                {
                    return new ReadonlyData()
                    {
                        Header = autoTestTemplate.Header,
                        TreeViewLinks = autoTestTemplate.TreeViewLinks,
                        AutotestItems = autoTestTemplate.AutotestItems,
                        FileInfo = autoTestTemplate.fileArchiveInfo.FileInfo,
                    };
                }

            }

        }        
    }

}
