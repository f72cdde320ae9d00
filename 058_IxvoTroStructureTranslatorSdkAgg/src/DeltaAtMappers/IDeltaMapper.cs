/*
 * Declares a two-way mapping between a translator type and an SDK type.
 */
namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    public interface IDeltaMapper<TTr, TSdk>
    {
        TTr MapFromSdkModel(TSdk sdkEntity);
        TSdk MapToSdkModel(TTr translatorEntity);
    }
}
