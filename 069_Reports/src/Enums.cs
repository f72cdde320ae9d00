namespace Reports
{
    /// <summary>
    /// The numeric values of FieldAttributes are kept in step with the counterpart named in the
    /// summary, so existing members must keep their numbers.
    /// </summary>
    public class Enums
    {
        #region Officially used


        /// <summary>
        /// These are defaultvalues which are known to the reports.
        /// Counterpart to <seealso cref="Manager.Util.Plugins.Reports.Core.FavouriteFieldAttributeIdentifiers"/>
        /// </summary>
        public enum FieldAttributes
        {
            ApplyForReport = 0,
            ApplyForStrObject = 1,
            PageNumber = 2,
            TotalPages = 3,
            Page_TotalPages = 4,
            SavedByPage = 5

        }
        #endregion


    }
}
