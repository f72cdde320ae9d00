/*
 * Holds a local and an online repository revision plus a URI; the constructor starts both
 * revisions at -1 until they are assigned.
 */
namespace InterLayer
{
    public class DataDisplaySvnInfo
    {
        public long LocalRepositoryRevision { get; set; }
        public long OnLineRepositoryRevision { get; set; }
        public string Uri { get; set; }

        public DataDisplaySvnInfo()
        {
            LocalRepositoryRevision = -1;
            OnLineRepositoryRevision = -1;
        }
    }
}
