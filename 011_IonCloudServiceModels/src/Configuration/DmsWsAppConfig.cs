/*
 * Holds the DMS web API endpoint, set by the constructor and changeable afterwards.
 */
namespace Ion.Cloud.Service.Models.Configuration
{
    public class DmsWsAppConfig
    {
        public string DmsApiEndPoint { get; set; }

        public DmsWsAppConfig(string dmsEndPoint)
        {
            DmsApiEndPoint = dmsEndPoint;
        }
    }
}
