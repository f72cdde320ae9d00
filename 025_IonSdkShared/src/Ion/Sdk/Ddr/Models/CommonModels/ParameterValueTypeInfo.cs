/*
 * Adds no members, so only Model's id, name and obsolete flag.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class ParameterValueTypeInfo : Model
    {
    }
}
