using InterLayer.Common.Statuses;

namespace Manager.AppUtility
{
    public static class MStatus
    {
        /// <summary>
        /// Adds one status to the status gathered so far: a failed status stays failed, the starting
        /// GoodData or Unprocessed takes the new status, and a passed status gives way to any other.
        /// </summary>
        public static GeneralStatusWraper CalculateStatus(GeneralStatusWraper newStatus, GeneralStatusWraper currentStatus)
        {
            if (newStatus == null)
                return currentStatus;
            if (currentStatus == null || currentStatus == GeneralStatus.GoodData || currentStatus == GeneralStatus.Unprocessed)
                return newStatus;
            if (currentStatus == GeneralStatus.Fail || newStatus == GeneralStatus.Pass)
                return currentStatus;
            return newStatus;
        }
    }
}
