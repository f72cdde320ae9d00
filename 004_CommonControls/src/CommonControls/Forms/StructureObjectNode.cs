namespace CommonControls.Forms
{
    /// <summary>
    /// One row of the export filter's trees (structure objects, measurements, inspections): the
    /// tree links rows by Id and ParentId, shows Caption and keeps the check state in Checked.
    /// ObjectType tells what the row stands for ("SO", "P", "MP", "R", ...; empty for a group row)
    /// and GlobalParameterTypeId the value type of its parameter or result.
    /// </summary>
    public class StructureObjectNode
    {
        public StructureObjectNode(string id, string parentId, string caption, int objectId, string objectType, int globalParameterTypeId)
        {
            Id = id;
            ParentId = parentId;
            Caption = caption;
            ObjectId = objectId;
            ObjectType = objectType;
            GlobalParameterTypeId = globalParameterTypeId;
        }

        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Caption { get; set; }
        public int ObjectId { get; set; }
        public string ObjectType { get; set; }
        public int GlobalParameterTypeId { get; set; }
        public bool Checked { get; set; }
    }
}
