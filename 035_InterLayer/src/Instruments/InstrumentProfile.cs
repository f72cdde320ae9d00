using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.HeaderData;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using SmartHelpers;

namespace InterLayer.Instruments
{
    /// <summary>
    /// Class Instrument profile protype for newly creating available instruments
    /// </summary>
    [Serializable]
    public class InstrumentProfile : CoreEntity<InstrumentProfile>
    {
        public const string BaseElementString = "InstrumentVariant";
        public const string VariantRoot = "InstrumentVariantObject";
        public const string TAG = "Dealer : CoreEntity<Dealer>";

        /// <summary>
        /// Package data of the instrument
        /// </summary>
        public ObjectBaseHeaderData HeaderData { get; private set; }

        /// <summary>
        /// The profile code
        /// </summary>
        public string ProfileCode { get; set; }

        /// <summary>
        /// The KOPA data
        /// KOPA – control and processing of measurement parameters
        /// </summary>
        public KopaData KopaInfoData { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the profile is profile for developing new stuff.
        /// </summary>
        /// <value>
        /// <c>true</c> if [development profile]; otherwise, <c>false</c>.
        /// </value>
        public bool DevelopmentProfile { get; set; }

        /// <summary>
        /// The loaded md5 check sum if is loaded from xml. 
        /// </summary>
        public string LoadedMd5CheckSum { get; private set; }

        #region Profile parameters:

        private ProfileParameterList _profileParameters = new ProfileParameterList();

        /// <summary>
        /// List of parameters for each profile/instrument. From attribute value
        /// </summary>
        public ProfileParameterList ProfileParameters
        {
            get { return _profileParameters; }
            set { _profileParameters = value; }
        }
        #endregion

        #region Profile global parameters:

        private GlobalParameterList _globalParameters = new GlobalParameterList();

        /// <summary>
        /// List of global parameters for each profile/instrument. Such special value
        /// </summary>
        public GlobalParameterList GlobalParameters
        {
            get { return _globalParameters; }
            set { _globalParameters = value; }
        }
        #endregion

        #region Profile measurements prereqs:

        private MeasurementHolderList _actetiveMeasurements = new MeasurementHolderList();

        /// <summary>
        /// List of measurements for each profile/instrument.
        /// </summary>
        public MeasurementHolderList ActiveMeasurements
        {
            get { return _actetiveMeasurements; }
            set { _actetiveMeasurements = value; }
        }
        #endregion

        #region Profile active inspections (microlayer instrumnet / NIK):

        private InspectionHolderList _activeInspections = new InspectionHolderList();

        /// <summary>
        /// List of active measurement selection for each profile/instrument.
        /// </summary>
        public InspectionHolderList ActiveInspections
        {
            get { return _activeInspections; }
            set { _activeInspections = value; }
        }
        #endregion

        /// <summary>
        /// Gets or sets the area groups.
        /// Special object for profile. Currently superselection
        /// Created due to Magnetic + EC (Electric conductivity) probes to be glued
        /// by this object = Profile.
        /// </summary>
        /// <value>
        /// The area groups.
        /// </value>
        public AreaGroups.AreaGroupsOnCient AreaGroups
        {
            get { return _areaGroups; }
            set { _areaGroups = value; }
        }

        private AreaGroups.AreaGroupsOnCient _areaGroups = new AreaGroups.AreaGroupsOnCient();

        /// <summary>
        /// Determines whether the object is virtual.
        /// Virtual devices are not physicaly available and serves
        /// for the purpose of massive testing.
        /// </summary>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is non elsalix.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is non-elsalix; otherwise, <c>false</c>.
        /// </value>
        public bool IsNonElsalix { get; set; }

        #region constructors:
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProfile"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public InstrumentProfile(int id, string name)
            : base(id, name)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProfile"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="parrent">The parrent.</param>
        public InstrumentProfile(int id, string name, InstrumentProfile parrent)
            : base(id, name, parrent)
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProfile"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public InstrumentProfile(XElement xElement)
            : base(xElement)
        {
            // Init runs before FromXml so that the lists FromXml fills start empty. Init would
            // discard anything FromXml had loaded if the order were swapped.
            Init();
            FromXml(xElement);
            // The checksum is taken from the element exactly as passed in, after FromXml has read
            // it, so it reflects the stored XML and not the profile as rebuilt in memory.
            LoadedMd5CheckSum = Md5Calculations.CalculateHash(xElement);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProfile"/> class.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <param name="header">The header.</param>
        public InstrumentProfile(XElement xElement, XElement header)
            : base(xElement)
        {
            Init();
            FromXml(xElement);
            LoadedMd5CheckSum = Md5Calculations.CalculateHash(xElement);
            HeaderData = ObjectBaseHeaderData.FromXml(header);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProfile"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public InstrumentProfile(DataRow row)
            : base(row)
        {
            Init();

            // Both columns are optional in the row. Convert.ToBoolean on the text accepts "True"
            // or "False" in any letter case, and any other text, including the empty text of a
            // DBNull, throws FormatException.
            if (row.Table.Columns.Contains("IsVirtual"))
            {
                IsVirtual = Convert.ToBoolean(row["IsVirtual"].ToString());
            }

            if (row.Table.Columns.Contains("IsNonElsalix"))
            {
                IsNonElsalix = Convert.ToBoolean(row["IsNonElsalix"].ToString());
            }
        }

        private void Init()
        {
            if (KopaInfoData == null)
            {
                KopaInfoData = new KopaData();
            }

            // Every list is replaced with a new empty one, so whatever the base constructor or
            // field initialisers left in them is dropped. KopaInfoData is kept when it is already
            // set.
            ActiveMeasurements = new MeasurementHolderList();
            ProfileParameters = new ProfileParameterList();
            GlobalParameters = new GlobalParameterList();
            ActiveInspections = new InspectionHolderList();
        }
        #endregion

        /// <summary>
        /// To the XML.
        /// </summary>
        /// <param name="baseElement">The base element.</param>
        /// <returns>XElement.</returns>
        public XElement ToXml(string baseElement)
        {
            // The flags and ObsoleteFromVersion are written only when they are set or non-empty.
            // FromXml treats a missing element as the default, so the round trip keeps the same
            // values.
            var baseXEle = new XElement(baseElement, new XAttribute("Id", Id));
            baseXEle.Add(new XElement("Name", Name));
            baseXEle.Add(new XElement("Code", ProfileCode));
            baseXEle.Add(new XElement("Caption", Caption));
            baseXEle.Add(new XElement("Description", Description));
            if (!string.IsNullOrEmpty(ObsoleteFromVersion))
            {
                baseXEle.Add(new XElement("ObsoleteFromVersion", ObsoleteFromVersion));
            }

            if (DevelopmentProfile)
            {
                baseXEle.Add(new XElement("DevelopmentProfile", DevelopmentProfile));
            }

            if (InRegions.Any())
            {
                baseXEle.Add(InRegions.ToRegionXml("InRegions"));
            }

            if (IsVirtual)
            {
                baseXEle.Add(new XElement("IsVirtual", IsVirtual));
            }

            if (IsNonElsalix)
            {
                baseXEle.Add(new XElement("IsNonElsalix", IsNonElsalix));
            }

            var globalMeasurementParameters = new XElement("ActiveGlobalMeasurementParameters");
            // Global parameters are written before the measurements. The section is always
            // written, even when empty.
            WriteGlobalMeasurementParametersBase(globalMeasurementParameters);
            baseXEle.Add(globalMeasurementParameters);

            #region Measurements:
            var measurementsEle = new XElement("ActiveMeasurements");
            baseXEle.Add(measurementsEle);

            foreach (var measurement in ActiveMeasurements)
            {
                // Each entry stores its list position, which FromXml uses to restore the order.
                measurementsEle.Add(measurement.ToXml(ActiveMeasurements.IndexOf(measurement), InRegions));
            }
            #endregion

            #region Profile parameters:
            var profileParameterEle = new XElement("ProfileParameters");
            baseXEle.Add(profileParameterEle);
            foreach (var profileParameter in ProfileParameters)
            {
                // The stored position is what FromXml sorts on when it reads the parameters back.
                profileParameterEle.Add(profileParameter.ToXml(ProfileParameters.IndexOf(profileParameter), InRegions));
            }
            #endregion

            #region KOPA:
            // KOPA – control and processing of measurement parameters
            baseXEle.Add(KopaInfoData.ToXml());
            #endregion

            #region Inspections:
            var inspectionEle = new XElement("Inspections");
            baseXEle.Add(inspectionEle);
            foreach (var inspection in ActiveInspections)
            {
                // The position is stored with each inspection so FromXml can restore the order
                // after loading.
                var element = inspection.ToXml(ActiveInspections.IndexOf(inspection), InRegions);
                inspectionEle.Add(element);
            }
            #endregion

            baseXEle.Add(AreaGroups.ToXml("AreaGroups", "AreaGroup"));

            return baseXEle;
        }


        /// <summary>
        /// From the XML.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public void FromXml(XElement xElement)
        {
            if (!xElement.Element("DevelopmentProfile").IsObjNullOrEmpty())
            {
                DevelopmentProfile = Convert.ToBoolean(xElement.Element("DevelopmentProfile").Value);
            }

            if (!xElement.Element("Code").IsObjNullOrEmpty())
            {
                ProfileCode = xElement.Element("Code").Value;
            }

            if (!xElement.Element("InRegions").IsObjNullOrEmpty())
            {
                InRegions = new SimpleRegions(xElement.Element("InRegions"));
            }

            if (!xElement.Element("IsVirtual").IsObjNullOrEmpty())
            {
                IsVirtual = Convert.ToBoolean(xElement.Element("IsVirtual").Value);
            }

            if (!xElement.Element("IsNonElsalix").IsObjNullOrEmpty())
            {
                IsNonElsalix = Convert.ToBoolean(xElement.Element("IsNonElsalix").Value);
            }

            // Collects the ids of every global parameter that is actually referenced, either
            // nested in another global parameter's values or in an active measurement. The cleanup
            // after the measurements section removes every global parameter whose id is not in
            // this set.
            var globalParametersFound = new SmartList<int>();
            #region GlobalMeasurementParameters:
            // v 1.29.5:
            // Added registration of user modified global parameter
            if (!xElement.Element("ActiveGlobalMeasurementParameters").IsObjNullOrEmpty())
            {
                foreach (var node in xElement.Element("ActiveGlobalMeasurementParameters").Elements("GlobalMeasurementParameter"))
                {
                    var id = Convert.ToInt32(node.Attribute("Id").Value);
                    var param = IntLayer.MeasurementParameters.GetById(id);

                    // A stored global parameter is kept only if the resource definition with that
                    // id is still marked global. The stored order index is read but not used here.
                    if (param.IsGlobal)
                    {
                        var strdNdice = -1;
                        GlobalParameters.Add(GlobalParameterHolder.FromXml(node, out strdNdice));
                    }
                }
            }
            #endregion

            #region AddGlobalMeasurementParameters:
            // v 1.29.9.x:
            // Added restore of global parameters
            // Recreated search algorithm for global parameters - duplicated rework from search different elements
            // and rework from foreach to LINQ functions (Benchmarked and tested)
            // Restore for file where is added some parameter like limit to measurement anr not on root level and is not existing
            // in root GlobalParameters - in this case parameter have to be added.

            // General: Searching for additional Global params:
            var added = new List<GlobalParameterHolder>();
            // The second pass looks inside parameters whose values point to child measurement
            // parameters. Each such child is re-pointed to the profile's shared holder, so a
            // nested reference and the root global list use one instance.
            foreach (var parameter in GlobalParameters)
            {
                var isSpecial = parameter.ModifiedHolderObject.Values.Any(
                    x => x.DataParameterChild != null);

                // Go deep if special:
                if (!isSpecial) continue;

                // From dig level search measurement params:
                foreach (var value in parameter.ModifiedHolderObject.Values.Where(
                    x => x.DataParameterChild != null &&
                         x.DataParameterChildType == ParameterChildType.MeasurementParameter))
                {
                    var measurementParamId = ((MeasurementParameter) value.DataParameterChild).Id;
                    // Take a measurement parameter which does not exist
                    if (GlobalParameters.All(x => x.ModifiedHolderObject.Id != measurementParamId))
                    {
                        // if it wasnt processed still:
                        var newMeasParam = IntLayer.MeasurementParameters.GetById(measurementParamId);
                        var global = new GlobalParameterHolder(newMeasParam);
                        // Prevents a second holder for the same id when several values reference
                        // the same missing parameter.
                        if (!added.Any(a => a.BaseHolderObject.Id == global.Id))
                        {
                            added.Add(global);
                            value.DataParameterChild = global.ModifiedHolderObject;
                            globalParametersFound.AddIfNotIn(global.ModifiedHolderObject.Id);
                        }
                    }
                    else
                    {
                        // Single throws if two root holders share the id, so GlobalParameters must
                        // never contain duplicate ids.
                        var consMeasurementParam =
                            GlobalParameters.Single(x => x.ModifiedHolderObject.Id == measurementParamId);
                        value.DataParameterChild = consMeasurementParam.ModifiedHolderObject;
                        globalParametersFound.AddIfNotIn(
                            consMeasurementParam.ModifiedHolderObject.Id);
                    }
                }
            }

            // Process adding not processed!
            GlobalParameters.AddRange(added);


            // Active measurements:
            if (!xElement.Element("ActiveMeasurements").IsObjNullOrEmpty())
            {
                //Holds data for back ordering stored in file >->stored in file->> resulting profile
                var unordered = new List<Tuple<int, InstrumentMeasurementHolder>>();

                // Entries that FromXml returns as null are skipped and do not take part in the
                // global parameter linking.
                foreach (var node in xElement.Element("ActiveMeasurements").Elements("ActiveMeasurement"))
                {
                    int index;
                    var holder = InstrumentMeasurementHolder.FromXml(node, out index);
                    if (holder != null)
                    {
                        // Processing all activeMeasurements with global parameters
                        // should be done - > cleared issues with adding meas witch GPs.
                        // General: Searching for additional Global params:
                        unordered.Add(new Tuple<int, InstrumentMeasurementHolder>(index, holder));
                        // ToList takes a snapshot, because the loop body removes and re-inserts
                        // entries of the same Parameters list.
                        foreach (var activeMeasGlobalParam in holder.ModifiedHolderObject.Parameters.Where(
                            x => x.IsGlobal).ToList())
                        {
                            globalParametersFound.AddIfNotIn(activeMeasGlobalParam.Id);
                            var consGlobal =
                                GlobalParameters.SingleOrDefault(
                                    x => x.ModifiedHolderObject.Id == activeMeasGlobalParam.Id);
                            // A measurement may use a global parameter that the root list did not
                            // contain. A holder is then created from the resource definition so
                            // the measurement still has a shared instance to point at.
                            if (consGlobal == null)
                            {
                                consGlobal =
                                    new GlobalParameterHolder(
                                        IntLayer.MeasurementParameters.GetById(activeMeasGlobalParam.Id));
                                GlobalParameters.Add(consGlobal);
                            }

                            // The parameter is swapped for the profile's shared instance at the
                            // same position. For example, with parameters [A, G, B], G at index 1
                            // is removed and the shared G is inserted at index 1, giving [A, G, B]
                            // again. Afterwards an edit made through GlobalParameters is seen by
                            // every measurement that uses it.
                            var ix = holder.ModifiedHolderObject.Parameters.Single(
                                x => x.Id == activeMeasGlobalParam.Id);
                            int indexToChg = holder.ModifiedHolderObject.Parameters.IndexOf(ix);
                            holder.ModifiedHolderObject.Parameters.Remove(ix);
                            holder.ModifiedHolderObject.Parameters.Insert(indexToChg,
                                consGlobal.ModifiedHolderObject);
                        }
                    }
                }

                // Measurements are added in the order of their stored index, not in the order the
                // elements appear in the file.
                foreach (var nx in @unordered.OrderBy(x => x.Item1))
                {
                    ActiveMeasurements.AddSpec(nx.Item2);
                }
            }


            // Remove global parameters that are not used:
            var campus = new List<BaseHolderBlock<MeasurementParameter>>();
            // Counting is only a quick shortcut. When the counts match, nothing is filtered,
            // because every root parameter was referenced.
            if (GlobalParameters.Count != globalParametersFound.Count)
            {
                // The unused holders are copied into a separate list first, so GlobalParameters is
                // not modified while it is being filtered.
                campus.AddRange(GlobalParameters.Where(x => !globalParametersFound.Contains(x.ModifiedHolderObject.Id)));
                foreach (var element in campus)
                {
                    GlobalParameters.Remove(element);
                    ExceptionHandler.Logger.IonLogger.Information(
                        $"Removed global parameter - Id:{Id}-{ProfileCode} >> {element}");
                }
            }
            #endregion

            #region Profile parameters
            if (!xElement.Element("ProfileParameters").IsObjNullOrEmpty())
            {
                //Holds data for back ordering stored in file >->stored in file->> resulting profile
                var temporary = new List<Tuple<int, ProfileParameterHolder>>();

                foreach (XElement node in xElement.Element("ProfileParameters").Elements("ActiveProfileParameter"))
                {
                    int tmp;
                    var phl = ProfileParameterHolder.FromXml(node, out tmp);
                    if (phl != null)
                    {
                        temporary.Add(new Tuple<int, ProfileParameterHolder>(tmp, phl));
                    }
                }

                // Profile parameters are restored in the order of their stored index. Entries
                // returned as null were already dropped.
                foreach (var nx in @temporary.OrderBy(x => x.Item1))
                {
                    ProfileParameters.Add(nx.Item2);
                }
            }
            #endregion

            #region KOPA:
            // KOPA – control and processing of measurement parameters
            if (!xElement.Element("KopaData").IsObjNullOrEmpty())
            {
                KopaInfoData = KopaData.FromXml(xElement.Element("KopaData"));
            }
            #endregion

            #region Inspections
            if (!xElement.Element("Inspections").IsObjNullOrEmpty())
            {
                //Holds data for back ordering stored in file >->stored in file->> resulting profile
                var tmpsInpections = new List<Tuple<int, InspectionHolder>>();


                foreach (var node in xElement.Element("Inspections").Elements("Inspection"))
                {
                    // Unlike measurements and profile parameters, inspection entries are added
                    // without a null check.
                    var holder = InspectionHolder.FromXml(node, out var tmp);
                    tmpsInpections.Add(new Tuple<int, InspectionHolder>(tmp, holder));
                }
                // If the file is read form database, it will add all active measurement with DB indexes.                
                foreach (var nx in @tmpsInpections.OrderBy(x => x.Item1))// it will be also Ordered by database.
                {
                    ActiveInspections.Add(nx.Item2);
                }
            }
            #endregion

            // AddRange appends to the groups Init left in place, so every call of FromXml on the
            // same instance adds more groups.
            AreaGroups.AddRange(global::InterLayer.AreaGroups.AreaGroupsOnCient.FromXml(xElement));
        }

        /// <summary>
        /// Is savable considering null objects
        /// </summary>
        /// <returns>SavableErrors.</returns>
        public override SavableErrors IsSavable()
        {
            var errors = new SavableErrors();

            if (string.IsNullOrEmpty(Name))
            {
                errors.Add(new ClasicSavableError(TAG, null, Id, -1, SavableErrorEnum.MissingOrNull, "Name is not allowed null or missing!"));
            }

            if (string.IsNullOrEmpty(ProfileCode))
            {
                errors.Add(new ClasicSavableError(TAG, null, Id, -1, SavableErrorEnum.MissingOrNull, "Code is not allowed null or missing!"));
            }

            if (string.IsNullOrEmpty(Caption))
            {
                errors.Add(new ClasicSavableError(TAG, null, Id, -1, SavableErrorEnum.MissingOrNull, "Caption is not allowed null or missing!"));
            }


            return errors;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return Name + ": " + ProfileCode;
        }
      

        #region Measurements:

        /// <summary>
        /// Null and a measurement whose base id is already active are both ignored, so calling this
        /// twice with the same measurement has no further effect.
        /// </summary>
        public void AddActiveMeasurement(BaseHolderBlock<Measurement> measurement)
        {
            if (measurement == null || ActiveMeasurements.Any(x => x.BaseHolderObject.Id == measurement.BaseHolderObject.Id))
            {
                return;
            }
            // Add the measurement (either with its modified settings or as a plain copy)
            ActiveMeasurements.AddSpec(measurement);

            // Global parameters of the measurement are taken over by the profile,
            // the measurement then points to the profile's global parameter instances.
            var indexTuples = new List<Tuple<int, MeasurementParameter>>();

            var intExch = new List<IntParamExch>();


            // For each global parameter of the measurement, the profile keeps one shared holder
            // keyed by parameter id and records where the parameter sits in the measurement.
            foreach (MeasurementParameter measurementParameter in measurement.ModifiedHolderObject.Parameters.Where(x => x.IsGlobal))
            {
                // check of existing global param in list:
                if (GlobalParameters.All(x => x.ModifiedHolderObject.Id != measurementParameter.Id))
                {
                    GlobalParameters.Add(new GlobalParameterHolder(measurementParameter));
                }

                // The position is recorded before any replacement, so the shared instance can
                // later be put back in the same slot.
                indexTuples.Add(new Tuple<int, MeasurementParameter>(measurement.ModifiedHolderObject.Parameters.IndexOf(measurementParameter), measurementParameter));

                #region Searching for special params with measurement params
                // Values can point to a nested global parameter. These are registered as well and
                // remembered by parent, value and parameter id so they can be relinked after the
                // parameter swap.
                foreach (var value in measurementParameter.Values)
                {
                    object child = value.DataParameterChild;
                    {
                        var intParam = child as MeasurementParameter;
                        if (intParam != null && intParam.IsGlobal)
                        {
                            // check of existing global param in list:
                            if (GlobalParameters.All(x => x.ModifiedHolderObject.Id != intParam.Id))
                            {
                                GlobalParameters.Add(new GlobalParameterHolder(intParam));
                            }

                            intExch.Add(new IntParamExch()
                            {
                                ParrentId = measurementParameter.Id,
                                ValueId = value.Id,
                                ParamId = intParam.Id
                            });
                        }
                    }
                }
                #endregion
            }

            // Change - iteration made from internal index so the iteration is in reversed order and because of to keep order remove and reinsert
            // rebuilded 1.23.48
            foreach (Tuple<int, MeasurementParameter> kvp in indexTuples)
            {
                // Removing and then inserting at the recorded index keeps the measurement's
                // parameter order. For example, with [A, G, B], G is removed giving [A, B], and
                // the shared G is inserted at index 1.
                measurement.ModifiedHolderObject.Parameters.RemoveAll(x => x.Id == kvp.Item2.Id);
                measurement.ModifiedHolderObject.Parameters.Insert(kvp.Item1, GlobalParameters.Single(x => x.ModifiedHolderObject.Id == kvp.Item2.Id).ModifiedHolderObject);
            }

            foreach (IntParamExch exch in intExch)
            {
                // The lookup runs after the swap, so the value belongs to the shared parent
                // instance. A value that no longer exists is skipped.
                SimpleNode dataClass = measurement.ModifiedHolderObject.Parameters.Single(a => a.Id == exch.ParrentId).
                    Values.SingleOrDefault(a => a.Id == exch.ValueId);
                if (dataClass != null)
                {
                    // This lookup is keyed by the base holder's id, so Single throws if no holder
                    // with that base id was registered above.
                    var paramGlob = GlobalParameters.Single(a => a.BaseHolderObject.Id == exch.ParamId);
                    dataClass.DataParameterChild = paramGlob.ModifiedHolderObject;
                }
            }
        }

        class IntParamExch
        {
            public int ParrentId { get; set; }
            public int ValueId { get; set; }
            public int ParamId { get; set; }
        }

        public void InsertActiveMeasurement(int index, InstrumentMeasurementHolder measurement)
        {
            // The duplicate check is repeated here. Without it, a skipped add would still move
            // whichever measurement happens to be last to the given index.
            if (measurement == null || ActiveMeasurements.Any(x => x.BaseHolderObject.Id == measurement.BaseHolderObject.Id))
            {
                return;
            }
            AddActiveMeasurement(measurement);
            // Remove (added at end, insert at right index)
            var resortingCnstMeasurement = ActiveMeasurements[ActiveMeasurements.Count - 1];
            ActiveMeasurements.RemoveSpec(resortingCnstMeasurement);
            ActiveMeasurements.InsertSpec(index, resortingCnstMeasurement);
        }

        public void AddActiveMeasurements(IEnumerable<InstrumentMeasurementHolder> measurements)
        {
            if (measurements == null)
            {
                return;
            }

            foreach (var measurement in measurements)
            {
                AddActiveMeasurement(measurement);
            }
        }

        #region Removal code:
        public void RemoveActiveMeasurement(int measurementId)
        {
            var measurement = ActiveMeasurements.SingleOrDefault(x => x.BaseHolderObject.Id == measurementId);
            if (measurement != null)
            {
                RemoveActiveMeasurement(measurement);
            }
        }

        /// <summary>
        /// A global parameter is removed only when exactly one active measurement uses it and that
        /// measurement is the one being removed. Parameters shared with other measurements stay.
        /// </summary>
        public void RemoveActiveMeasurement(BaseHolderBlock<Measurement> measurement)
        {
            // First resolve the global parameters that are used by the existing measurements
            var idstoRemove = new List<int>();
            // All global parameters have to be checked.
            foreach (BaseHolderBlock<MeasurementParameter> measurementParameter in GlobalParameters)
            {
                // The count covers both direct use and nested value references, and it includes
                // the measurement being removed.
                var inMeasurements = GlobalParameterInMeasurements(measurementParameter.ModifiedHolderObject.Id).Count;
                // Check if parameter is still incidence in target measurement
                var isInTargetWait = measurement.ModifiedHolderObject.Parameters.Any(x =>
                    x.Id == measurementParameter.ModifiedHolderObject.Id);

                // We remove this listed measurement with settings->Parameters
                // Therefore we need to know how many parameters are inside of this measurement
                // because special params have multiple appearancies.
                var isInTargetLefts = new List<int>();
                foreach (var param in measurement.ModifiedHolderObject.Parameters)
                {
                    if (param.Values.Any(x => x.DataParameterChild is MeasurementParameter && ((MeasurementParameter)x.DataParameterChild).Id == measurementParameter.ModifiedHolderObject.Id))
                    {
                        isInTargetLefts.Add(param.Id);
                    }
                }


                // Usecases:
                // 1. InTarget and InMeasurements
                // 2. !InTarget and InMeasurements
                if (inMeasurements == 1)
                {
                    // The nested case counts only when exactly one of the target's parameters
                    // refers to the global parameter.
                    if (isInTargetWait || isInTargetLefts.Count == 1)
                    {
                        // Remove From GlobalParameters
                        idstoRemove.Add(measurementParameter.ModifiedHolderObject.Id);
                    }

                    // anything else has nothing to do with removed measurement
                }
            }

            // The ids are collected first and removed afterwards, because GlobalParameters is
            // being enumerated in the loop above.
            foreach (var i in idstoRemove)
            {
                GlobalParameters.RemoveAll(x => x.ModifiedHolderObject.Id == i);
            }

            // Remove the desired measurement
            ActiveMeasurements.RemoveAll(x => x.BaseHolderObject.Id == measurement.BaseHolderObject.Id);
        }

        /// <summary>
        /// The parameter is removed only when no active measurement uses it directly or through a
        /// nested value. Otherwise the call does nothing.
        /// </summary>
        public void TryRemoveGlobalParameter(int parameterId)
        {
            var idstoRemove = GlobalParameterInMeasurements(parameterId);
            if (idstoRemove.Count == 0)
            {
                GlobalParameters.RemoveAll(x => x.ModifiedHolderObject.Id == parameterId);
            }
        }

        /// <summary>
        /// Returns the id of each measurement that uses the parameter, each id listed once, or an
        /// empty list when none does.
        /// </summary>
        private List<int> GlobalParameterInMeasurements(int globalParameterId)
        {
            var cons = new List<int>();
            foreach (BaseHolderBlock<Measurement> measurement in ActiveMeasurements)
            {
                if (measurement.ModifiedHolderObject.Parameters.Any(x => x.Id == globalParameterId))
                {
                    cons.Add(measurement.ModifiedHolderObject.Id);
                }

                foreach (MeasurementParameter param in measurement.ModifiedHolderObject.Parameters)
                {
                    if (param.Values.Any(x => x.DataParameterChild is MeasurementParameter && ((MeasurementParameter)x.DataParameterChild).Id == globalParameterId))
                    {
                        if (!cons.Contains(measurement.ModifiedHolderObject.Id))
                        {
                            cons.Add(measurement.ModifiedHolderObject.Id);
                        }
                    }
                }
            }

            return cons;
        }

        #endregion
        #endregion

        /// <summary>
        /// Writes the all global measurement parameters.
        /// </summary>
        /// <param name="globalMeasurementParameters">The global measurement parameters.</param>
        private void WriteGlobalMeasurementParametersBase(XElement globalMeasurementParameters)
        {
            foreach (BaseHolderBlock<MeasurementParameter> measurementParameter in GlobalParameters)
            {
                // This check is here is to prevent adding parameters from diffrent region level
                if (measurementParameter.BaseHolderObject.IsGlobal && measurementParameter.ModifiedHolderObject.InRegions.ContainsRegions(InRegions))
                {
                    globalMeasurementParameters.Add(measurementParameter.ToXml(GlobalParameters.IndexOf(measurementParameter), InRegions));
                }
            }
        }

        #region get back to base

        /// <summary>Change global measurement parameter to orriginal from resources</summary>
        /// <param name="measurementParam">The measurement parameter.</param>
        public void ResetGlobalMeasurementParameter(MeasurementParameter measurementParam)
        {
            MeasurementParameter parameter = IntLayer.MeasurementParameters.GetById(measurementParam.Id);
            // Single throws if the parameter has no holder in GlobalParameters. The old index is
            // kept so the fresh holder takes the same position.
            var indexInBase = GlobalParameters.IndexOf(GlobalParameters.Single(x => x.BaseHolderObject.Id == measurementParam.Id));
            var globalParameterHolder = new GlobalParameterHolder(parameter);
            GlobalParameters.RemoveAll(x => x.BaseHolderObject.Id == measurementParam.Id);
            GlobalParameters.Insert(indexInBase, globalParameterHolder);
            // Every measurement that uses the parameter directly gets the new shared instance at
            // the same slot. Nested value references are not re-pointed here.
            foreach (var measurement in ActiveMeasurements)
            {
                if (measurement.ModifiedHolderObject.Parameters.Any(x => x.Id == measurementParam.Id))
                {
                    var indesx = measurement.ModifiedHolderObject.Parameters.IndexOf(
                        measurement.ModifiedHolderObject.Parameters.Single(x => x.Id == measurementParam.Id));
                    measurement.ModifiedHolderObject.Parameters.RemoveAt(indesx);
                    measurement.ModifiedHolderObject.Parameters.Insert(indesx,
                        globalParameterHolder.ModifiedHolderObject);
                }
            }
        }

        public void ResetMeasurement(Measurement measurement)
        {
            var listedMeasurement = IntLayer.Measurements.GetById(measurement.Id);
            // Single throws if the measurement is not active. The measurement is rebuilt from the
            // resource definition, and its unused global parameters are dropped and registered
            // again by the insert.
            var indx = ActiveMeasurements.IndexOf(ActiveMeasurements.Single(x => x.BaseHolderObject.Id == measurement.Id));
            var resettedMeasurement = new InstrumentMeasurementHolder(listedMeasurement);
            RemoveActiveMeasurement(listedMeasurement.Id);
            InsertActiveMeasurement(indx, resettedMeasurement);
        }

        public void ResetMeasurement(int measurementId)
        {
            // Returns without changes when the measurement is not active, so the overload above is
            // never called with an inactive measurement.
            var isMeasurement = ActiveMeasurements.Any(x => x.BaseHolderObject.Id == measurementId);
            if (isMeasurement == false)
            {
                return;
            }
            Measurement listedMeasurement = IntLayer.Measurements.GetById(measurementId);
            ResetMeasurement(listedMeasurement);
        }


        public void ResetMeasurementParameter(Measurement measurement, MeasurementParameter measurementParam)
        {
            var mesModParams = ActiveMeasurements.Single(x => x.BaseHolderObject.Id == measurement.Id).ModifiedHolderObject.Parameters;
            var indx = mesModParams.IndexOf(mesModParams.GetById(measurementParam.Id));
            mesModParams.RemoveAll(x => x.Id == measurementParam.Id);
            // The modified parameter is replaced by a copy of the base holder's parameter at the
            // same index.
            mesModParams.Insert(indx, ActiveMeasurements.Single(x => x.BaseHolderObject.Id == measurement.Id).BaseHolderObject.Parameters.Single(x => x.Id == measurementParam.Id).SpecialShalowCopy());
        }

        public void ResetMeasurementParameterValueParameterReference(Measurement measurement, int holderParameterId, int valueId, int resetParameterId)
        {
            var sn = ActiveMeasurements.Single(x => x.BaseHolderObject.Id == measurement.Id).
                          ModifiedHolderObject.Parameters.Single(a => a.Id == holderParameterId).Values.Single(a => a.Id == valueId);
            // The old child link is cleared before the resource parameter is set as the new child.
            sn.ClearChildIdAndType();
            var mp = IntLayer.MeasurementParameters.Single(a => a.Id == resetParameterId).SpecialShalowCopy();
            sn.SetChildIdAndType(resetParameterId, ParameterChildType.MeasurementParameter, mp);
        }

        public void ResetProfileParameter(ProfileParameter parameter)
        {
            var targetParameter = ProfileParameters.Single(x => x.BaseHolderObject.Id == parameter.Id);
            var indx = ProfileParameters.IndexOf(targetParameter);
            // The holder is rebuilt from the resource definition and put back at its old index.
            // Single above throws if the parameter is not in the list.
            ProfileParameters.RemoveAll(x => x.BaseHolderObject.Id == parameter.Id);
            ProfileParameters.Insert(indx, new ProfileParameterHolder(IntLayer.ProfileParameters.GetById(parameter.Id)));
        }

        public void ResetProfileParameter(int parameterId)
        {
            var targetParameter = ProfileParameters.Single(x => x.BaseHolderObject.Id == parameterId);
            ResetProfileParameter(targetParameter.BaseHolderObject);
        }
        #endregion

        #region Inspections:

        public void AddActiveInspection(Inspection inspection)
        {
            // Inspections are matched on the modified object's id. Null and duplicate ids are
            // ignored.
            if (inspection == null ||
                ActiveInspections.Any(x => x.ModifiedHolderObject.Id == inspection.Id))
            {
                return;
            }
            // Adding inspection
            ActiveInspections.Add(new InspectionHolder(inspection));
        }

        public void InsertActiveInspection(int index, Inspection inspection)
        {
            if (inspection == null ||
                ActiveInspections.Any(x => x.ModifiedHolderObject.Id == inspection.Id))
            {
                return;
            }
            ActiveInspections.Insert(index, new InspectionHolder(inspection));
        }

        public void AddActiveInspections(IEnumerable<Inspection> inspections)
        {
            if (inspections == null)
            {
                return;
            }

            foreach (var inspection in inspections)
            {
                AddActiveInspection(inspection);
            }
        }

        #region Removal code:
        public void RemoveActiveInspection(int inspectionId)
        {
            var insp = ActiveInspections.SingleOrDefault(x => x.ModifiedHolderObject.Id == inspectionId);
            if (insp != null)
            {
                RemoveActiveInspection(insp.ModifiedHolderObject);
            }
        }

        public void RemoveActiveInspection(Inspection inspection)
        {
            ActiveInspections.RemoveAll(x => x.ModifiedHolderObject.Id == inspection.Id);
        }
        #endregion
        #endregion

        #region Move to index:

        public void MeasurementMoveToIndex(BaseHolderBlock<Measurement> holder, int index)
        {
            // The holder is removed first, so the index counts positions among the remaining
            // measurements.
            ActiveMeasurements.RemoveSpec(holder);

            var idx = index;
            // Out-of-range indexes are clamped. For example, with 3 measurements left after
            // removal, index 7 becomes 3, which appends the holder, and -2 becomes 0.
            if (index > ActiveMeasurements.Count)
            {
                idx = ActiveMeasurements.Count;
            }
            else if (index < 0)
            {
                idx = 0;
            }

            ActiveMeasurements.InsertSpec(idx, holder);
        }

        public void ProfileParameterMoveToIndex(ProfileParameterHolder holder, int index)
        {
            // The same removal and clamping rules as for measurements apply.
            ProfileParameters.Remove(holder);

            var idx = index;
            if (index > ProfileParameters.Count)
            {
                idx = ProfileParameters.Count;
            }
            else if (index < 0)
            {
                idx = 0;
            }

            ProfileParameters.Insert(idx, holder);
        }
        #endregion
    }
}
