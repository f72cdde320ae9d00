/*
 * Exposes the identifiers of the objects chosen for a multi-selection report.
 */
namespace Reports.Interfaces
    {
    public interface IMultiSelectedReport
        {
        int[] ObjectIds { get; }
        }
    }
