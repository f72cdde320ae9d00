/*
 * Builds one measurement fetched by id through InterLayer.IntLayer.Measurements and writes it as
 * an M element. The constructor gathers the measurement's parameters without repeating base ids,
 * then creates empty collections for results, sub-results, their limits and graphs. AddResult
 * links a new result to limits already stored, and AddLimit links a new limit to results already
 * stored. ToXml writes the parameters that were set, all results, all limits, any graphs and the
 * status, and adds the instrument to the list shared by every structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common;
using IxvoTro.TraceAndConsoleHelper;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
    public class TrMeasurementStructureObject : TrMeasStructureObjectCommon<Measurement>
    {
        public TrMeasurementParameterStructureObjects MeasurementParameters { get; private set; }
        public TrMeasurementResultStructureObjects ResultStructureObjects { get; private set; }
        public TrMeasurementResultStructureObjects SubResultStructureObjects { get; private set; }
        public TrMeasurementLimitStructureObjects ResultLimitStructureObjects { get; private set; }
        public TrMeasurementLimitStructureObjects SubResultLimitStructureObjects { get; private set; }
        public MeasurementGraphsStructureObjects MeasurementGraphs { get; private set; }

        public TrMeasurementStructureObject(string guid, int baseObjectId)
        {
            // The id must exist; otherwise the exception stops construction before any collection
            // is created.
            var dataBaseBaseObject = InterLayer.InterLayer.IntLayer.Measurements.GetById(baseObjectId);
            if (dataBaseBaseObject == null)
            {
                throw new Exception("Implementation Exception: measurement NotFound");
            }
            MeasurementParameters = new TrMeasurementParameterStructureObjects();
            foreach (var dataBaseBaseObjectParameter in dataBaseBaseObject.Parameters)
            {
                // An id already in the list, whether it was added before as a parameter, a pointer
                // or a child, is traced and skipped together with its pointer and its child
                // values.
                if (MeasurementParameters.Any(x => x.BaseObject.Id == dataBaseBaseObjectParameter.Id))
                {
                    TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("MeasurementParameters allready contains element with baseId = {0}",
                         dataBaseBaseObjectParameter.Id);
                    continue;
                }
                MeasurementParameters.Add(new TrMeasurementParameterStructureObject(dataBaseBaseObjectParameter));
                // A parameter's ParameterPointer, when present, is added right after the parameter
                // itself.
                if (dataBaseBaseObjectParameter.ParameterPointer != null)
                {
                    MeasurementParameters.Add(new TrMeasurementParameterStructureObject(dataBaseBaseObjectParameter.ParameterPointer));
                }
                foreach (var value in dataBaseBaseObjectParameter.Values)
                {
                    // Only values whose DataParameterChild is a MeasurementParameter contribute,
                    // and each such child is added once by id.
                    if (value.DataParameterChild is InterLayer.Measurements.DataSets.Parameter.MeasurementParameter &&
                        MeasurementParameters.All(x => x.BaseObject.Id != ((InterLayer.Measurements.DataSets.Parameter.MeasurementParameter)value.DataParameterChild).Id))
                    {
                        MeasurementParameters.Add(new TrMeasurementParameterStructureObject((InterLayer.Measurements.DataSets.Parameter.MeasurementParameter)value.DataParameterChild));
                    }
                }
            }

            // BaseObject is assigned only after the parameter list is built; the checks above read
            // the ids of the parameter objects, not this measurement.
            BaseObject = dataBaseBaseObject;

            Status = new GeneralStatusWraper(GeneralStatus.NoStatus);
            GuId = guid;
            
            ResultStructureObjects = new TrMeasurementResultStructureObjects();
            SubResultStructureObjects = new TrMeasurementResultStructureObjects();
            ResultLimitStructureObjects = new TrMeasurementLimitStructureObjects();
            SubResultLimitStructureObjects = new TrMeasurementLimitStructureObjects();
            MeasurementGraphs = new MeasurementGraphsStructureObjects();
        }

        /// <summary>
        /// Result adder
        /// </summary>
        /// <param name="result"></param>
        public void AddResult(TrMeasurementResultStructureObject result)
        {
            //Checking to see if it is in Results
            if (BaseObject.Results.Any(x => x.Id == result.BaseObject.Id))
            {
                // Results are checked before SubResults, so an id found in both is treated as a
                // result.
                ResultStructureObjects.Add(result);

                //Checking Results against limits
                foreach (TrMeasurementLimitStructureObject rlso in ResultLimitStructureObjects)
                {
                    // Links this result to limits already stored, matching through result.BaseId.
                    // A limit 7 with a ResultLimits entry whose Result.Id is 3 is linked here to a
                    // result whose BaseId is 3. AddLimit does the linking for results stored
                    // before their limit.
                    foreach (var resultLimitWithComparer in BaseObject.ResultLimits.Where(x => x.ResultLimitId == rlso.BaseObject.Id))
                    {
                        if (resultLimitWithComparer.Result.Id == result.BaseId)
                        {
                            result.LinkedLimits.Add(rlso);
                        }
                    }

                }
            }
            else if (BaseObject.SubResults.Any(x => x.Id == result.BaseObject.Id))
            {
                // Sub-results see only limits from SubResultLimitStructureObjects, matched through
                // BaseObject.SubResultLimits.
                SubResultStructureObjects.Add(result);
                //Checking Results against limits
                foreach (TrMeasurementLimitStructureObject rlso in SubResultLimitStructureObjects)
                {
                    foreach (var resultLimitWithComparer in BaseObject.SubResultLimits.Where(x => x.ResultLimitId == rlso.BaseObject.Id))
                    {
                        if (resultLimitWithComparer.Result.Id == result.BaseId)
                        {
                            result.LinkedLimits.Add(rlso);
                        }
                    }

                }

            }
            else
            {
                // A result found in neither list is rejected, with its id and name in the message,
                // and nothing is added.
                throw new Exception($"Result: Id:{result.BaseObject.Id}-{result.BaseObject.Name} not Found anywhere!");
            }
        }

        /// <summary>
        /// Places a limit into the result or sub-result limit collection by its id and links it to
        /// every result already stored that its comparer entries point at.
        /// </summary>
        public void AddLimit(TrMeasurementLimitStructureObject limit)
        {
            if (BaseObject.ResultLimits.Any(x => x.ResultLimitId == limit.BaseObject.Id))
            {
                foreach (var source in BaseObject.ResultLimits.Where(x => x.ResultLimitId == limit.BaseObject.Id))
                {
                    // SingleOrDefault throws if two stored results share a base id, so each result
                    // must be added only once; a result not yet stored is skipped here.
                    var result = ResultStructureObjects.SingleOrDefault(x => x.BaseObject.Id == source.Result.Id);
                    if (result != null)
                    {
                        result.LinkedLimits.Add(limit);
                    }
                }
                // The limit is stored even when no matching result exists yet, so that later
                // AddResult calls can find it.
                ResultLimitStructureObjects.Add(limit);
            }
            else if (BaseObject.SubResultLimits.Any(x => x.ResultLimitId == limit.BaseObject.Id))
            {
                foreach (var source in BaseObject.SubResultLimits.Where(x => x.ResultLimitId == limit.BaseObject.Id))
                {
                    var result = SubResultStructureObjects.SingleOrDefault(x => x.BaseObject.Id == source.Result.Id);
                    if (result != null)
                    {
                        result.LinkedLimits.Add(limit);
                    }
                }
                SubResultLimitStructureObjects.Add(limit);
            }
            else
            {
                // A limit id in neither limit list is rejected and not stored.
                throw new Exception($"Limit Id:{limit.BaseObject.Id}-{limit.BaseObject.Name} not Found anywhere!");
            }
        }

        /// <summary>
        /// Child elements appear in a fixed order: MID, N, IGuId when an instrument is linked, MPs,
        /// Rs, Ls, the graph group when any graph exists, then S.
        /// </summary>
        public override XElement ToXml(List<StructureInstrument> instruments)
        {
            //	<M Id ="{7DE4D919-ED5B-456D-916D-5659F520E0A2}">
            XElement result = new XElement("M");
            result.Add(new XAttribute("Id", GuId));

            //	<MID>1</MID>
            result.Add(new XElement("MID", BaseObject.Id));
            
            //	<N>PE60a Auto isp sur ch1_osc</N>
            result.Add(new XElement("N", Name));

            // <IGuId>{A2A54465-5F09-489A-A565-FC00C86CBA89}</IGuId>
            if (Instrument != null)
            {
                // instruments is the caller's list shared across structures; this call may add to
                // it.
                result.Add(new XElement("IGuId", Instrument.GuId));
                // If instrument exists in other structure it will not be added so only one instrument can be written
                if (instruments.All(x => x.GuId != Instrument.GuId))
                {
                    instruments.Add(Instrument);
                }
            }

            /* <MPs>
				<MP Id = "1">
					<V>PE1000</V>
				</MP>
				<MP Id = "34">
					<V>002.07.002</V>
				</MP>
			</MPs> */
            XElement measurementParameters = new XElement("MPs");
            result.Add(measurementParameters);

            foreach (TrMeasurementParameterStructureObject mso in MeasurementParameters)
            {
                // Parameters that never received a value are left out, so MPs can be empty.
                if (mso.IsSet)
                {
                    measurementParameters.Add(mso.ToXml());
                }
            }

            /* <Rs>
				<R Id = "1176">
					<V>92</V>
				</R>
				<R Id = "3410">
					<V>4</V>
				</R>
				<R Id = "2312">
					<V>56</V>
				</R>
				<R Id = "2898">
					<V>0</V>
				</R>
				<R Id = "2897">
					<V>0</V>
				</R>
			</Rs>*/
            XElement measurementResults = new XElement("Rs");
            result.Add(measurementResults);

            foreach (TrMeasurementResultStructureObject resultStructureObject in ResultStructureObjects)
            {
                measurementResults.Add(resultStructureObject.ToXml());
            }
            // Sub-results follow the results inside the same Rs element; the XML does not keep the
            // two groups apart.
            foreach (TrMeasurementResultStructureObject resultStructureObject in SubResultStructureObjects)
            {
                measurementResults.Add(resultStructureObject.ToXml());
            }
            /* <Ls>
				<L Id = "105">
					<V>OK</V>
				</L>
				<L Id = "231">
					<V>OK</V>
				</L>
				<L Id = "427">
					<V>OK</V>
				</L>
				<L Id = "508">
					<V>OK</V>
				</L>
				<L Id = "586">
					<V>OK</V>
				</L>
			</Ls>*/
            XElement measurementLimits = new XElement("Ls");
            result.Add(measurementLimits);

            foreach (TrMeasurementLimitStructureObject limit in ResultLimitStructureObjects)
            {
                measurementLimits.Add(limit.ToXml());
            }
            // Sub-result limits likewise follow the result limits inside the same Ls element.
            foreach (TrMeasurementLimitStructureObject limit in SubResultLimitStructureObjects)
            {
                measurementLimits.Add(limit.ToXml());
            }
            XElement graphStructureObjects = new XElement("Ls");
            // The graph group is added only when at least one graph exists; otherwise no element
            // is written for it.
            if (MeasurementGraphs.Any())
            {
                result.Add(graphStructureObjects);
                foreach (var msSo in MeasurementGraphs)
                {
                    graphStructureObjects.Add(msSo.ToXml());
                }
            }
            //Status
            result.Add(new XElement("S", ((int)Status.Value).ToString()
                ));

            return result;
        }
    }
}
