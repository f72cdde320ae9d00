/*
 * Maps cloud sync state onto the user interface: a status dot for the overall cloud state, plus
 * localized text, colors and brushes for each FileStatus. It also classifies connectivity from the
 * saved cloud password and the connection state. Every member reads static state from CloudAgent
 * or ApplicationSettings and keeps none of its own, so each result reflects the moment of the
 * call.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using CommonControls.Forms;
using CommonControls.Forms.WinExplorer;
using CommonControls.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Util;
using ResourceDealer;
using CloudStatus = RenleMex.CloudStatus;
using FileStatus = RenleMex.FileStatus;
using SyncAgentStatus = RenleMex.SyncAgentStatus;

namespace CommonControls.Cloud
{
    public static class CloudTools
    {
        /// <summary>
        /// Each value carries a HumanReadable key alongside its enum name.
        /// </summary>
        public enum CloudConnectivityStatus
        {
            [HumanReadable("NoApiKey")]
            NoApiKey,
            [HumanReadable("ConnectionCloudLost")]
            ConnectionLost,
            [HumanReadable("OK")]
            OK
        }

        /// <summary>
        /// Checks run in priority order: disconnected gives grey before anything else, then any
        /// version conflict gives red, and only then does the agent status decide. Example:
        /// connected and Idle with one log entry in VersionConflict gives the red dot, not the
        /// green one.
        /// </summary>
        public static Bitmap GetCloudStatusInfoBitmap()
        {
            if (CloudAgent.CloudStatus == CloudStatus.Disconnected)
            {
                return Resources.greydot_8;
            }

            // Scans the whole activity log on every call.
            if (CloudAgent.ActivityLog.Any(item => item.Status == FileStatus.VersionConflict))
            {
                return Resources.functionDotRed;
            }

            switch (CloudAgent.SyncAgentStatus)
            {
                case SyncAgentStatus.Idle:
                    return Resources.functionDotGreen;
                case SyncAgentStatus.Updating:
                    return Resources.yellowdot_8;
                case SyncAgentStatus.Error:
                    return Resources.functionDotRed;
                default:
                    // Any SyncAgentStatus not listed above falls back to grey.
                    return Resources.greydot_8;
            }
        }

        /// <summary>
        /// Returns localized text from the ResourceDealer resources. An unlisted status gives an
        /// empty string, so no label is shown.
        /// </summary>
        public static string Translate(this FileStatus fileColor)
        {
            switch (fileColor)
            {
                case FileStatus.Downloading:
                    return ResourceDealer.Properties.Resources.Downloading;
                case FileStatus.PendingDownload:
                    return ResourceDealer.Properties.Resources.PendingDownload;
                case FileStatus.PendingUpload:
                    return ResourceDealer.Properties.Resources.PendingUpload;
                case FileStatus.ResolvingConflict:
                    return ResourceDealer.Properties.Resources.ResolvingConflict;
                case FileStatus.Uploading:
                    return ResourceDealer.Properties.Resources.Uploading;
                case FileStatus.UpToDate:
                    return ResourceDealer.Properties.Resources.UpToDate;
                case FileStatus.VersionConflict:
                    return ResourceDealer.Properties.Resources.VersionConflict;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Groups states by color: UpToDate is green, the four transfer states are yellow, the two
        /// conflict states are red and anything else is black.
        /// </summary>
        public static Color GetStatusColor(this FileStatus fileColor)
        {
            switch (fileColor)
            {
                case FileStatus.UpToDate:
                    return Color.Green;
                case FileStatus.Downloading:
                    return Color.Yellow;
                case FileStatus.PendingDownload:
                    return Color.Yellow;
                case FileStatus.PendingUpload:
                    return Color.Yellow;
                case FileStatus.Uploading:
                    return Color.Yellow;
                case FileStatus.ResolvingConflict:
                    return Color.Red;
                case FileStatus.VersionConflict:
                    return Color.Red;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Uses the same grouping as GetStatusColor but YellowGreen for transfer states; any change
        /// to one grouping should be made in the other.
        /// </summary>
        public static Brush GetStatusBrush(this FileStatus fileColor)
        {
            switch (fileColor)
            {
                case FileStatus.UpToDate:
                    return Brushes.Green;
                case FileStatus.Downloading:
                    return Brushes.YellowGreen;
                case FileStatus.PendingDownload:
                    return Brushes.YellowGreen;
                case FileStatus.PendingUpload:
                    return Brushes.YellowGreen;
                case FileStatus.Uploading:
                    return Brushes.YellowGreen;
                case FileStatus.ResolvingConflict:
                    return Brushes.Red;
                case FileStatus.VersionConflict:
                    return Brushes.Red;
                default:
                    return Brushes.Black;
            }
        }

        /// <summary>
        /// The password check comes first, so a missing CloudPwd reports NoApiKey even when the
        /// connection is also down.
        /// </summary>
        public static CloudConnectivityStatus CheckIfAvailable()
        {
            if (String.IsNullOrEmpty(ApplicationSettings.ApplicationSettingsPOCO.CloudPwd))
                return CloudConnectivityStatus.NoApiKey;
            if (CloudAgent.CloudStatus == CloudStatus.Disconnected)
                return CloudConnectivityStatus.ConnectionLost;
            return CloudConnectivityStatus.OK;
        }
    }
}
