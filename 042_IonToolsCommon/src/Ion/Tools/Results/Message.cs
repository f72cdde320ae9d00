namespace Ion.Tools.Results
{
    public static class Message
    {
        /// <summary>
        /// Known kinds of a reason, so callers can tell them apart without parsing the text.
        /// </summary>
        public enum PredefinedType
        {
            None,
            VersionError,
            NovalidModifiedDate
        }
    }
}
