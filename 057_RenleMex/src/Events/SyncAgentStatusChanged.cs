/*
 * Event carrying the sync agent status; Synchronize publishes Updating, then Idle or Error.
 */
using Ion.Tools.Common;

namespace RenleMex.Events
{
    public class SyncAgentStatusChanged : PubSubEvent<SyncAgentStatus>
    {
        public SyncAgentStatusChanged(SyncAgentStatus payload) : base(payload)
        {
        }
    }
}
