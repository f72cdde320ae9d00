/*
 * Contract for exporting an object as text; callers that omit the argument pass false.
 */
namespace Manager.Database.Interfaces
{
    public interface IToTextStructure
    {
        string ToTextStructure(bool exportEmpty = false);
    }
}
