/*
 * Formats an integer as at least eight zero-padded digits, so 42 becomes "00000042".
 */
namespace InterLayer
{

    public static class TextExtenders
    {
        public static string ToTreeViewName(this int dataIn) => dataIn.ToString("00000000");
    }

}
