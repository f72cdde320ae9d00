/*
 * Maps tree view data to a view object by its runtime type. The first type that matches decides
 * the result.
 */
using ResourceDealer.Properties;
using Manager.Database.Interfaces;

namespace Manager.Database.DataSets
{
    public static class CompositionRoot
    {
        public static IBaseObject CreateInstance(ITreeViewData itvd)
        {
            IBaseObject ti = null;

            if (itvd is TVDMeasurement)
                return new MeasurementInterlayerObject(itvd);

            else if (itvd is TVDCustomInspection)
                return new CustomInspectionViewObject(itvd);
            
            else if(itvd is TVDInspection)
                return new InspectionViewObject(itvd);

            // Reached only when no checked type matches, including null input, so the caller gets
            // null.
            return ti;
        }
    }
}
