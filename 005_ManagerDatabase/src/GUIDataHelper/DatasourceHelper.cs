/*
 * Builds new datasource archives and formats values as text for storage and display. Each
 * createNewDatasource overload opens a zip at the target path and builds or parses an XML document
 * with a Database root. It stamps that root with a checksum in the Id attribute, adds it as the
 * DataSource.padf entry, attaches the archive to the ZipFileInfo and saves it. The createNewHeader
 * overloads start from one default header and swap in region ids. ValueToString gives the stored
 * form of a value and ValueToCaption the displayed form, both chosen by data type id.
 * FindAlternativeName picks an unused entry name by adding a numeric suffix.
 */
namespace Manager.Database.GUIDataHelper
{
    using Ionic.Zip;
    using InterLayer.BaseClasses.Regions;
    using InterLayer.Common;
    using InterLayer.Core;
    using Manager.AppUtility;
    using Manager.Util;
    using ResourceDealer.Properties;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Util;

    /// <summary>
    /// Helper object for handling the GUI datasource
    /// </summary>
    public static class DatasourceHelper
    {
        /// <summary>
        /// Read once, when the class is first initialized, from
        /// DealerSpecificPropertiesBase.Current, so later changes to Current are not seen here;
        /// createNewHeader takes its FileOwner value from it.
        /// </summary>
        private static DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Creates a new datasource.
        /// </summary>
        /// <returns>A new ZipFileInfo object, but the function also writes the new DataSource.padf to the new ZipFile.</returns>
        public static ZipFileInfo createNewDatasource(ZipFileInfo zipFI, bool createRootElement)
        {
            // The archive is opened at the path the ZipFileInfo already points to, and the same
            // ZipFileInfo object is returned after it has been changed.
            var zipFile = new ZipFile(zipFI.FileInfo.FullName);

            // Set the encoding.
            zipFile.AlternateEncodingUsage = ZipOption.Always;
            // With ZipOption.Always, entry names are always written as UTF-8, not only when a name
            // needs it.
            zipFile.AlternateEncoding = Encoding.UTF8;

            XDocument xdoc;

            // With a root, Data holds one StructureObject from createROOTXElement. Without one,
            // Data gets an empty string as content, so it is written as an open and close tag pair
            // rather than as a self-closing element.
            if (createRootElement)
            {
                xdoc = new XDocument(
                    new XDeclaration("1.0", "UTF-8", "yes"),
                    new XElement("Database",
                        createNewHeader(),
                        new XElement("Data", createROOTXElement())));
            }
            else
            {
                xdoc = new XDocument(
                    new XDeclaration("1.0", "UTF-8", "yes"),
                    new XElement("Database",
                        createNewHeader(),
                        new XElement("Data", "")));
            }

            var sw = new Utf8StringWriter();
            var root = xdoc.Root;
            var crc = new CRCheck();
            // The checksum text is taken from root.ToString() before the Id attribute exists, so
            // the checksum never covers its own attribute; doing these two steps the other way
            // round would give a different value.
            var crcString = crc.getContentForElsalixCrcChecking(root.ToString());
            root.SetAttributeValue(
                MStructure.Id.StringValue,
                crc.ComputeCRC(crcString));
            xdoc.Save(sw, SaveOptions.None);
            // The document is saved to a string first and then added as text, so the entry is
            // UTF-8 encoded whatever the writer's default would be.
            zipFile.AddEntry("DataSource.padf", sw.ToString(), Encoding.UTF8);
            zipFI.IsVirtual = true;
            zipFI.ZipArchive = zipFile;

            // Save runs only after the new archive has been attached on the line above, so it is
            // the new archive that gets stored.
            zipFI.Save();

            return zipFI;
        }

        /// <summary>
        /// Creates the new X document.
        /// </summary>
        /// <returns></returns>
        public static XDocument createNewXDocument()
        {
            // Gives only the declaration and an empty Database root, with no header, Data element
            // or checksum.
            return new XDocument(
                new XDeclaration("1.0", "UTF-8", "yes"),
                new XElement("Database"));
        }

        /// <summary>
        /// Creates the new header.
        /// </summary>
        /// <returns></returns>
        public static XElement createNewHeader()
        {
            var header = new XElement(MStructure.Header.StringValue);
            // The header's RegionId is this region's Id, and its ChildRegionId is the Id of the
            // region's first child. The region must therefore have at least one child region, or
            // the index at [0] throws.
            var region = SimpleRegionRepository.GetRegion(ApplicationSettings.GetDefaultChildRegion());

            header.SetElementValue(MStructure.RegionId.StringValue, region.Id.ToString());

            header.SetElementValue(
                MStructure.ChildRegionId.StringValue,
                region.ChildRegions[0].Id.ToString());

            // FileVersion is read from the assembly that holds this code, not from the application
            // that started it.
            var FileversionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string version = FileversionInfo.FileVersion;
            header.SetElementValue(MStructure.FileCreator.StringValue, "PC");
            header.SetElementValue(MStructure.AssemblyVersion.StringValue, version);

            header.SetElementValue(MStructure.FileOwner.StringValue,
                                    DealerSpecificProperties.OEMVersion);

            header.SetElementValue(MStructure.DatabaseVersion.StringValue, InterLayer.InterLayer.IntLayer.DatabaseVersion);
            // As a save writes it (Header.ToXML), so a new file is not taken for an older one.
            header.SetElementValue(MStructure.LastUsedDatabaseVersion.StringValue, InterLayer.InterLayer.IntLayer.DatabaseVersion);

            return header;
        }

        /// <summary>
        /// Creates a new datasource.
        /// </summary>
        /// <returns>A new ZipFileInfo object, but the function also writes the new DataSource.padf to the new ZipFile.</returns>
        public static ZipFileInfo createNewDatasource(ZipFileInfo zipFI, SimpleRegion instrumentRegion)
        {
            // Same steps as the bool overload with a root element, except that the header's region
            // ids come from instrumentRegion.
            var zipFile = new ZipFile(zipFI.FileInfo.FullName);

            // Set the encoding.
            zipFile.AlternateEncodingUsage = ZipOption.Always;
            zipFile.AlternateEncoding = Encoding.UTF8;

            var xdoc = new XDocument(
                new XDeclaration("1.0", "UTF-8", "yes"),
                new XElement("Database",
                    createNewHeader(instrumentRegion),
                    new XElement("Data", createROOTXElement())));

            var sw = new Utf8StringWriter();
            var root = xdoc.Root;
            var crc = new CRCheck();
            var crcString = crc.getContentForElsalixCrcChecking(root.ToString());
            root.SetAttributeValue(
                MStructure.Id.StringValue,
                crc.ComputeCRC(crcString));
            xdoc.Save(sw, SaveOptions.None);
            zipFile.AddEntry("DataSource.padf", sw.ToString(), Encoding.UTF8);
            zipFI.IsVirtual = true;
            zipFI.ZipArchive = zipFile;

            zipFI.Save();

            return zipFI;
        }

        /// <summary>
        /// Creates the new datasource.
        /// </summary>
        /// <param name="zipFI">The zip fi.</param>
        /// <param name="xmlContent">Content of the XML.</param>
        /// <returns></returns>
        public static ZipFileInfo createNewDatasource(ZipFileInfo zipFI, string xmlContent)
        {
            var zipFile = new ZipFile(zipFI.FileInfo.FullName);

            // Set the encoding.
            zipFile.AlternateEncodingUsage = ZipOption.Always;
            zipFile.AlternateEncoding = Encoding.UTF8;

            try
            {
                // The first character of xmlContent is dropped before parsing, so the content must
                // start with exactly one character ahead of the XML. Empty content throws in
                // Substring.
                var xdoc = XDocument.Parse(xmlContent.Substring(1));
                var sw = new Utf8StringWriter();
                var root = xdoc.Root;
                var crc = new CRCheck();
                var crcString = crc.getContentForElsalixCrcChecking(root.ToString());
                root.SetAttributeValue(
                    MStructure.Id.StringValue,
                    crc.ComputeCRC(crcString));
                xdoc.Save(sw, SaveOptions.None);
                zipFile.AddEntry("DataSource.padf", sw.ToString(), Encoding.UTF8);
                // If parsing or checksumming fails, no entry is added and zipFI keeps its previous
                // archive; the error is passed on to the caller and nothing is saved.
                zipFI.IsVirtual = true;
                zipFI.ZipArchive = zipFile;
            }
            catch
            {
                throw;
            }

            zipFI.Save();

            return zipFI;
        }

        /// <summary>
        /// Creates a new header XElement.
        /// </summary>
        /// <returns></returns>
        public static XElement createNewHeader(SimpleRegion region)
        {
            // Builds the default header first and then overwrites only its RegionId and
            // ChildRegionId values. The default header always contains both elements, so Element
            // never returns null here. The mapped region needs at least one child region.
            var header = createNewHeader();
            var databaseRegion = SimpleRegionRepository.GetRegion(region);
            header.Element(MStructure.RegionId.StringValue).SetValue(databaseRegion.Id.ToString());
            header.Element(MStructure.ChildRegionId.StringValue).SetValue(databaseRegion.ChildRegions[0].Id.ToString());
            return header;
        }

        /// <summary>
        /// Creates the new header.
        /// </summary>
        /// <param name="XHeader">The x header.</param>
        /// <returns></returns>
        public static object createNewHeader(XElement XHeader)
        {
            var header = createNewHeader();
            // The source header must have a RegionId element: a null passed to the XElement copy
            // constructor throws. Copying the elements leaves XHeader itself unchanged.
            header.Element(MStructure.RegionId.StringValue).ReplaceWith(new XElement(XHeader.Element(MStructure.RegionId.StringValue)));
            var childRegion = XHeader.Element(MStructure.ChildRegionId.StringValue);
            // If the source has no ChildRegionId, the default header's child region stays in
            // place.
            if (childRegion != null)
            {
                header.Element(MStructure.ChildRegionId.StringValue).ReplaceWith(new XElement(childRegion));
            }
            return header;
        }

        /// <summary>
        /// Creates a new root XElement.
        /// </summary>
        /// <returns></returns>
        public static XElement createROOTXElement()
        {
            // The single top object gets a fresh unique key as its Id attribute, ObjectID 0, the
            // name CStructureNames gives for id 0, and ParentID -1.
            return new XElement(
                MStructure.StructureObject.StringValue,
                new XAttribute("Id", DatabaseUtils.GetUniqueKey()),
                new XElement(MStructure.ObjectID.StringValue, "0"),
                new XElement(MStructure.Name.StringValue, CStructureNames.GetName(0)),
                new XElement(MStructure.ParentID.StringValue, "-1"));
        }

        /// <summary>
        /// Converts the value to its stored string form.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ValueToString(this object value)
        {
            // Gives the untyped stored form. Null returns null, while the typed overload returns
            // an empty string for null.
            if (value != null)
            {
                if (value is DateTime)
                {
                    // A DateTime is written with a fixed day.month.year pattern and a 24-hour
                    // time, no matter which culture is current.
                    return ((DateTime)value).ToString("dd.MM.yyyy HH:mm:ss");
                }
                if (value is CaptionNamePair)
                {
                    return (value as CaptionNamePair).Name;
                }
                else
                {
                    return value.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public static string ValueToString(this object value, GlobalParameterDataType dataType)
        {
            if (value == null)
            {
                return "";
            }

            // A null data type falls back to the untyped form, so null value and null type give
            // different results ("" and the untyped text).
            if (dataType == null)
            {
                return ValueToString(value);
            }


            // A CaptionNamePair always gives its Name, whatever the data type is.
            if (value is CaptionNamePair)
            {
                return (value as CaptionNamePair).Name;
            }

            switch (dataType.Id)
            {
                case (int)BuildingBlockTypes.DatatypeDate:
                    // Only non-DateTime values that DateTime.TryParse can read (with the current
                    // culture) are cut down to the date. A DateTime value goes to the untyped form
                    // and so keeps its time part.
                    if (!(value is DateTime) && DateTime.TryParse(value.ToString(), out DateTime p))
                    { return p.ToString("dd.MM.yyyy"); }
                    else
                    { return ValueToString(value); }
                case (int)BuildingBlockTypes.DatatypeTime:
                    // A non-DateTime value, such as a string, is passed on unchanged through the
                    // untyped form.
                    if (value is DateTime)
                    { return ((DateTime)value).ToString("HH:mm:ss"); }
                    else
                    { return ValueToString(value); }
                case (int)BuildingBlockTypes.DatatypeDateTime:
                    if (value is DateTime)
                    { return ((DateTime)value).ToString("dd.MM.yyyy HH:mm:ss"); }
                    else
                    { return ValueToString(value); }
                case (int)BuildingBlockTypes.DatatypeString:
                case (int)BuildingBlockTypes.DatatypeText:
                case (int)BuildingBlockTypes.DatatypePassword:
                    return ValueToString(value);
                case (int)BuildingBlockTypes.DatatypeParameterString:
                case (int)BuildingBlockTypes.DatatypeStoredString:
                    // Text that MString.IsNumber accepts is kept as it is. Other text goes through
                    // StoredValue.ToString(false).
                    return MString.IsNumber(value.ToString())
                        ? (value.ToString())
                        : new StoredValue(value.ToString()).ToString(false);
                case (int)BuildingBlockTypes.DatatypeYesNo:
                    InterLayer.YesNoBool yesNoBool;

                    // The stored Yes and No strings are each parsed into a YesNoBool, and the
                    // value is compared with that object's caption without regard to case. For
                    // example, a value equal to the Yes caption in any letter case gives
                    // MStructure.Value_Yes. If neither caption matches, the value's own text is
                    // returned.
                    if (InterLayer.BooleanDataTypeParsers.TryParse(MStructure.Value_Yes.StringValue, out yesNoBool)
                        && value.ToString().ToLower() == yesNoBool.Caption.ToLower())
                    {
                        return MStructure.Value_Yes.StringValue;
                    }
                    else if (InterLayer.BooleanDataTypeParsers.TryParse(MStructure.Value_No.StringValue, out yesNoBool)
                        && value.ToString().ToLower() == yesNoBool.Caption.ToLower())
                    {
                        return MStructure.Value_No.StringValue;
                    }
                    else
                    {
                        return value.ToString();
                    }
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// To the caption.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public static string ValueToCaption(this object value, GlobalParameterDataType dataType)
        {
            // Turns a null data type into a null id, which the int? overload treats as the untyped
            // stored form.
            return ValueToCaption(value, dataType != null ? (int?)dataType.Id : null);
        }

        /// <summary>
        /// To the caption.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="dataTypeId">Id of the data type.</param>
        /// <returns></returns>
        public static string ValueToCaption(this object value, int? dataTypeId)
        {
            if (value == null)
            {
                return "";
            }

            // With no type id the result is the stored form from ValueToString, not a caption.
            if (!dataTypeId.HasValue)
            {
                return ValueToString(value);
            }

            // A CaptionNamePair shows its Caption, while ValueToString uses its Name.
            if (value is CaptionNamePair)
            {
                return (value as CaptionNamePair).Caption;
            }

            if (dataTypeId.HasValue)
            {
                switch (dataTypeId.Value)
                {
                    case (int)BuildingBlockTypes.DatatypeDate:
                        // Strings are first read with the SOLREREL date parser, then shown in the
                        // current culture's short date ("d"), long time ("T") or general ("G")
                        // format.
                        if (value is string && MDateTime.TryParseSOLRERELDateTime(value as String, out DateTime dt))
                        { return dt.ToString("d"); }
                        else
                        { return value is DateTime ? ((DateTime)value).ToString("d") : ValueToString(value); }
                    case (int)BuildingBlockTypes.DatatypeTime:
                        // dt is the variable declared in the Date case above; all sections of a
                        // switch share one scope.
                        if (value is string && MDateTime.TryParseSOLRERELDateTime(value as String, out dt))
                        { return dt.ToString("T"); }
                        else
                        { return value is DateTime ? ((DateTime)value).ToString("T") : ValueToString(value); }
                    case (int)BuildingBlockTypes.DatatypeDateTime:
                        if (value is string && MDateTime.TryParseSOLRERELDateTime(value as String, out dt))
                        { return dt.ToString("G"); }
                        else
                        { return value is DateTime ? ((DateTime)value).ToString("G") : ValueToString(value); }
                    // Yes/No values have no case here and fall through to value.ToString() below,
                    // so their text is shown as it is.
                    case (int)BuildingBlockTypes.DatatypeString:
                    case (int)BuildingBlockTypes.DatatypeText:
                    case (int)BuildingBlockTypes.DatatypePassword:
                        return ValueToString(value);
                    case (int)BuildingBlockTypes.DatatypeParameterString:
                    case (int)BuildingBlockTypes.DatatypeStoredString:
                        return MString.IsNumber(value.ToString())
                           ? (value.ToString())
                           : new StoredValue(value.ToString()).ToString(false);
                }
            }
            // Reached for every type id the switch does not handle.
            return value.ToString();
        }

        /// <summary>
        /// Tos the caption.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ValueToCaption(this object value)
        {
            if (value != null)
            {
                // A DateTime uses the culture's general date and long time pattern ("G").
                if (value is DateTime)
                {
                    return ((DateTime)value).ToString("G");
                }
                if (value is CaptionNamePair)
                {
                    return (value as CaptionNamePair).Caption;
                }
                else
                { return new StoredValue(value.ToString()).ToString(false); }
            }
            return null;
        }

        /// <summary>
        /// Finds the alternative name.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="originalName">The original name.</param>
        /// <returns></returns>
        public static string FindAlternativeName(ZipFile zipFile, String directory, String originalName)
        {
            int i = 0;
            String newName = "";

            // The name is returned unchanged, joined with "/", when no entry has it yet. The zip
            // indexer gives null for a missing entry.
            if (zipFile[directory + "/" + originalName] == null)
            {
                return directory + "/" + originalName;
            }

            // Suffixes are tried from _1 upward, and the first free one is taken. For example, if
            // directory/a and directory/a_1 both exist, the first pass fails, the second finds a_2
            // free, and the result is directory/a_2.
            do
            {
                i++;
                if (zipFile[directory + "/" + originalName + "_" + i.ToString()] == null)
                {
                    newName = originalName + "_" + i.ToString();
                }
            }
            while (String.IsNullOrEmpty(newName));
            return directory + "/" + newName;
        }

        /// <summary>
        /// Finds the alternative name.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="originalName">The original name.</param>
        /// <returns></returns>
        public static string FindAlternativeName(ZipFile zipFile, String originalName)
        {
            int i = 0;
            string newName = "";

            // Same search as the overload above, but on the bare name with no directory prefix.
            if (zipFile[originalName] == null)
            {
                return originalName;
            }

            do
            {
                i++;
                if (zipFile[originalName + "_" + i.ToString()] == null)
                {
                    newName = originalName + "_" + i.ToString();
                }
            }
            while (String.IsNullOrEmpty(newName));
            return newName;
        }

        /// <summary>
        /// Create new datasource and set Modified and Name
        /// </summary>
        /// <returns></returns>
        public static ListTreeViewData NewDatasource(bool createRootElement)
        {
            // The archive is created at a temporary database location from CommonData and then
            // wrapped for the tree view. Its name is the localized new-document text from the
            // resources.
            var ds = new ListTreeViewData(DatasourceHelper
                .createNewDatasource(new ZipFileInfo(CommonData.GetTempDatabaseFileInfo(), true), createRootElement));
            ds.Modified = true;
            ds.Name = ResourceDealer.Properties.Resources.NewDocument;

            return ds;
        }
    }

    /// <summary>
    /// Category name helper
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// Value data type ids whose values the results grids format themselves (the PAT grid
        /// names the same ids: 7, 9 and 18 as stored values, 22, 25 and 26 as the two-state ones).
        /// </summary>
        public enum Variants
        {
            Double = 7,
            Int = 9,
            String = 18,
            Boolean_TrueFalse = 22,
            Boolean_YesNo = 25,
            Boolean_PassFail = 26
        }

        /// <summary>
        /// Each value carries a HumanReadable label; Unknown is set to 999, apart from the other
        /// values 1 to 7. MvvResult.SetTempStatus checks for Limits.
        /// </summary>
        public enum CategoryIndex
        {
            [HumanReadable("Results")]
            Results = 1,
            [HumanReadable("Subresults")]
            SubResults = 2,
            [HumanReadable("Limits")]
            Limits = 3,
            [HumanReadable("Parameters")]
            Parameters = 4,
            [HumanReadable("Graphs")]
            Graphs = 5,
            [HumanReadable("PV")]
            PostProcModule = 6,
            [HumanReadable("Control")]
            CONTROL = 7,
            [HumanReadable("Unknown")]
            Unknown = 999
        }
    }
}
