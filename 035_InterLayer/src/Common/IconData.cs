/*
 * Carries a single FileInfo in a settable IconFile property.
 */
namespace InterLayer.Common
{
    public class IconData
    {
        public System.IO.FileInfo IconFile { get; set; }
    }
}
