/*
 * Turns a project file's XML into a flat list of tree-view nodes: structure objects first, then
 * measurements, autotests, inspections and custom inspections that refer to their owner by
 * ParentID and ObjectOwner. Instruments and users are read into separate lists.
 * ParseStructureObjects first resets static conversion state and, for files saved by an older
 * assembly revision, rewrites stored parameter values to key-string names before building nodes.
 * Most read errors are logged and parsing goes on, so nodes can come back partly filled. Because
 * the conversion state lives in static fields, parses running at the same time would share it.
 */
using InterLayer;
using InterLayer.Common;
using InterLayer.Common.Statuses;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Parser
{
    public static class StructureParser
    {
        /// <summary>
        ///  Function parse only TreView Basic informations for TreeView     
        /// </summary>
        /// <param name="dataSourceTV"></param>
        /// <returns></returns>
        public static IEnumerable<ITreeViewData> LightStructureParser(ListTreeViewData dataSourceTV)
        {
            // Descendants finds StructureObject elements at any depth, in document order.
            IEnumerable<XElement> structureObjects = from obj in dataSourceTV.XDataSource.XData.Descendants(MStructure.StructureObject.StringValue)
                                                     select obj;

            List<ITreeViewData> tempTreeViewTable = new List<ITreeViewData>();
            foreach (var item in structureObjects)
            {
                // Declared outside the try so the measurement step below can still use the node
                // when reading a field failed.
                TVDStructureObject tempData = null;
                try
                {
                    // Only the id, name, parent and object id are read here; comments,
                    // attachments, reports, status and value conversion are left to
                    // ParseStructureObjects.
                    tempData = new TVDStructureObject();
                    tempData.IsLoading = true;
                    tempData.Id = item.Attribute(MStructure.Id.StringValue).Value;
                    tempData.Name = (string)item.Element(MStructure.Name.StringValue);
                    tempData.ParentID = item.Element(MStructure.ParentID.StringValue).Value;
                    tempData.ObjectID = int.Parse(item.Element(MStructure.ObjectID.StringValue).Value);
                    tempData.Element = item;
                    tempTreeViewTable.Add(tempData);
                }
                catch (Exception ex)
                {
                    // A node whose fields could not be read is logged and left out of the list,
                    // but its measurements below are still parsed with it as owner.
                    MLogger.WriteError("Can not create TreeView data", ex, true);
                }

                if (item.Element(MStructure.Measurements.StringValue) != null)
                {
                    // Passing false means this light pass never rewrites parameter values,
                    // whatever the static conversion flag holds.
                    ParseMeasurementsXML(dataSourceTV, tempTreeViewTable, item, tempData, false);
                }
            }
            return tempTreeViewTable;
        }

        /// <summary>
        /// Static state shared by every parse. It is reset at the start of each full parse, so
        /// it reflects only the file currently being read.
        /// </summary>
        private static bool converionNeeded = false;
        /// <summary>
        /// Holds the global measurement parameters that have a non-empty KeyString;
        /// convertKeyStringAttribute looks ids up only in this list.
        /// </summary>
        private static List<InterLayer.Measurements.DataSets.Parameter.MeasurementParameter> keyStringParameters = new List<InterLayer.Measurements.DataSets.Parameter.MeasurementParameter>();


        /// <summary>
        ///  Function is parse file XML content to TreeView elements     
        /// </summary>
        /// <param name="dataSourceTV"></param>
        /// <returns></returns>       
        public static IEnumerable<ITreeViewData> ParseStructureObjects(ListTreeViewData dataSourceTV)
        {
            converionNeeded = false;
            keyStringParameters.Clear();
            // Conversion runs only when the header records the saving assembly and its revision is
            // below 2315. For example, revision 2300 turns conversion on, while 2315, or a header
            // without a version, leaves the file as it is.
            if (dataSourceTV.Header.LastSavedPCAssemblyVersion is not null
                && dataSourceTV.Header.LastSavedPCAssemblyVersion.Revision < 2315)
            {
                converionNeeded = true;
                // Parameters without a KeyString are not kept, so their values are never touched
                // by the conversion.
                keyStringParameters.AddRange(InterLayer.InterLayer.IntLayer.MeasurementParameters.Where(x => string.IsNullOrEmpty(x.KeyString) == false));
            }
            IEnumerable<XElement> structureObjects = from obj in dataSourceTV.XDataSource.XData.Descendants(MStructure.StructureObject.StringValue)
                                                     select obj;

            List<ITreeViewData> tempTreeViewTable = new List<ITreeViewData>();

            // If an exception escapes the per-node handling, for example while reading
            // attachments, the remaining objects are skipped, but the nodes collected so far are
            // still returned.
            try
            {
                foreach (var item in structureObjects)
                {
                    TVDStructureObject tempData = null;                                    
                    try
                    {
                        tempData = new TVDStructureObject();
                        tempData.IsLoading = true;
                        // The Id attribute and the ParentID and ObjectID elements are required; if
                        // one is missing, the exception is caught below and the remaining fields
                        // stay unset.
                        tempData.Id = item.Attribute(MStructure.Id.StringValue).Value;
                        tempData.ParentID = item.Element(MStructure.ParentID.StringValue).Value;
                        tempData.ObjectID = int.Parse(item.Element(MStructure.ObjectID.StringValue).Value);
                        tempData.Name = (string)item.Element(MStructure.Name.StringValue);
                        // ObjectID is parsed before this check so that a missing or empty Name can
                        // fall back to the default caption for that object id.
                        if (string.IsNullOrEmpty(tempData.Name))
                        {
                            tempData.Name = TVDStructureObject.GetDefaultCaption(tempData.ObjectID);
                        }
                        tempData.Comment = (string)item.Element(MStructure.Comment.StringValue);
                        // Rewrites the Parameter values inside this structure object's XML in
                        // place, before the element is stored on the node.
                        if (converionNeeded)
                        {
                            convertKeyStringAttribute(item, MStructure.Parameter.StringValue, dataSourceTV.Header);
                        }
                       
                        tempData.Element = item;
                    }
                    catch (Exception ex)
                    {
                        // The node is still added below even when this step failed.
                        MLogger.WriteError("Can not create TreeView data", ex, true);
                    }


                    // Only attachments that match an entry in the zip archive are kept, compared
                    // as relative paths and stored normalized; a listed file with no entry is
                    // dropped without logging.
                    if (item.Element(MStructure.Attachments.StringValue) != null)
                    {
                        using (var atts = item.Element(MStructure.Attachments.StringValue).Elements().Select(x => x.Value).GetEnumerator())
                        {
                            while (atts.MoveNext())
                            {
                                var att = atts.Current;
                                if (dataSourceTV.FileArchiveInfo.ZipArchive.Entries.Any(x => MPath.IsEqualRelativePath(x.FileName, att)))
                                {
                                    tempData.Attachments.Add(MPath.NormalizePath(att));
                                    tempData.HasAttachments = true;
                                }
                            }
                        }

                    }

                    if (item.Element(MStructure.Reports.StringValue) != null)
                    {
                        // Report paths are not checked against the archive; FileInfo.FullName
                        // resolves a relative path against the process's current directory.
                        foreach (var atts in item.Element(MStructure.Reports.StringValue).Elements().Select(x => x.Value))
                        {
                            tempData.Reports.Add(new System.IO.FileInfo(atts).FullName);
                            tempData.HasReports = true;
                        }
                    }

                    // With no Status element, no error is logged and the enum's default value is
                    // used.
                    InterLayer.Common.Statuses.GeneralStatus status = default;
                    // Enum.TryParse also accepts numeric text and, when it fails, leaves status at
                    // the default before logging.
                    if (item.Element(MStructure.Status.StringValue) != null && !Enum.TryParse((string)item.Element(MStructure.Status.StringValue), out status))
                    {
                        MLogger.WriteError("Can not parse status", true);
                    }
                    // Unlike the child parsers, a structure node always gets a status here.
                    tempData.Status = new InterLayer.Common.Statuses.GeneralStatusWraper(status);
                    tempData.IsLoading = false;
                    tempTreeViewTable.Add(tempData);
                }

                // A copy is iterated because ParseMeasurementsXML appends to tempTreeViewTable,
                // and changing a List during foreach throws. The copy also limits this pass to
                // structure nodes, so all structure nodes come before their children in the
                // result.
                foreach (var item in tempTreeViewTable.ToList())
                {
                    if (item.ToXML().Element(MStructure.Measurements.StringValue) != null)
                    {
                        // Here measurement parameter values are converted when the file needs it.
                        ParseMeasurementsXML(dataSourceTV, tempTreeViewTable, item.ToXML(), item, true);
                    }
                }
            }

            catch (Exception ex)
            {
                MLogger.WriteError("Parsing error:", ex, true);
            }

            return tempTreeViewTable;
        }


        /// <summary>
        ///  Function is parse file XML content to TreeView elements     
        /// </summary>
        /// <param name="dataSourceTV"></param>
        /// <returns></returns>       
        private static void ParseMeasurementsXML(ListTreeViewData dataSourceTV, List<ITreeViewData> TreeViewDataList, XElement el, ITreeViewData data, bool useConversion)
        {
            // Precondition: el must have a Measurements element, and both callers check this. Each
            // direct child is handed to ParseMeasurementObject in document order.
            foreach (var m in el.Element(MStructure.Measurements.StringValue).Elements().Select(f => f).ToList())
            {
                ParseMeasurementObject(dataSourceTV, TreeViewDataList, data, useConversion, m);
            }
        }

        private static void ParseMeasurementObject(ListTreeViewData dataSourceTV, List<ITreeViewData> TreeViewDataList, ITreeViewData data, bool useConversion, XElement xe)
        {
            // Children are dispatched by local name, and elements with any other name are ignored
            // without logging.
            if (xe.Name.LocalName.Equals(MStructure.Measurement.StringValue))
            {
                var ret = parseMeasurement(dataSourceTV, data, xe, useConversion);
                TreeViewDataList.Add(ret);
            }
            else if (xe.Name.LocalName.Equals(MStructure.Autotest.StringValue))
            {
                // The autotest node is added before its children and becomes their owner. For
                // example, with Autotest A > Measurements > Autotest B > Measurements > M, A's
                // walk reaches only B, and B's own recursion adds M under B.
                var ret = parseAutotest(dataSourceTV, data, xe);
                TreeViewDataList.Add(ret);
                // Only Measurements whose nearest autotest is this one are walked here; deeper
                // children are parsed by their own autotest's recursion.
                foreach (var item in xe.Descendants(MStructure.Measurements.StringValue).Where(m => m.Ancestors(MStructure.Autotest.StringValue).FirstOrDefault() == xe).Elements())
                {
                    ParseMeasurementObject(dataSourceTV, TreeViewDataList, ret, useConversion, item);
                }
            }
            else if (xe.Name.LocalName.Equals(MStructure.InspectionTest.StringValue))
            {
                var ret = parseInspection(dataSourceTV, data, xe);
                TreeViewDataList.Add(ret);
            }
            else if (xe.Name.LocalName.Equals(MStructure.CustomInspectionTest.StringValue))
            {
                var ret = parseCustomInspection(dataSourceTV, data, xe);
                TreeViewDataList.Add(ret);
            }
        }

        /// <summary>
        /// Differs from parseInspection in that the name comes from the element's own Name and no
        /// object id or test date is read. A failure inside the first try skips every assignment
        /// after the failing one.
        /// </summary>
        private static TVDInspection parseCustomInspection(ListTreeViewData dataSourceTV, ITreeViewData data, XElement xe)
        {
            var tempData = new TVDCustomInspection();       

            try
            {
                tempData.Element = xe;
                // If the Id attribute is missing, GetUniqueId logs it and generates a new key, so
                // the node gets an id that is not in the file.
                tempData.Id = GetUniqueId(xe);
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.OriginalId = xe.Element(MStructure.BaseID.StringValue).Value;
                tempData.ParentID = data.Id;
                tempData.ObjectOwner = data;                
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.BaseId = xe.Element(MStructure.BaseID.StringValue).Value;
                tempData.Instruments = dataSourceTV.GetInstrumentData(xe);
                tempData.User = dataSourceTV.GetUserData(xe.Element(MStructure.UserGuid.StringValue));
            }
            catch
            {
                MLogger.WriteError("Inspection can not be parsed",true);
            }

            try
            {
                tempData.Name = xe.Element(MStructure.Name.StringValue).Value;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not find custom inspection Name", ex, true);
            }
            tempData.Comment = (string)xe.Element(MStructure.Comment.StringValue);
            
            // TryParse overwrites this initial value either way; when parsing fails, Status is
            // simply not assigned here.
            GeneralStatus status = GeneralStatus.InDevelopment;
            if (Enum.TryParse((string)xe.Element(MStructure.Status.StringValue), out status))
            {
                tempData.Status = new GeneralStatusWraper(status);
            }

            // Attachment names are stored as written, without the archive check or normalizing
            // that structure objects get.
            if (xe.Element(MStructure.Attachments.StringValue) != null)
            {
                foreach (var att in xe.Element(MStructure.Attachments.StringValue).Elements().Select(x => x.Value))
                {
                    tempData.Attachments.Add(att);
                    tempData.HasAttachments = true;
                }
            }
            tempData.IsLoading = false;


            return tempData;
        }

        private static TVDInspection parseInspection(ListTreeViewData dataSourceTV, ITreeViewData data, XElement xe)
        {
            var tempData = new TVDInspection();

            try
            {
                tempData.Element = xe;
                tempData.Id = GetUniqueId(xe);
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.OriginalId = xe.Element(MStructure.BaseID.StringValue).Value;
                tempData.ParentID = data.Id;
                tempData.ObjectOwner = data;                
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.BaseId = xe.Element(MStructure.BaseID.StringValue).Value;
                // IT_ObjectID is required. If it is missing or not a number, the instruments, user
                // and test date after it are skipped too, because they share this try.
                tempData.ObjectID = int.Parse(xe.Element(MStructure.IT_ObjectID.StringValue).Value);
                tempData.Instruments = dataSourceTV.GetInstrumentData(xe);
                tempData.User = dataSourceTV.GetUserData(xe.Element(MStructure.UserGuid.StringValue));
                // TestDate is set only when the date element exists and
                // MDateTime.TryParseSOLRERELDateTime accepts its text.
                if (xe.Element(MStructure.IT_DateTime.StringValue) != null && MDateTime.TryParseSOLRERELDateTime(xe.Element(MStructure.IT_DateTime.StringValue).Value, out DateTime dt))
                {
                    tempData.TestDate = dt;
                }
            }
            catch
            {
                MLogger.WriteError("Inspection can not be parsed",true);
            }

            try
            {
                // The caption comes from the global inspection catalogue by ObjectID; an unknown
                // id gives a null Name without logging, because of the ?. operator.
                tempData.Name = InterLayer.InterLayer.IntLayer.Inspections.GetById(tempData.ObjectID)?.Caption;

            }
            catch (Exception ex)
            {
                MLogger.WriteError($"Can not find Inspection Name id={tempData.ObjectID}", ex, true);
            }
            tempData.Comment = (string)xe.Element(MStructure.Comment.StringValue);

            GeneralStatus status = GeneralStatus.InDevelopment;
            if (Enum.TryParse((string)xe.Element(MStructure.Status.StringValue), out status))
            {
                tempData.Status = new GeneralStatusWraper(status);
            }

            if (xe.Element(MStructure.Attachments.StringValue) != null)
            {
                foreach (var att in xe.Element(MStructure.Attachments.StringValue).Elements().Select(x => x.Value))
                {
                    tempData.Attachments.Add(att);
                    tempData.HasAttachments = true;
                }
            }
            tempData.IsLoading = false;


            return tempData;
        }
        
        private static string GetUniqueId(XElement xe)
        {
            return GetUniqueId(xe.Attribute(MStructure.Id.StringValue));
        }

        /// <summary>
        /// A missing id is logged and replaced by a freshly generated key rather than failing the
        /// node.
        /// </summary>
        private static string GetUniqueId(XAttribute xAttribute)
        {
            if (xAttribute == null)
            {
                MLogger.WriteError("Unique id is empty!!! ", true);
                return DatabaseUtils.GetUniqueKey();
            }
            return xAttribute.Value;
        }

        private static TVDAutotest parseAutotest(ListTreeViewData dataSourceTV, ITreeViewData data, XElement xe)
        {
            var tempData = new TVDAutotest();

            try
            {
                tempData.Element = xe;
                tempData.Id = GetUniqueId(xe.Attribute(MStructure.Id.StringValue));
                tempData.ParentID = data.Id;
                tempData.ObjectOwner = data;
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.BaseId = xe.Element(MStructure.BaseID.StringValue).Value;                
                // Gathers the single InstrumentGuid element and each InstrumentGuids child into a
                // temporary container. Adding an element that already has a parent copies it, so
                // the source XML is left unchanged, and a missing InstrumentGuid adds nothing
                // because Add ignores null.
                var instrumentGuids = new XElement(MStructure.InstrumentGuids.StringValue);
                instrumentGuids.Add(xe.Element(MStructure.InstrumentGuid.StringValue));
                if (xe.Element(MStructure.InstrumentGuids.StringValue) != null)
                {
                    foreach (var iG in xe.Element(MStructure.InstrumentGuids.StringValue).Elements())
                    {
                        instrumentGuids.Add(iG);
                    }
                }
                tempData.Instruments = dataSourceTV.GetInstrumentData(instrumentGuids);
                tempData.User = dataSourceTV.GetUserData(xe.Element(MStructure.UserGuid.StringValue));
            }
            catch
            {
                MLogger.WriteError("Autotest can not be parsed",true);
            }
            try
            {
                // The autotest's name sits under AT_Header; a missing header or name is logged and
                // leaves Name unset.
                tempData.Name = xe.Element(MStructure.AT_Header.StringValue).Element(MStructure.Name.StringValue).Value;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not find Autotest Name", ex, true);
            }
            tempData.Comment = (string)xe.Element(MStructure.Comment.StringValue);

            GeneralStatus status = GeneralStatus.InDevelopment;
            if (Enum.TryParse((string)xe.Element(MStructure.Status.StringValue), out status))
            {
                tempData.Status = new GeneralStatusWraper(status);
            }
            tempData.IsLoading = false;


            return tempData;
        }

        private static TVDMeasurement parseMeasurement(ListTreeViewData dataSourceTV, ITreeViewData data, XElement xe, bool useConversion)
        {
            var tempData = new TVDMeasurement();

            try
            {
                tempData.Id = GetUniqueId(xe.Attribute(MStructure.Id.StringValue));
                if (xe.Element(MStructure.BaseID.StringValue) != null)
                    tempData.OriginalId = xe.Element(MStructure.BaseID.StringValue).Value;
                tempData.ParentID = data.Id;
                tempData.ObjectOwner = data;
                if (xe.Element(MStructure.BaseID.StringValue)!=null)
                    tempData.BaseId = xe.Element(MStructure.BaseID.StringValue).Value;
                // MeasurementID is required; if it fails, the instruments and user after it are
                // skipped along with it.
                tempData.ObjectID = int.Parse(xe.Element(MStructure.MeasurementID.StringValue).Value);
                tempData.Instruments = dataSourceTV.GetInstrumentData(xe);
                tempData.User = dataSourceTV.GetUserData(xe.Element(MStructure.UserGuid.StringValue));
            }
            catch
            {
                MLogger.WriteError("Measurement can not be parsed", true);
            }
            // The owning autotest collects every child measurement's instruments, and takes its
            // user from the first child measurement processed while its own user is still null.
            if (data is TVDAutotest) //Condition for correctly loaded instrumentation in case of saving autotest like one object rather then complex object.
            {
                data.GetInstrumentInfo().AddRange(tempData.Instruments);
                if ((data as TVDAutotest).User == null)
                {
                    (data as TVDAutotest).User = tempData.User;
                }
            }

            // Only the full parse passes useConversion, so MeasurementParameter values are
            // rewritten in place only for files flagged as old.
            if (useConversion && converionNeeded)
            {
                convertKeyStringAttribute(xe, MStructure.MeasurementParameter.StringValue, dataSourceTV.Header);
            }

            tempData.Element = xe;

            try
            {
                // Without a null check, an unknown measurement id throws here; the error is logged
                // and Name stays unset.
                tempData.Name = InterLayer.InterLayer.IntLayer.Measurements.GetById(tempData.ObjectID).Caption;
            }
            catch (Exception ex)
            {
                MLogger.WriteError($"Can not find measurement Name id={tempData.ObjectID}", ex, true);
            }
            tempData.Comment = (string)xe.Element(MStructure.Comment.StringValue);

            GeneralStatus status = GeneralStatus.InDevelopment;
            if (Enum.TryParse((string)xe.Element(MStructure.Status.StringValue), out status))
            {
                tempData.Status = new GeneralStatusWraper(status);
            }

            if (xe.Element(MStructure.Attachments.StringValue) != null)
            {
                foreach (var att in xe.Element(MStructure.Attachments.StringValue).Elements().Select(x => x.Value))
                {
                    tempData.Attachments.Add(att);
                    tempData.HasAttachments = true;
                }
            }

            // Report paths are stored as written, unlike structure objects, whose report paths are
            // resolved to full paths.
            if (xe.Element(MStructure.Reports.StringValue) != null)
            {
                foreach (var att in xe.Element(MStructure.Reports.StringValue).Elements().Select(x => x.Value))
                {
                    tempData.Reports.Add(att);
                    tempData.HasReports = true;
                }
            }

            tempData.IsLoading = false;

            return tempData;
        }

        /// <summary>
        /// For each descendant with the given tag, the parameter is looked up by its numeric Id
        /// among keyStringParameters. Its Value text is then replaced by the KeyStringName of the
        /// value, in the header's database region, whose Name matches that text exactly.
        /// </summary>
        private static void convertKeyStringAttribute(XElement xe, string parameterTag, Header header)
        {
            IEnumerable<XElement> parameters = xe.Descendants(parameterTag);
            int mpId = -1;
            InterLayer.Measurements.DataSets.Parameter.MeasurementParameter mp = null;
            foreach (var parameter in parameters)
            {
                // A missing or non-numeric Id attribute throws out of this method to the caller.
                mpId = int.Parse(parameter.Attribute(MStructure.Id.StringValue).Value);
                mp = keyStringParameters.FirstOrDefault(x => x.Id == mpId);
                if (mp != null)
                {
                    // If the Value element is missing, the comparison is against null and finds no
                    // match, so nothing is written; unknown ids and unmatched names also leave the
                    // text unchanged.
                    var node = mp.Values.GetByRegion(header.DatabaseRegion, false).FirstOrDefault(y => y.Name.Equals(parameter.Element(MStructure.Value.StringValue)?.Value));
                    if (node is not null)
                    {
                        parameter.Element(MStructure.Value.StringValue).SetValue(node.KeyStringName);
                    }
                }
            }
        }

        /// <summary>
        ///  Function is parse file Instrumnets to Instrument elements     
        /// </summary>
        /// <param name="dataSourceTV"></param>
        /// <returns></returns>       
        public static IEnumerable<Instrument> ParseInstruments(ListTreeViewData dataSourceTV)
        {
            // XInstruments must not be null, because Descendants is called on it directly; one
            // Instrument is built per Instrument element, in document order.
            return ParseInstruments(dataSourceTV.XDataSource.XInstruments);
        }

        public static IEnumerable<Instrument> ParseInstruments(XElement xdataSourceTV)
        {
            IEnumerable<XElement> iInstruments = from obj in xdataSourceTV.Descendants(MStructure.Instrument.StringValue)
                                                 select obj;

            List<Instrument> tempInstrument = new List<Instrument>();
            foreach (var item in iInstruments)
            {
                var temp = new Instrument(item);
                tempInstrument.Add(temp);
            }
            return tempInstrument;
        }

        public static IEnumerable<UserData> ParseUsers(ListTreeViewData dataSourceTV)
        {
           return ParseUsers(dataSourceTV.XDataSource.XUsers);
        }

        /// <summary>
        ///  Function is parse file Users to User elements     
        /// </summary>
        /// <param name="dataSourceTV"></param>
        /// <returns></returns>       
        public static IEnumerable<UserData> ParseUsers(XElement xdataSourceTV)
        {
            // A null element gives an empty Users collection, returned through its UserData
            // enumeration.
            Users users = new Users();

            if (xdataSourceTV != null)
            {
                IEnumerable<XElement> iUsers = from obj in xdataSourceTV.Descendants(MStructure.UserData.StringValue)
                                               select obj;


                foreach (var item in iUsers)
                {
                    var temp = new UserData(item);
                    users.Add(temp);
                }
            }
            return users;
        }
    }
}
