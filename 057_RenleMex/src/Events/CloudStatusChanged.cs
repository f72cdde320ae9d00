/*
 * Event whose payload is the cloud status it announces.
 */
using Ion.Tools.Common;

namespace RenleMex.Events
{
    public class CloudStatusChanged : PubSubEvent<CloudStatus>
    {
        public CloudStatusChanged(CloudStatus payload) : base(payload)
        {
        }
    }
}
