/*
 * A named model with an integer GenStatus; DataDisplayInfos.GeneralStatusesInfoList returns them
 * all.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class GeneralStatusInfo : Model
    {
        public int GenStatus { get; set; }
    }
}
