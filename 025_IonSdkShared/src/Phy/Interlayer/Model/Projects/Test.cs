namespace Phy.Interlayer.Model.Projects
{
    using System;
    using System.Collections.Generic;
    using Ion.Sdk.Ici.Data.Common;

    /// <summary>
    /// A test done on a structure object: its result status and, when known, when it was done.
    /// </summary>
    public abstract class Test
    {
        protected Test(IciStatus status, DateTime? testDate)
        {
            Status = status;
            TestDate = testDate;
        }

        public IciStatus Status { get; }

        public DateTime? TestDate { get; }
    }

    /// <summary>
    /// A single measurement (by its data display id).
    /// </summary>
    public class SingleTest : Test
    {
        public SingleTest(int measurementId, IciStatus status, DateTime? testDate) : base(status, testDate)
        {
            MeasurementId = measurementId;
        }

        public int MeasurementId { get; }
    }

    /// <summary>
    /// An inspection from the data display's catalogue, with its items.
    /// </summary>
    public class PredefinedInspection : Test
    {
        public PredefinedInspection(IciStatus status, DateTime? testDate) : base(status, testDate)
        {
        }

        public List<Test> Children { get; } = new List<Test>();
    }

    /// <summary>
    /// An inspection the user defined, with its items.
    /// </summary>
    public class CustomInspection : Test
    {
        public CustomInspection(IciStatus status, DateTime? testDate) : base(status, testDate)
        {
        }

        public List<Test> Children { get; } = new List<Test>();
    }
}
