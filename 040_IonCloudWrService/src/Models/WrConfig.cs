/*
 * Holds the API endpoint string for the Wr client, set by property or constructor.
 */
namespace Ion.Cloud.Wr.Service.Models
{
    public class WrConfig
    {
        public string WrApiEndPoint { get; set; }

        public WrConfig()
        { }

        public WrConfig(string wrApiEndPoint)
        {
            WrApiEndPoint = wrApiEndPoint;
        }
    }
}
