using System.Drawing;

namespace Manager.AppUtility
{
    /// <summary>
    /// 结构化信息
    /// 目前只用于导出填写结构或化学反应中的信息
    /// </summary>
    public class StructureImageInfo
    {
        /// <summary>
        /// 关联的元素对象Id
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        ///元素类型
        ///item中的template与database匹配
        /// </summary> 
        public StructureObjectDataType ObjectType { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public Bitmap Bitmap { get; set; }

        /// <summary>
        /// 图片序号绑定
        /// </summary>
        public int IndexId { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public StructureImageInfo(StructureObjectDataType type, int objId, Bitmap image,int index)
        {
            // The parameter order is type first, then id, which differs from the property order,
            // so callers passing both ints and type must match the signature.
            ObjectId = objId;
            ObjectType = type;
            // The bitmap is stored by reference, not copied, so disposing or changing the caller's
            // image also affects this instance.
            Bitmap = image;
            IndexId = index;
        }
    }
}
