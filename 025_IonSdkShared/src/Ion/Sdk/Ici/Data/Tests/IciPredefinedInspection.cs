using System.Collections.Generic;

namespace Ion.Sdk.Ici.Data.Tests
{
    /// <summary>
    /// An inspection from the instrument's list, with its sub-inspections.
    /// </summary>
    public class IciPredefinedInspection : IciTest
    {
        public IciPredefinedInspection(int inspectionId)
        {
            InspectionId = inspectionId;
        }

        public int InspectionId { get; set; }

        public List<IciPredefinedInspection> Children { get; } = new List<IciPredefinedInspection>();
    }
}
