/*
 * Saves a list, reporting any problems as a SavableErrors value.
 */
using InterLayer.Common.Errors;

namespace InterLayer.Core
{
    public interface ISavableList
    {
        SavableErrors SaveList();
    }
}
