/*
 * A named model holding a Script as text; measurements and parameters list formulas by id.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class FormulaInfo : Model
    {
        public string Script { get; set; }
    }
}
