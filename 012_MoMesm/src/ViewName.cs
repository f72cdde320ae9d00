/*
 * String constants naming views; TestRunner is the only one.
 */
namespace Mo.Mesm
{
    public static class ViewName
    {
        public const string TestRunner = "TestRunner";
    }
}
