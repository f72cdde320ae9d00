/*
 * Event arguments carrying one PvAction, which names an upload or download step for handlers.
 */
using System;

namespace CommonControls.Controls
{
	public class PvEventArgs : EventArgs
	{
		public enum PvAction
		{
			Upload = 0,
			Download = 1,
			UploadFinish = 2,
			DownloadFinish = 3,
		}

		public PvEventArgs()
		{
		}
		public PvEventArgs(PvAction action = PvAction.Upload)
            => Action = action;

		public PvAction Action { get; set; }
	}

}
