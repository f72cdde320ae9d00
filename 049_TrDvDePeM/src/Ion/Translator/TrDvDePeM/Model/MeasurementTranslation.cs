/*
 * Describes how one kind of measurement line is translated. Each instance pairs a display id and
 * the function and sub-function id lists it answers to with a callback that fills a
 * TrMeasurementStructureObject from the raw line. Translate runs the callback first and only then
 * writes each preset parameter value, so presets are added after whatever the callback filled in.
 * ParameterWithValue carries one such preset: a target parameter id, its text value and whether
 * that value includes a unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using InterLayer.Measurements.DataSets.Parameter;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace Ion.Translator.TrDvDePeM.Model
{
    public class MeasurementTranslation
    {
        /// <summary>
        /// The routine returns null on success; any non-null result is passed straight back by
        /// Translate and the preset step is skipped.
        /// </summary>
        public delegate TranslateErrorWithInternalException PatLinkProTranslatorRoutineCallBack(string measLineString,
            TrMeasurementStructureObject measurement);

        public PatLinkProTranslatorRoutineCallBack TranslatorRoutine { get; set; }
        public string FunctionName { get; private set; }
        public int DataDisplayId { get; set; }
        /// <summary>
        /// TranslatorWorker picks the translation whose FunctionIds contains a line's function
        /// field and whose SubFunctionIds contains its sub-function field.
        /// </summary>
        public List<int> FunctionIds { get; set; } = new List<int>();
        public List<int> SubFunctionIds { get; set; } = new List<int>();
        public List<ParameterWithValue> PresetParameters { get; } = new List<ParameterWithValue>();

        public MeasurementTranslation(string functName, int dataDisplayId)
        {
            DataDisplayId = dataDisplayId;
            FunctionName = functName;
        }

        /// <summary>
        /// The arrays are copied into the lists; a null array makes AddRange throw.
        /// </summary>
        public MeasurementTranslation(string functName, int dataDisplayId, int[] functionIds, 
            int[] subFunctIds)
        {
            DataDisplayId = dataDisplayId;
            FunctionName = functName;
            FunctionIds.AddRange(functionIds);
            SubFunctionIds.AddRange(subFunctIds);
        }

        public TranslateErrorWithInternalException Translate(string measLineString, TrMeasurementStructureObject measurement)
        {
            // Without a routine the measurement is left untouched and an Error_Head result is
            // returned.
            if (TranslatorRoutine == null)
                {
                return new TranslateErrorWithInternalException(TranslateErrors.Error_Head,
                    "Measurement not defined!");
                }

            var translationError = TranslatorRoutine(measLineString, measurement);
            if (translationError != null) return translationError;

            // Each preset must match exactly one measurement parameter by BaseId; no match or
            // several matches make Single throw.
            foreach (var parameterWithValueBase in PresetParameters)
                {
                measurement.MeasurementParameters.Single(x => x.BaseId == parameterWithValueBase.ParameterId)
                    .AddValue(new TrDataValue(parameterWithValueBase.Value, parameterWithValueBase.ValWithUnit));
                }

            return null;
        }
    }

    public class ParameterWithValue
    {
        public string Value { get; set; }
        public bool ValWithUnit { get; set; }
        public bool TranslationNeeded { get; set; }
        public int ParameterId { get; set; }

        public ParameterWithValue(int paramId, string val)
        {
            ParameterId = paramId;
            Value = val;
        }
    }
}
