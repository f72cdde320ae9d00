/*
 * Contract for a value that carries a settable integer indent level.
 */
namespace Manager.Database.Interfaces
{
    public interface IInspectionValue
    {
        int LevelIndent { get; set; }
    }
}
