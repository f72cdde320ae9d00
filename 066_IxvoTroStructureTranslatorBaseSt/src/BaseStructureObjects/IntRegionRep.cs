/*
 * Holds two integers, a master region and a child region mask, with no logic of its own; both
 * start at zero.
 */
namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects
{
    public class IntRegionRep
    {
        #region Members
        public int MasterRegion
        {
            get;
            set;
        }

        public int ChildRegionMask
        {
            get;
            set;
        }
        #endregion
    }
}
