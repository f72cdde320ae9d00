using Manager.Database.GUIDataHelper;

namespace Manager.Database.Parser
{
    public static partial class SolrerelParser
    {
        /// <summary>
        /// Recalculates the measurements of a file written before the display formulas (no
        /// display version or "1.0") from their stored values, as uploading and text export do.
        /// </summary>
        public static void DoConvertFileUsingFormuls(ListTreeViewData data)
        {
            if (data.ShouldConvertFileUsingFormulas())
            {
                data.ConvertFileUsingFormulas();
            }
        }
    }
}
