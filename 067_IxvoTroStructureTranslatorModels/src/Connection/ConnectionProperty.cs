/*
 * Stores send and receive timeouts and a retry count, and formats them, for example 1000, 2000 and
 * 3 as "S-To:1000, R-To:2000, Rt:3".
 */
namespace IxvoTro.StructureTranslator.Models.Connection
{
    public class ConnectionProperty : IConnectionProperties
    {
        public int SentTimeOut { get; set; }
        public int ReceiveTimeOut { get; set; }
        public int CommRetry { get; set; }

        public string ConnPropToString()
        {
            return string.Format("S-To:{0}, R-To:{1}, Rt:{2}", SentTimeOut, ReceiveTimeOut, CommRetry);
        }
    }
}
