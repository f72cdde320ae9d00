using System.Collections.Generic;
using System.Linq;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// How one instrument function (FunctionId with its sub-function ids) is read: the program
    /// objects it is linked to, its fields and sub-functions, and its status field.
    /// </summary>
    public class MeasurementData
    {
        public int MeasurementId { get; }
        public List<int> SubMeasurementId { get; }
        public string FunctionName { get; set; }
        public List<LinkedBaseObject> BaseTypeLinks { get; private set; } = new List<LinkedBaseObject>();
        public List<FunctObject> FunctionObjects { get; private set; } = new List<FunctObject>();
        public List<FunctObject> SubFunctionsLinkingObjects { get; private set; } = new List<FunctObject>();
        public FunctObject MeasurementStatus { get; set; }
        public int Welding { get; set; }
        /// <summary>
        /// The record line this function was read from, and the CRC the instrument sent with it.
        /// </summary>
        public string OriginalStringLine { get; set; }
        public string OriginalInstLineCrcValue { get; set; }

        public MeasurementData(int measurementId, List<int> subMeasurementId)
        {
            MeasurementId = measurementId;
            SubMeasurementId = subMeasurementId;
        }

        /// <summary>
        /// A copy to read one record into: its function objects and their links are copies too, so
        /// the values set on it leave this template empty.
        /// </summary>
        public object CloneObject()
        {
            var clone = (MeasurementData)MemberwiseClone();
            clone.BaseTypeLinks = BaseTypeLinks.ToList();
            clone.FunctionObjects = FunctionObjects.Select(CloneWithLinks).ToList();
            clone.SubFunctionsLinkingObjects = SubFunctionsLinkingObjects.Select(CloneWithLinks).ToList();
            clone.MeasurementStatus = MeasurementStatus == null ? null : CloneWithLinks(MeasurementStatus);
            return clone;
        }

        private static FunctObject CloneWithLinks(FunctObject functObject)
        {
            var clone = functObject.CloneRaw();
            clone.Links.Clear();
            clone.Links.AddRange(functObject.Links.Select(l => l.Clone()));
            return clone;
        }
    }
}
