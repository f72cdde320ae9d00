/*
 * One axis of a graph stream and a child model through ParentId, which is what
 * DataProvider.GetList<T>(parentId) filters on; it names its stream, value data type, and the type
 * and id of an associated object.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementGraphStreamAxisInfo : Model, IChildObject
    {
        public int? ParentId { get; set; }
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        public int ValueDataTypeId { get; set; }
        public int StreamId { get; set; }
        public int AssociatedObjectTypeId { get; set; }
        public int AssociatedObjectId { get; set; }
    }
}
