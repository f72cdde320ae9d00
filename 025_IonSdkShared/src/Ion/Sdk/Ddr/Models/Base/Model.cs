/*
 * Gives BaseModel a name and an obsolete flag, and holds two shared enums: general statuses from
 * Nothing upward, and two fuse value kinds numbered from 1.
 */
namespace Ion.Sdk.Ddr.Models.Base
{
    public abstract class Model : BaseModel, IModel
    {
        public string Name { get; set; }
        public bool IsObsolete { get; set; }

        public enum GeneralStatusEnum
        {
            Nothing,
            Pass,
            Fail,
            Cancel,
            Abort,
            Empty,
        }

        public enum FuseValueTypeEnum
        {
            ShortCircuitCurrent = 1,
            LoopImpedance = 2,
        }
    }
}
