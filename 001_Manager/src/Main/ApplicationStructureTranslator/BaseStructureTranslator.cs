/*
 * Turns a project downloaded from an instrument into a flat list of tree-view entries, and relays
 * the aggregator's download progress to its own subscribers. ReadFromInstrument applies the serial
 * settings, downloads raw data and translates it into the project field. ParseStructureObjects or
 * ParseStructureObjectsOld then walks the structure objects recursively. Each object yields one
 * entry, followed by entries for its inspections and measurements, then by its children.
 * Instruments are shared through the list's Instruments collection, so entries that refer to the
 * same instrument GuId get one Instrument instance. The constructor wires the aggregator's
 * count-reset and step events to this class's own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.Aggregator;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using Manager.Database;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.BaseStructures;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Inspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using Manager.Database.Interfaces;
using System.Xml.Linq;
using static IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects.GeneralCallBackObjects;
using InterLayer.BaseClasses.Regions;

namespace Manager.Main.ApplicationStructureTranslator
{
    public class BaseStructureTranslator : IDisposable
    {
        /// <summary>
        /// Signature of DownloadCountReset: the expected item count plus the event name, already
        /// translated to text.
        /// </summary>
        public delegate void CountReset(int numberOfItemsExpected, String eventName);
        /// <summary>
        /// Raised only through OnEventNameChanged.
        /// </summary>
        public event EventHandler EventNameChanged;
        private string fileName;
        /// <summary>
        /// Set by ReadFromInstrument through its out argument, or by the Project setter; read by
        /// ParseStructureObjectsOld and GetStructureObjectsCount.
        /// </summary>
        private BaseStructureProject project;
        /// <summary>
        /// Created in the constructor and kept for the whole life of the instance; Dispose disposes
        /// it.
        /// </summary>
        private AggregatorInterface _aggregatorTranslator;
        /// <summary>
        /// Backing delegate for the DownloadStepExecutedHandler event, kept as a field so the relay
        /// method can invoke it directly.
        /// </summary>
        private EventHandler downloadStepExecutedHandler;

        #region Public Member Variables

        /// <summary>
        /// Gets or sets the name of the loader file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Gets or sets the downloaded project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        public BaseStructureProject Project
        {
            get { return project; }
            set { project = value; }
        }

        /// <summary>
        /// Gets or sets the aggregator translator.
        /// </summary>
        /// <value>
        /// The aggregator translator.
        /// </value>
        public AggregatorInterface AggregatorTranslator
        {
            get { return _aggregatorTranslator; }
            set { _aggregatorTranslator = value; }
        }

        #endregion

        #region Event Triggers

        protected virtual void OnEventNameChanged(EventArgs e)
        {
            // The null check keeps the raise from throwing a NullReferenceException when nobody
            // has subscribed.
            if (EventNameChanged != null)
                EventNameChanged(this, e);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseStructureTranslator"/> class.
        /// </summary>
        public BaseStructureTranslator()
        {
            // The aggregator is subscribed here, so progress relays work as soon as the instance
            // exists, before any download starts.
            _aggregatorTranslator = new AggregatorInterface();
            _aggregatorTranslator.DownloadCountReset += new GeneralCallBackObjects.CountReset(_aggregatedTranslator_DownloadCountReset);
            _aggregatorTranslator.DownloadStepExecuted += new GeneralCallBackObjects.DownloadStep(_aggregatedTranslator_DownloadStepExecuted);
        }

        #endregion


        /// <summary>
        /// Explicit add/remove accessors route subscriptions to the private field, which
        /// _aggregatedTranslator_DownloadStepExecuted invokes with this instance as sender.
        /// </summary>
        public event EventHandler DownloadStepExecutedHandler
        {
            add { downloadStepExecutedHandler += value; }
            remove { downloadStepExecutedHandler -= value; }
        }

        public event CountReset DownloadCountReset;

        /// <summary>
        /// Relays the aggregator's count reset and converts the CallBackDownloadEvents value to a
        /// name with StructureTranslatorHelper.Translate; nothing is translated when there are no
        /// subscribers.
        /// </summary>
        private void _aggregatedTranslator_DownloadCountReset(int numberOfItemsExpected, CallBackDownloadEvents events)
        {
            if (DownloadCountReset != null)
            {
                this.DownloadCountReset(numberOfItemsExpected, StructureTranslatorHelper.Translate(events));
            }
        }

        /// <summary>
        /// Called once per download step by the aggregator; forwards it with empty EventArgs.
        /// </summary>
        void _aggregatedTranslator_DownloadStepExecuted()
        {
            if (downloadStepExecutedHandler != null)
            {
                downloadStepExecutedHandler(this, new EventArgs());
            }
        }

        #region TreeView creation

        /// <summary>
        /// Parses the structure objects old.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        public ListTreeViewData ParseStructureObjectsOld(ListTreeViewData list)
        {
            // Every top-level object is hung under this root entry, so a single download appears
            // as one branch in the existing list.
            ITreeViewData parentElement = TreeViewDataMask.CreateRootElement("New Download");
            list.Add(parentElement);
            // With no project loaded, the list returns with only the new root added.
            if (project != null)
            {
                foreach (var entObject in project.StructureObjects)
                {
                    addStructureItemToListOld(list, entObject, parentElement.Id);
                }
            }
            return list;
        }

        /// <summary>
        /// Adds the structure item to list old. 
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="strObject">The STR object.</param>
        /// <param name="parentId">The parent id.</param>
        private void addStructureItemToListOld(ListTreeViewData list, TrStructureObject strObject, string parentId)
        {


            ITreeViewData newElement = null;
            try
            {
                // OriginalGuId is preferred when set, so an object that has an original id is
                // matched against the entry already stored under that id rather than under its
                // current GuId.
                string guid = strObject.GuIds.OriginalGuId != null ? strObject.GuIds.OriginalGuId : strObject.GuIds.GuId;
                if (list.Any(x => x.Id.Equals(guid)))
                {
                    // Existing entry: only its ObjectID and name are refreshed and its XML
                    // rebuilt; its parameters are not added again in this branch.
                    newElement = list.First(x => x.Id.Equals(guid));
                    newElement.ObjectID = strObject.BaseObject.Id;
                    newElement.Name = getNamingParameterName(strObject) ?? strObject.BaseObject.Caption;
                    newElement.CreateXMLElement();
                }
                else
                {
                    // New entry: parameters flagged IsSet are written into its XML after
                    // CreateXMLElement, because AddElementToXML works on the element that call
                    // builds.
                    newElement = new TVDStructureObject(guid , parentId);
                    (newElement as TVDStructureObject).CreateEmptyXMLElement();
                    newElement.Name = getNamingParameterName(strObject) ?? strObject.BaseObject.Caption;
                    newElement.ObjectID = strObject.BaseObject.Id;
                    newElement.CreateXMLElement();
                    foreach (var par in strObject.ParameterStructureObjects)
                    {
                        if (par.IsSet == true)
                        {
                            TreeViewDataMask.AddElementToXML(newElement, MStructure.Parameters.StringValue, par.BaseObject.Id, par.ToXml());
                        }
                    }
                    list.Add(newElement);
                }
                int existed = 0;
                TVDMeasurement newMeasurementElement = null;
                Instrument ins = null;
                foreach (var measurement in strObject.MeasurementObjects)
                {
                    
                    // Measurements whose GuId is already in the list are skipped, so repeated
                    // parsing into the same list does not duplicate them.
                    if (list.Any(x => x.Id.Equals(measurement.GuId)))
                    {
                        existed++;
                        continue;
                    }  
                    newMeasurementElement = new TVDMeasurement(measurement.GuId, newElement.Id);
                    newMeasurementElement.CreateEmptyXMLElement();
                    newMeasurementElement.Name = measurement.Name;
                    newMeasurementElement.ObjectID = measurement.BaseObject.Id;
                    if (measurement.Instrument != null)
                    {
                        // Reuses the list's Instrument with the same GuId if one exists; otherwise
                        // a new one is created and registered, so later measurements find it.
                        Instrument nn = getExistingInstrument(list.Instruments, measurement.Instrument);
                        if (nn != null)
                        {
                            newMeasurementElement.Instruments.Add(nn);
                        }
                        else
                        {
                            ins = new Instrument(measurement.Instrument);
                            list.Instruments.Add(ins);
                            newMeasurementElement.Instruments.Add(ins);
                        }
                    }
                    newMeasurementElement.CreateXMLElement();

                    foreach (var mPar in measurement.MeasurementParameters)
                    {
                        if (mPar.IsSet == true)
                        {
                            TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.MeasurementParameters.StringValue, mPar.BaseObject.Id, mPar.ToXml());
                        }
                    }
                    foreach (var mRes in measurement.ResultStructureObjects)
                    {
                        TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Results.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                    }

                    foreach (var mRes in measurement.SubResultStructureObjects)
                    {
                        TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Results.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                    }

                    foreach (var mRes in measurement.ResultLimitStructureObjects)
                    {
                        TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Limits.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                    }

                    foreach (var mRes in measurement.SubResultLimitStructureObjects)
                    {
                        TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Limits.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                    }

                    // In this path only graphs with IsSet true are written.
                    foreach (var mRes in measurement.MeasurementGraphs)
                    {
                        if (mRes.IsSet == true)
                        {
                            TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Graphs.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                        }
                    }
                    

                    list.Add(newMeasurementElement);
                }
                foreach (var entObject in strObject.ChildList)
                {
                    // Children hang under newElement.Id, which is the matched or newly created
                    // guid, so the hierarchy follows whichever id was used above.
                    addStructureItemToListOld(list, entObject, newElement.Id);
                }
            }
            catch (Exception e)
            {
                // Each recursion level catches and wraps, so a failure deep in the tree arrives
                // nested several InnerException levels down below this same message.
                throw new Exception("Error while translating structure!", e);
            }
        }
        #endregion

        /// <summary>
        /// Parses the structure objects.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        public ListTreeViewData ParseStructureObjects(BaseStructureProject project)
        {
            // Builds a new list instead of extending one. The method parameter shadows the project
            // field, so the field is neither read nor changed here.
            ListTreeViewData list = new ListTreeViewData();
            if (project != null)
            {
                // Top-level objects are processed in Possition order; parent id "-1" marks them as
                // roots.
                foreach (var entObject in project.StructureObjects.OrderBy(x => x.Possition))
                {
                    addStructureItemToList(list, entObject, "-1");
                }
            }
            return list;
        }


        /// <summary>
        /// Adds the header item to list, 
        /// with the use of child items loop.
        /// </summary>
        /// <param name="list">The header item list.</param>
        /// <param name="strObject">The object of structure</param>
        /// <param name="parentId">Parent object's id</param>
        private void addStructureItemToList(ListTreeViewData list, TrStructureObject strObject, string parentId)
        {
            ITreeViewData newElement = null;
            // The entry id is always the current GuId; OriginalGuId is only kept in OriginalId for
            // reference.
            newElement = new TVDStructureObject(strObject.GuIds.GuId, parentId);
            newElement.OriginalId = strObject.GuIds.OriginalGuId;
            (newElement as TVDStructureObject).CreateEmptyXMLElement();
            // The leading space and the TrimEnd below give "Room 2" for index "2", but plain
            // "Room" when the index is empty, since " " trims to nothing.
            string index = " " + strObject.GetNumberingIndex();
            // A value of the naming parameter wins; only when getNamingParameterName returns null
            // is the structure name plus index used.
            newElement.Name = getNamingParameterName(strObject) ?? Database.CStructureNames.GetName(strObject.BaseObject.Id) + index.TrimEnd();
            newElement.ObjectID = strObject.BaseObject.Id;
            newElement.CreateXMLElement();

            foreach (var par in strObject.ParameterStructureObjects)
            {
                if (par.IsSet == true)
                {
                    TreeViewDataMask.AddElementToXML(newElement, MStructure.Parameters.StringValue, par.BaseObject.Id, par.ToXml());
                }
            }

            newElement.Comment = strObject.Comment;

            // The object is added before its inspections and measurements, so their duplicate
            // checks see it and their entries follow it in list order.
            list.Add(newElement);

            #region InspectionObjects

            // Shared by both loops below; duplicate inspections and measurements are skipped, and
            // this counter is incremented for them.
            int existed = 0;
            TVDMeasurement newMeasurementElement = null;
            TVDInspection newInspectionElement = null;
            Instrument ins = null;

            // Inspections are emitted before measurements for the same object.
            foreach (var inspection in strObject.InspectionObjects)
            {
                if (list.Any(x => x.Id.Equals(inspection.GuId)))
                {

                    existed++;
                    continue;
                }


                newInspectionElement = new TVDInspection(inspection.GuId, newElement.Id);
                // For inspections, OriginalId takes the inspection's MeasurementId rather than a
                // GuId.
                newInspectionElement.OriginalId = inspection.MeasurementId;
                newInspectionElement.ObjectOwner = newElement;
                newInspectionElement.CreateEmptyXMLElement();

                newInspectionElement.ObjectID = inspection.BaseObject.Id;
                // The caption comes from the inspection definition looked up by the element's
                // ObjectID, so ObjectID must be set first.
                newInspectionElement.Name = IntLayer.Inspections.GetById(newInspectionElement.ObjectID).Caption;
                newInspectionElement.Status = inspection.Status;
                if (inspection.Instrument != null)
                {
                    // Same instrument sharing rule as for measurements: one Instrument per GuId in
                    // the whole list.
                    Instrument nn = getExistingInstrument(list.Instruments, inspection.Instrument);
                    if (nn != null)
                    {
                        newInspectionElement.Instruments.Add(nn);
                    }
                    else
                    {
                        ins = new Instrument(inspection.Instrument);
                        list.Instruments.Add(ins);
                        newInspectionElement.Instruments.Add(ins);
                    }
                }
                else
                {
                    MLogger.WriteTrace("Ni podatka za " + newInspectionElement.Name);
                }
                newInspectionElement.CreateXMLElement();
                // TestDateTime.Value throws InvalidOperationException if the nullable date has no
                // value, so every inspection must carry a test date. Both edits need the XML
                // created by CreateXMLElement just above; the type element with value 0 is placed
                // as the first child.
                newInspectionElement.ToXML().SetElementValue(MStructure.IT_DateTime.StringValue, MDateTime.ToXMLString (inspection.TestDateTime.Value));
                newInspectionElement.ToXML().AddFirst(new XElement(MStructure.IT_Type.StringValue, 0));

                // The definition supplies the tree of base tests; values come from the downloaded
                // inspection.
                var insp = IntLayer.Inspections.GetById(newInspectionElement.ObjectID);
                fillInspectionWithValues(insp, inspection, newInspectionElement);
                // The inspection XML is also nested under the parent's Measurements element. The
                // null-conditional skips this when the parent XML has no such element.
                newElement.Element.Element(MStructure.Measurements.StringValue)?.Add(newInspectionElement.Element);
                list.Add(newInspectionElement);
            }

            #endregion InspectionObjects

            #region MeasurementObjects

            foreach (var measurement in strObject.MeasurementObjects)
            {
                // Skips measurements already present by GuId, as for inspections.
                if (list.Any(x => x.Id.Equals(measurement.GuId)))
                {

                    existed++;
                    continue;
                }


                newMeasurementElement = new TVDMeasurement(measurement.GuId, newElement.Id);
                // OriginalId takes the measurement's MeasurementId.
                newMeasurementElement.OriginalId = measurement.MeasurementId;
                newMeasurementElement.ObjectOwner = newElement;
                newMeasurementElement.CreateEmptyXMLElement();

                newMeasurementElement.ObjectID = measurement.BaseObject.Id;
                // Name comes from the measurement definition for ObjectID, so ObjectID must be
                // assigned first.
                newMeasurementElement.Name = IntLayer.Measurements.GetById(newMeasurementElement.ObjectID).Caption;
                newMeasurementElement.Status = measurement.Status;
                if (measurement.Instrument != null)
                {
                    Instrument nn = getExistingInstrument(list.Instruments, measurement.Instrument);
                    if (nn != null)
                    {
                        newMeasurementElement.Instruments.Add(nn);
                    }
                    else
                    {
                        ins = new Instrument(measurement.Instrument);
                        list.Instruments.Add(ins);
                        newMeasurementElement.Instruments.Add(ins);
                    }
                }
                else
                {
                    MLogger.WriteTrace("Ni podatka za " + newMeasurementElement.Name);
                }
                // XML must exist before the parameter, result, limit and graph elements below are
                // added to it.
                newMeasurementElement.CreateXMLElement();

                foreach (var mPar in measurement.MeasurementParameters)
                {
                    if (mPar.IsSet == true)
                    {
                        TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.MeasurementParameters.StringValue, mPar.BaseObject.Id, mPar.ToXml());
                    }
                }

                // Results and sub-results share the Results section; limits and sub-limits share
                // the Limits section.
                foreach (var mRes in measurement.ResultStructureObjects)
                {
                    TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Results.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                }

                foreach (var mRes in measurement.SubResultStructureObjects)
                {
                    TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Results.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                }

                foreach (var mRes in measurement.ResultLimitStructureObjects)
                {
                    TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Limits.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                }

                foreach (var mRes in measurement.SubResultLimitStructureObjects)
                {
                    TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Limits.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                }

                // Unlike parameters, every graph is written here whether or not IsSet is true.
                foreach (var mRes in measurement.MeasurementGraphs)
                {
                    TreeViewDataMask.AddElementToXML(newMeasurementElement, MStructure.Graphs.StringValue, mRes.BaseObject.Id, mRes.ToXml());
                }

                // No null-conditional here: the parent's XML must contain a Measurements element,
                // or this throws NullReferenceException.
                newElement.Element.Element(MStructure.Measurements.StringValue).Add(newMeasurementElement.Element);
                list.Add(newMeasurementElement);
            }

            #endregion MeasurementObjects

            // Recursion is depth-first, in Possition order. Each child's parent id is this
            // object's GuId, which equals newElement's id.
            foreach (var entObject in strObject.ChildList.OrderBy(x => x.Possition))
            {
                addStructureItemToList(list, entObject, strObject.GuIds.GuId);
            }
        }

        /// <summary>
        /// Walks the inspection definition depth-first and adds one base-test element per node. For
        /// a definition with children A (which has child A1) and B, the elements are added in the
        /// order A, A1, B.
        /// </summary>
        private void fillInspectionWithValues (Inspection _inspectionDefinition, TrInspectionStructureObject _inspection, TVDInspection _tvdInspection)
        {
            foreach (Inspection baseTest in _inspectionDefinition.Childs)
            {
                // Every base test receives the first custom value of the downloaded inspection, or
                // an empty string when it has none.
                string value = _inspection.CustomValues.Count > 0 ? _inspection.CustomValues[0].Value : "";
                var val1 = new XElement(MStructure.IT_BaseTest.StringValue,
                    new XAttribute(MStructure.Id.StringValue, baseTest.Id),
                    new XElement(MStructure.Value.StringValue, value)
                    );
                // The element is keyed by the base test's Id within the base-tests section; the
                // recursive call then handles that test's own children.
                TreeViewDataMask.AddElementToXML(_tvdInspection, MStructure.IT_BaseTests.StringValue, baseTest.Id, val1);
                fillInspectionWithValues(baseTest, _inspection, _tvdInspection);
            }
        }

        /// <summary>
        /// Gets the instrument if it is referenced with the other measurement. It is important to
        /// not get referenced with more than one instance of the same instrument
        /// </summary>
        /// <param name="instruments">The instruments.</param>
        /// <param name="structureInstrument">The structure instrument.</param>
        /// <returns></returns>
        private Instrument getExistingInstrument(Instruments instruments, StructureInstrument structureInstrument)
        {
            // Linear search by GuId that returns the first match, or null when none matches.
            foreach (var instr in instruments)
            {
                if (instr.GuId == structureInstrument.GuId)
                {
                    return instr;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the naming parameter name and existing value.
        /// </summary>
        /// <param name="strObject">The STR object.</param>
        /// <returns></returns>
        private string getNamingParameterName(TrStructureObject strObject)
        {
            // Single throws when no parameter, or more than one, matches the naming parameter's
            // id. A missing ObjectNamingParameter throws too. Both cases land in the catch and
            // return null, so callers fall back to the caption or structure name.
            try
            {
                // Only the first data value is used; no values, or a null first value, also yields
                // null.
                if (strObject.ParameterStructureObjects.Single(x => x.BaseObject.Id == strObject.BaseObject.ObjectNamingParameter.Id).DataValues.Any())
                {
                    var value = strObject.ParameterStructureObjects.Single(x => x.BaseObject.Id == strObject.BaseObject.ObjectNamingParameter.Id).DataValues.First();
                    if (value != null)
                    {
                        return value.Value;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Reads from instrument.
        /// </summary>
        /// <param name="portname">The portname.</param>
        /// <param name="baudRate">The baud rate.</param>
        /// <returns></returns>
        public GeneralDownloadUploadErrors ReadFromInstrument(string portname, int baudRate)
        {
            // The port name and baud rate are stored in the settings first, because the next calls
            // read them back from there.
            _aggregatorTranslator.AggregatorSettings.SavedSerialPortName = portname;
            _aggregatorTranslator.AggregatorSettings.SavedSerialPortSpeed = baudRate;

            _aggregatorTranslator.ChangeSerialPortValues(_aggregatorTranslator.AggregatorSettings.SavedSerialPortName, _aggregatorTranslator.AggregatorSettings.SavedSerialPortSpeed, true);
            // Persists the updated settings together with the serial port, so
            // GetSavedSerialPortName and GetSavedSerialBaudRate return these values afterwards.
            _aggregatorTranslator.AggregatorSettings.Serialize(_aggregatorTranslator.SerialPort);

            List<TrBaseStructureErrorHolder> errors = new List<TrBaseStructureErrorHolder>();
            DownloadedRawData downloadedRawData = new DownloadedRawData();
            // Download errors are collected into the local list, which is not passed back to the
            // caller.
            GeneralDownloadUploadErrors downloadData = _aggregatorTranslator.AggregatedTranslator.DownloadDataFromTheInstrument(downloadedRawData, errors);
            // Any download result other than NoError is thrown as a CommunicationException
            // carrying that code, so translation runs only on a successful download.
            if (downloadData != GeneralDownloadUploadErrors.NoError)
                throw new CommunicationException(downloadData);
            // Translation writes the result straight into the project field through the out
            // argument; its status code is returned rather than thrown.
            GeneralDownloadUploadErrors translateData = _aggregatorTranslator.AggregatedTranslator.TranslateAllDataFromTheInstrument(downloadedRawData, out project);
            return translateData;
        }

        /// <summary>
        /// Gets the instrument region.
        /// </summary>
        /// <returns></returns>
        public SimpleRegion GetInstrumentRegion()
        {
            DownloadedRawData data = _aggregatorTranslator.AggregatedTranslator.GetInstrumentInfo();
            // Any info error is reported only as a null region; the error code is dropped.
            if(data.DownloadError != GeneralDownloadUploadErrors.NoError)
                return null;
            return data.StructureInstrument.InstrumentRegion;
        }

        /// <summary>
        /// Gets the instrument.
        /// </summary>
        /// <param name="errors">The download error.</param>
        /// <returns></returns>
        public StructureInstrument GetInstrument(out GeneralDownloadUploadErrors errors)
        {
            // Starts as NoError; on failure the out value carries the info error and the
            // instrument is null.
            errors = GeneralDownloadUploadErrors.NoError;
            DownloadedRawData data = _aggregatorTranslator.AggregatedTranslator.GetInstrumentInfo();
            if (data.DownloadError != GeneralDownloadUploadErrors.NoError)
            {
                errors = data.DownloadError;
                return null;
            }
            return data.StructureInstrument;
        }

        /// <summary>
        /// Gets the serial port saved.
        /// </summary>
        /// <returns></returns>
        public string GetSavedSerialPortName()
        {
            return _aggregatorTranslator.AggregatorSettings.SavedSerialPortName;
        }

        /// <summary>
        /// Gets the saved serial BaudRate.
        /// </summary>
        /// <returns></returns>
        public int GetSavedSerialBaudRate()
        {
            return _aggregatorTranslator.AggregatorSettings.SavedSerialPortSpeed;
        }


        #region IDisposable Implementation

        public void Dispose()
        {
            // Releases the aggregator created in the constructor.
            _aggregatorTranslator.Dispose();
        }

        #endregion IDisposable

        public int GetStructureObjectsCount()
        {
            // Requires the project field to be set, for example by ReadFromInstrument; it counts
            // top-level structure objects only, not their children.
            return project.StructureObjects.Count;
        }

    }
}
