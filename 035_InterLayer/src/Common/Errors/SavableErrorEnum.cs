/*
 * Save error kinds, explicitly coded 0 to 7; IoError, at 0, is the default.
 */
namespace InterLayer.Common.Errors
{
    public enum SavableErrorEnum
    {
        IoError = 0,
        MissingOrNull = 1,
        WrongType = 2,
        WrongValue = 3,
        WrongCombo = 4,
        InterLayerVersionMissmatch = 5,
        GeneralError = 6,
        Duplicates = 7,
    }
}
