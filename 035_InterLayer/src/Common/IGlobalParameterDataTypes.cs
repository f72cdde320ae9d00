/*
 * Implementers report their value's data type as a GlobalParameterDataType.
 */
namespace InterLayer.Common
{
    public interface IGlobalParameterDataTypes
    {
        GlobalParameterDataType GetValueDataType();
    }
}
