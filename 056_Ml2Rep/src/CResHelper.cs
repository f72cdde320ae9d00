/*
 * Pairs a validation pass/fail flag with a message explaining the failure.
 */
namespace Ml2Rep
{
    public class CResHelper
    {
        public bool Result { get; set; }
        public string Msg { get; set; }
    }
}
