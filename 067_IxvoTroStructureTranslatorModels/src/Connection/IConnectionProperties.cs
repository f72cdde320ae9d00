/*
 * Contract for send and receive timeouts, a retry count and a text summary of them.
 */
namespace IxvoTro.StructureTranslator.Models.Connection
{
    public interface IConnectionProperties
    {
        int SentTimeOut { get; set; }
        int ReceiveTimeOut { get; set; }
        int CommRetry { get; set; }
        string ConnPropToString();
    }
}
