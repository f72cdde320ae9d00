/*
 * Satisfies IUnitPrefixInfo through Model's Id and its Factor, and adds the coded prefix text.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class UnitPrefixInfo : Model, IUnitPrefixInfo
    {
        public string CodedValue { get; set; }
        public double Factor { get; set; }
    }
}
