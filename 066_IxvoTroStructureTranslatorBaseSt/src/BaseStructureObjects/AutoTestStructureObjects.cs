/*
 * Holds one autotest's identifier together with its own measurement collection. The constructor
 * creates that collection empty, and its setter is private, so outside code adds to the instance
 * it is given rather than swapping it.
 */
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    public class AutoTestStructureObjects
    {
        public string AutotestId
        {
            get;
            set;
        }
        public TrMeasurementStructureObjects MeasurementObjects
        {
            get;
            private set;
        }

        public AutoTestStructureObjects(string id)
        {
            this.AutotestId = id;
            this.MeasurementObjects = new TrMeasurementStructureObjects();
        }
    }
}
