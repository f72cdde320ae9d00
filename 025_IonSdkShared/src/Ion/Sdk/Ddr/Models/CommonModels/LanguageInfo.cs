/*
 * A named language with its Code; DataDisplayInfos.LanguageInfoList returns the full list.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class LanguageInfo : Model
    {
        public string Code { get; set; }
    }
}
