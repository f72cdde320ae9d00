/*
 * Keeps the list of custom inspection definitions for one file, loads it with a checksum test and
 * saves it back. Any change to the list sets Modified, which raises ModifiedChanged; a successful
 * load or save resets it. The file holds a Header element and a Data element with one
 * CustomInspectionTest child per inspection. The root's Id attribute holds a CRC over the content,
 * which both load and save compute with CRCheck.
 */
using ResourceDealer.Properties;
using System;

using System.ComponentModel;
using System.Xml.Linq;

using Manager.Database.GUIDataHelper;
using Manager.Database.Exceptions;
using Manager.Util;
using Manager.Util.Exceptions;
using Manager.AppUtility;
using Manager.WindowsComponents;

namespace Manager.Database.DataSets
{
    public class CustomInspections : BindingList<CustomInspectionDefinition>
    {
        #region Variables

        private bool _Modified=false;

        private XElement _xElement = new XElement(MStructure.Data.StringValue);
        private Header _Header = new Header();
        /// <summary>
        /// The root element name that Save writes.
        /// </summary>
        private readonly string inspectionDefinitions = "InspectionDefinitions";

        #endregion Variables

        #region Constructor
        public CustomInspections() : base()
        {
            // Subscribed before any load, so items added by parseFile also set Modified; parseFile
            // resets it at the end.
            ListChanged += CustomInspections_ListChanged;
        }

        private void CustomInspections_ListChanged(object sender, ListChangedEventArgs e)
        {
            Modified = true;
        }

        public CustomInspections(string fileName) : this()
        {
            // An empty name or a missing file leaves an empty list with FileName null, and no
            // error is shown.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            if (!new System.IO.FileInfo(fileName).Exists)
            {
                return;
            }
            FileName = fileName;
            parseFile(FileName);
        }
        #endregion Constructor


        /// <summary>
        /// The checksum is stored in the root's Id attribute and computed over the content
        /// getContentForElsalixCrcChecking extracts from the root text. Save must use the same call
        /// and the same root name, or loading fails.
        /// </summary>
        private void parseFile(string fileName)
        {
            try
            {

                XDocument xDocument = XDocument.Load(fileName);

                XElement root = xDocument.Root;
                CRCheck cRCheck = new CRCheck();
                var xmlLoadedContent = cRCheck.getContentForElsalixCrcChecking(root.ToString(), inspectionDefinitions);
                if (!cRCheck.ComputeCRC(xmlLoadedContent).Equals(root.Attribute(MStructure.Id.StringValue).Value))
                {
                    // With Constants.Nadstandard set, a mismatch only shows a warning and loading
                    // goes on. Otherwise the exception thrown here is caught below.
                    if (Constants.Nadstandard)
                    {
                        Prompt.ShowMessageBoxWarning("Spet imaš napačen CRC. Lahko te spustimo skozi, vendar te bo stalo eno pivo. !!!");
                    } 
                    else
                    {
                        throw new MessageBoxException(Messages.FileIsEmptyOrCorrupted);
                    }
                }

                // The Header and Data elements are required; a missing one throws
                // NullReferenceException, which the catch below handles.
                Header = new Header(xDocument.Root.Element(MStructure.Header.StringValue));
                foreach (var inspectionElement in xDocument.Root.Element(MStructure.Data.StringValue).Elements(MStructure.CustomInspectionTest.StringValue))
                {
                    this.Add(new CustomInspectionDefinition(inspectionElement));
                }

                Modified = false;
            }
            catch (Exception ex)
            {
                // Every failure, including a checksum mismatch, is logged and shown as a parsing
                // error and is not rethrown. The caller gets a list holding whatever was added
                // before the failure, and Modified stays true if any item was added.
                MLogger.WriteError(nameof(CustomInspectionDefinition) + "." + nameof(parseFile), ex);

                Prompt.ShowMessageBoxError(ErrorMessages.ParsingError);
            }
        }


        public string FileName
        {
            get;
            set;
        }

        public bool Modified
        {
            get
            {
                return _Modified;
            }
            set
            {
                _Modified = value;
                // ModifiedChanged is raised on every set, even when the value does not change.
                OnModifiedChanged(new EventArgs<bool>(_Modified));
            }
        }

        public XElement XElement
        {
            get
            {
                return _xElement;
            }
            private set
            {
                _xElement = value;
            }
        }

        public Manager.Database.GUIDataHelper.Header Header
        {
            get
            {
                return _Header;
            }
            set
            {
                _Header = value;
            }
        }

        public void Save(string fileName)
        {
            try
            {
                // FileName changes before writing, so it holds the new name even if the save
                // fails.
                FileName = fileName;
                XDocument xDocument = new XDocument(new XElement(inspectionDefinitions));

                //Header
                xDocument.Root.Add(Header.ToXML());

                //Data
                xDocument.Root.Add(new XElement(MStructure.Data.StringValue));

                foreach (CustomInspectionDefinition inspection in this)
                {
                    // Each inspection's own XElement is written, so edits to its item list count
                    // only if they were also written to that element. Add clones an element that
                    // already has a parent, such as one loaded from a file; an element without a
                    // parent becomes part of this document.
                    xDocument.Root.Element(MStructure.Data.StringValue).Add(inspection.XElement);
                }


                var root = xDocument.Root;
                var cRCheck = new CRCheck();
                var xmlContent = cRCheck.getContentForElsalixCrcChecking(root.ToString(), inspectionDefinitions);
                string checkSum = cRCheck.ComputeCRC(xmlContent);
                // The checksum is computed over the finished tree and then stored in the root's Id
                // attribute, where parseFile reads it.
                root.SetAttributeValue(MStructure.Id.StringValue, checkSum);


                xDocument.Save(fileName);

                // Modified is reset only after the file is written.
                Modified = false;
            }
            catch
            {
                // Any failure is reported as FileSaveException for the file name; the original
                // exception is not passed on.
                throw new FileSaveException(fileName);
            }
        }
        private void OnModifiedChanged(EventArgs<bool> e)
        {
            ModifiedChanged?.Invoke(this, e);

        }
        public event EventHandler<EventArgs<bool>> ModifiedChanged;
    }
}
