/*
 * A unit with its coded value and the text it is displayed as.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class UnitInfo : Model
    {
        public string CodedValue { get; set; }
        public string DisplayValue { get; set; }
    }
}
