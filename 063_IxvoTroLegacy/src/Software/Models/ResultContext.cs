/*
 * Holds string constants for result contexts, each value equal to its member name.
 */
namespace IxvoTro.Legacy.Software.Models
{
    public static class ResultContext
    {
        public const string TranslatingObject = "TranslatingObject";
        public const string TranslatingMeasurement = "TranslatingMeasurement";
    }
}
