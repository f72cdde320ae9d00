namespace InterLayer.Common.Statuses
{
    public enum GeneralStatus
    {
        /// <summary>
        /// Nothing is the default value, distinct from Empty.
        /// </summary>
        Nothing,
        Pass,
        Fail,
        Cancel,
        Abort,
        Empty,
    }
}
