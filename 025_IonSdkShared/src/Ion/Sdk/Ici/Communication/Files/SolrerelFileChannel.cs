/*
 * Converts a project to and from one XML document inside a zip file at a fixed path, and that path
 * is the class's only state. On upload, CreateDocument builds the header, then AddStructureObject
 * flattens the object tree depth-first into SO records that name their parent's id. Each SO
 * carries its parameters, measurements and inspections, and the instruments follow. A checksum of
 * the finished element then becomes the root Id. On download, the first .padf entry is parsed,
 * every SO is rebuilt in file order, and a second pass links children to parents by PID. Upload
 * turns any failure into false, while download lets exceptions escape.
 */
namespace Ion.Sdk.Ici.Communication.Files
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Ion.Sdk.Ici.Data;
    using Ion.Sdk.Ici.Data.Common;
    using Ion.Sdk.Ici.Data.Measurements;
    using Ion.Sdk.Ici.Data.Projects;
    using Ion.Sdk.Ici.Data.StructureObjects;
    using Ion.Sdk.Ici.Data.Tests;

    /// <summary>
    /// A project file (.solrerel) taken as a channel: uploading a project writes it, as the
    /// program's project document DataSource.padf inside a zip. The document holds the header
    /// (regions, creator, owner), the structure objects as flat SO records linked by PID with
    /// their parameters (Ps), measurements and inspections (Ms: M and IT, each with its comment
    /// and its instrument's IGuId), and the instruments (Is). Objects and measurements keep the
    /// Ids they were read with (a new one only where they have none), so a project downloaded
    /// twice is the same project. Its root Id is the
    /// CRC-32 (eight hex digits) of the UTF-8 text of the Database element without that Id.
    /// </summary>
    public class SolrerelFileChannel
    {
        /// <summary>
        /// Upload always writes this name, but download takes the first entry ending in ".padf", so
        /// a file with a different entry name still reads.
        /// </summary>
        private const string DataSourceEntry = "DataSource.padf";

        /// <summary>
        /// Day, month and four-digit year with dots, in the invariant culture. It is used for
        /// instrument calibration dates both when writing and when parsing.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Used to write and parse an inspection's DT. It uses a 24-hour clock with seconds and no
        /// time zone, so a parsed value has an unspecified kind.
        /// </summary>
        private const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        private readonly string _filePath;

        internal SolrerelFileChannel(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Writes the project into the file, replacing it; false when writing fails.
        /// </summary>
        public IciTask<bool> UploadProject(IciProject project)
        {
            // Progress reaches 100 only after the zip has been closed. No earlier value is
            // reported.
            return new IciTask<bool>(progress =>
            {
                try
                {
                    // The document is built before the old file is deleted, so an exception here
                    // leaves an existing file untouched and returns false.
                    var document = CreateDocument(project);
                    // ZipArchiveMode.Create opens the file with FileMode.CreateNew, which fails on
                    // an existing file, so the old file has to go first.
                    if (File.Exists(_filePath))
                    {
                        File.Delete(_filePath);
                    }

                    // The writer is disposed before the archive, so the entry text is flushed
                    // before the archive writes its directory.
                    using (var zip = ZipFile.Open(_filePath, ZipArchiveMode.Create))
                    using (var writer = new StreamWriter(zip.CreateEntry(DataSourceEntry).Open(), new UTF8Encoding(true)))
                    {
                        // XDocument's text form leaves out the declaration, so it is written by
                        // hand. The root is written indented, while the checksum in its Id was
                        // taken over the unindented text.
                        writer.Write(document.Declaration + Environment.NewLine + document.Root);
                    }

                    progress(100);
                    return true;
                }
                catch (Exception)
                {
                    // A failure after the delete above leaves no file at the path.
                    return false;
                }
            });
        }

        /// <summary>
        /// A project file holds one project, named after the file.
        /// </summary>
        public IciTask<IEnumerable<IciProjectInfo>> GetProjectList()
        {
            // The file is not opened here and is not checked to exist. The single entry comes from
            // the path alone.
            return new IciTask<IEnumerable<IciProjectInfo>>(progress => new[] { IciProjectInfo.CreateFrom(_filePath) });
        }

        /// <summary>
        /// Reads the project back: header, structure objects rebuilt from their PID links, their
        /// parameters, measurements and inspections (with comments and instrument links), and the
        /// instruments.
        /// </summary>
        public IciTask<IciProject> DownloadProject(IciProjectInfo projectInfo)
        {
            return new IciTask<IciProject>(progress =>
            {
                XElement database;
                // Reads the file named in projectInfo, not this channel's path. First throws when
                // the zip has no entry ending in ".padf".
                using (var zip = ZipFile.OpenRead(projectInfo.FullName))
                using (var reader = new StreamReader(zip.Entries.First(x => x.FullName.EndsWith(".padf")).Open(), Encoding.UTF8))
                {
                    // The whole entry is parsed while the zip is open, and all later work uses
                    // only the XML tree.
                    database = XDocument.Parse(reader.ReadToEnd()).Root;
                }

                // Without a Header element the reads below throw. String casts give null for a
                // missing element, but the uint casts below throw, so RegionId and ChildRegionId
                // are required.
                var header = database.Element("Header");
                var project = new IciProject
                {
                    Name = Path.GetFileNameWithoutExtension(projectInfo.FullName),
                    Creator = (string)header.Element("FileCreator"),
                    Owner = (string)header.Element("FileOwner"),
                    AssemblyVersion = (string)header.Element("AssemblyVersion"),
                };
                project.InRegion.RegionId = (uint)header.Element("RegionId");
                project.InRegion.ChildRegionId = (uint)header.Element("ChildRegionId");

                // Objects are keyed by their Guid, the SO's Id attribute. A later SO with the same
                // Id replaces the earlier one as a link target, but both stay in parents.
                var objects = new Dictionary<string, IciStructureObject>();
                // Keeps every object with its raw PID text in file order. Links are resolved only
                // after all SOs are read, so a child may come before its parent in the file.
                var parents = new List<KeyValuePair<IciStructureObject, string>>();
                foreach (var so in database.Element("Data").Elements("SO"))
                {
                    // The int cast on OID throws when it is missing, so OID is required. Name and
                    // comment become null when absent.
                    var structureObject = new IciStructureObject((int)so.Element("OID"), (string)so.Attribute("Id"))
                    {
                        Name = (string)so.Element("N"),
                        Comment = (string)so.Element("C"),
                    };
                    foreach (var p in so.Element("Ps")?.Elements("P") ?? Enumerable.Empty<XElement>())
                    {
                        structureObject.Parameters.Add(ReadParameter(p));
                    }

                    // Measurements are read before inspections, so Tests holds every M and then
                    // every IT, whatever their order inside Ms.
                    foreach (var m in so.Element("Ms")?.Elements("M") ?? Enumerable.Empty<XElement>())
                    {
                        structureObject.Tests.Add(ReadMeasurement(m));
                    }

                    foreach (var i in so.Element("Ms")?.Elements("IT") ?? Enumerable.Empty<XElement>())
                    {
                        structureObject.Tests.Add(ReadInspection(i));
                    }

                    objects[structureObject.Guid] = structureObject;
                    parents.Add(new KeyValuePair<IciStructureObject, string>(structureObject, (string)so.Element("PID")));
                }

                foreach (var pair in parents)
                {
                    // A missing PID becomes an empty string. Top-level objects are written with
                    // PID "-1", which matches no generated 32-digit id. An object whose PID names
                    // no known Id becomes a root instead of being dropped.
                    if (objects.TryGetValue(pair.Value ?? string.Empty, out var parent))
                    {
                        // The link is set both ways, and children keep their file order.
                        pair.Key.Parent = parent;
                        parent.Children.Add(pair.Key);
                    }
                    else
                    {
                        project.StructureObjects.Add(pair.Key);
                    }
                }

                // Instruments are optional; a missing field becomes a null string.
                foreach (var i in database.Element("Is")?.Elements("I") ?? Enumerable.Empty<XElement>())
                {
                    var instrument = new IciInstrument
                    {
                        InstrumentCode = (string)i.Element("ICode"),
                        Guid = (string)i.Element("IGuId"),
                        HwVersion = (string)i.Element("IHwV"),
                        Name = (string)i.Element("INm"),
                        MiName = (string)i.Element("IMiNm"),
                        SwVersion = (string)i.Element("ISwV"),
                        SerialNumber = (string)i.Element("ISer"),
                        ProfileCode = (string)i.Element("IPCode"),
                        Producer = (string)i.Element("IFiD"),
                    };
                    // A missing or differently formatted calibration date leaves CalibrationDate
                    // unset rather than failing the download.
                    if (DateTime.TryParseExact((string)i.Element("ICalD"), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var calibrationDate))
                    {
                        instrument.CalibrationDate = calibrationDate;
                    }

                    project.Instruments.Add(instrument);
                }

                // Progress is reported only once, after everything is read.
                progress(100);
                return project;
            });
        }

        /// <summary>
        /// Reads both P and MP elements. If the element has any GV children, the result is a
        /// generic parameter with each GV's id and text. Otherwise it is a general parameter with
        /// V's text, which is null when V is absent. A generic parameter written with no values
        /// therefore comes back as a general one with a null value.
        /// </summary>
        private static IciBaseParameter ReadParameter(XElement element)
        {
            var id = (int)element.Attribute("Id");
            var values = element.Elements("GV").ToList();
            if (values.Any())
            {
                var generic = new IciBaseParameterWithGenericValue(id);
                generic.Values.AddRange(values.Select(x => new IciGenericValue((int)x.Attribute("Id"), x.Value)));
                return generic;
            }

            return new IciBaseParameterWithGeneralValue(id, (string)element.Element("V"));
        }

        private static IciSingleTest ReadMeasurement(XElement element)
        {
            // The MID and S elements are required, because their int casts throw when missing.
            var measurement = new IciMeasurement((int)element.Element("MID"))
            {
                Status = (IciStatus)(int)element.Element("S"),
            };
            measurement.Parameters.AddRange(element.Element("MPs")?.Elements("MP").Select(ReadParameter) ?? Enumerable.Empty<IciBaseParameter>());
            // A result without S gets status 0, and one without V gets a null value.
            measurement.Results.AddRange(element.Element("Rs")?.Elements("R").Select(x => new IciMeasurementResult((int)x.Attribute("Id"), (string)x.Element("V")) { Status = (IciStatus)((int?)x.Element("S") ?? 0) }) ?? Enumerable.Empty<IciMeasurementResult>());
            measurement.Limits.AddRange(element.Element("Ls")?.Elements("L").Select(x => new IciMeasurementLimit((int)x.Attribute("Id"), (string)x.Element("V"))) ?? Enumerable.Empty<IciMeasurementLimit>());
            // Id, comment and instrument Guid come back null when they are absent. The writer
            // leaves out an empty comment or instrument Guid, so those come back null.
            return new IciSingleTest(measurement) { Guid = (string)element.Attribute("Id"), Comment = (string)element.Element("C"), InstrumentGuid = (string)element.Element("IGuId") };
        }

        /// <summary>
        /// An inspection (IT) with its sub-inspections (IBs); a sub-inspection's answer, the id of
        /// its predefined value (1 OK, 2 NOK, ...), is kept as its status, whose Pass and Fail
        /// have those numbers.
        /// </summary>
        private static IciPredefinedInspection ReadInspection(XElement element)
        {
            // The IID and S elements are required. The Type element written on upload is not read.
            var inspection = new IciPredefinedInspection((int)element.Element("IID"))
            {
                Guid = (string)element.Attribute("Id"),
                Status = (IciStatus)(int)element.Element("S"),
                Comment = (string)element.Element("C"),
                InstrumentGuid = (string)element.Element("IGuId"),
            };
            // A missing or unparsable DT leaves TestDateTime unset. The writer leaves DT out for
            // the default value, so that case round-trips.
            if (DateTime.TryParseExact((string)element.Element("DT"), DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tested))
            {
                inspection.TestDateTime = tested;
            }

            // Each IB becomes a child inspection with only its id and status, and a missing V
            // gives status 0.
            inspection.Children.AddRange(element.Element("IBs")?.Elements("IB").Select(x => new IciPredefinedInspection((int)x.Attribute("Id")) { Status = (IciStatus)((int?)x.Element("V") ?? 0) }) ?? Enumerable.Empty<IciPredefinedInspection>());
            return inspection;
        }

        /// <summary>
        /// Fills in defaults for missing header values: creator "PC", this assembly's version, and
        /// an empty owner.
        /// </summary>
        internal static XDocument CreateDocument(IciProject project)
        {
            var database = new XElement("Database",
                new XElement("Header",
                    new XElement("RegionId", project.InRegion.RegionId),
                    new XElement("ChildRegionId", project.InRegion.ChildRegionId),
                    new XElement("FileCreator", project.Creator ?? "PC"),
                    new XElement("AssemblyVersion", project.AssemblyVersion ?? typeof(SolrerelFileChannel).Assembly.GetName().Version.ToString()),
                    new XElement("FileOwner", project.Owner ?? string.Empty)));

            var data = new XElement("Data");
            foreach (var structureObject in project.StructureObjects)
            {
                // Top-level objects get parent id "-1". The recursion writes each parent before
                // its children, all as siblings under Data.
                AddStructureObject(data, structureObject, "-1");
            }

            database.Add(data);
            // The Is element is always written, even when the project has no instruments.
            database.Add(new XElement("Is", project.Instruments.Select(CreateInstrument)));

            // The checksum is taken over the finished, unindented element before the Id attribute
            // exists, so the Id is not part of its own input. Objects without a Guid get fresh
            // random ids, so such a project gets a different root Id on each upload.
            database.SetAttributeValue("Id", Crc32(database.ToString(SaveOptions.DisableFormatting)));
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"), database);
        }

        private static void AddStructureObject(XElement data, IciStructureObject structureObject, string parentId)
        {
            // A new id is kept only in this local variable and is not stored on the object. It
            // still serves as the PID of this object's children.
            var id = structureObject.Guid ?? NewId();
            var so = new XElement("SO", new XAttribute("Id", id),
                new XElement("OID", structureObject.StructureObjectId),
                new XElement("N", structureObject.Name ?? string.Empty),
                new XElement("PID", parentId));
            // An empty comment is left out, so it reads back as null.
            if (!string.IsNullOrEmpty(structureObject.Comment))
            {
                so.Add(new XElement("C", structureObject.Comment));
            }

            // Parameters without a value are not written, so they are missing after a round trip.
            // Ps and Ms are written even when empty.
            so.Add(new XElement("Ps", structureObject.Parameters.Where(x => x.HasValue).Select(CreateParameter)));
            // Only these two test types are written; Tests of any other type are skipped.
            so.Add(new XElement("Ms", structureObject.Tests.OfType<IciSingleTest>().Select(CreateMeasurement), structureObject.Tests.OfType<IciPredefinedInspection>().Select(CreateInspection)));
            data.Add(so);

            foreach (var child in structureObject.Children)
            {
                AddStructureObject(data, child, id);
            }
        }

        private static XElement CreateParameter(IciBaseParameter parameter)
        {
            return CreateParameter("P", parameter);
        }

        /// <summary>
        /// A parameter of any other type gets only its Id attribute, and ReadParameter turns it
        /// back into a general parameter with a null value.
        /// </summary>
        private static XElement CreateParameter(string elementName, IciBaseParameter parameter)
        {
            var element = new XElement(elementName, new XAttribute("Id", parameter.ParameterId));
            switch (parameter)
            {
                case IciBaseParameterWithGeneralValue general:
                    element.Add(new XElement("V", general.Value));
                    break;
                case IciBaseParameterWithGenericValue generic:
                    // Each value becomes a GV with its Id attribute and its text.
                    element.Add(generic.Values.Select(x => new XElement("GV", new XAttribute("Id", x.Id), x.Value)));
                    break;
            }

            return element;
        }

        private static XElement CreateMeasurement(IciSingleTest test)
        {
            var measurement = test.Measurement;
            // A null content item is skipped by XElement, which is how the optional IGuId and C
            // children are left out.
            return new XElement("M", new XAttribute("Id", test.Guid ?? NewId()),
                new XElement("MID", measurement.MeasurementId),
                new XElement("S", (int)measurement.Status),
                string.IsNullOrEmpty(test.InstrumentGuid) ? null : new XElement("IGuId", test.InstrumentGuid),
                string.IsNullOrEmpty(test.Comment) ? null : new XElement("C", test.Comment),
                new XElement("MPs", measurement.Parameters.Where(x => x.HasValue).Select(x => CreateParameter("MP", x))),
                new XElement("Rs", measurement.Results.Select(x => new XElement("R", new XAttribute("Id", x.ResultId), new XElement("V", x.Value), new XElement("S", (int)x.Status)))),
                new XElement("Ls", measurement.Limits.Select(x => new XElement("L", new XAttribute("Id", x.LimitId), new XElement("V", x.Value)))));
        }

        private static XElement CreateInspection(IciPredefinedInspection inspection)
        {
            // Type is always 0. IB elements hold each sub-inspection's status as an int under V,
            // which ReadInspection reads back as status.
            return new XElement("IT", new XAttribute("Id", inspection.Guid ?? NewId()),
                new XElement("Type", 0),
                new XElement("IID", inspection.InspectionId),
                new XElement("S", (int)inspection.Status),
                inspection.TestDateTime == default(DateTime) ? null : new XElement("DT", inspection.TestDateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture)),
                string.IsNullOrEmpty(inspection.InstrumentGuid) ? null : new XElement("IGuId", inspection.InstrumentGuid),
                string.IsNullOrEmpty(inspection.Comment) ? null : new XElement("C", inspection.Comment),
                new XElement("IBs", inspection.Children.Select(x => new XElement("IB", new XAttribute("Id", x.InspectionId), new XElement("V", (int)x.Status)))));
        }

        private static XElement CreateInstrument(IciInstrument instrument)
        {
            // Every field is written, even when null, as an empty element. Such an element reads
            // back as an empty string, not null. A default calibration date is written too and
            // parses back to the same value.
            return new XElement("I",
                new XElement("ICode", instrument.InstrumentCode),
                new XElement("IGuId", instrument.Guid),
                new XElement("IHwV", instrument.HwVersion),
                new XElement("INm", instrument.Name),
                new XElement("IMiNm", instrument.MiName),
                new XElement("ISwV", instrument.SwVersion),
                new XElement("ISer", instrument.SerialNumber),
                new XElement("ICalD", instrument.CalibrationDate.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XElement("IPCode", instrument.ProfileCode),
                new XElement("IFiD", instrument.Producer));
        }

        private static string NewId()
        {
            // The "N" format gives 32 lowercase hex digits without hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Builds the standard reflected CRC-32 lookup table, one entry per byte value, by shifting
        /// eight times and folding in the polynomial whenever the low bit is set. For example, n =
        /// 128 shifts seven times to 1, and the eighth step gives 0xEDB88320.
        /// </summary>
        private static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            var c = (uint)n;
            for (var k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }

            return c;
        }).ToArray();

        /// <summary>
        /// CRC-32 (reflected 0x04C11DB7, init and final xor 0xFFFFFFFF) of the UTF-8 bytes.
        /// </summary>
        internal static string Crc32(string content)
        {
            var crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(content))
            {
                // Each byte indexes the table with the low eight bits of crc XOR the byte, then
                // crc shifts right by eight and is XORed with that entry.
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            // Gives eight uppercase, zero-padded hex digits. For example, "123456789" yields
            // "CBF43926".
            return (crc ^ 0xFFFFFFFF).ToString("X8");
        }
    }
}
