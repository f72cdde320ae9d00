/*
 * Connects the main form to cloud sync and to client contact records. Ribbon visibility predicates
 * read flags from dealerSpecificProperties. Cloud events arrive on any thread and are marshalled
 * onto the UI thread, where they refresh the sync commands and status icon or show an alert for
 * the affected file. A status change can start a client-data download while
 * Contacts.PendingCloudSync is set. Contacts maps between a GenericValueParameter's numbered value
 * slots and the flat ClientData record, in both directions, using the same slot layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using InterLayer.AreaGroups;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Export;
using InterLayer.BaseClasses.Regions;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using static InterLayer.InterLayer;
using Manager.AppUtility;
using Manager.AppUtility.InstrumentFilter;
using Ion.Cloud.Service.RestApi;
using Manager.Cloud;
using Manager.Controls.Browser;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.Main;
using Manager.Main.Communication;
using Manager.Util;
using Manager.WindowsComponents;
using RenleMex;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Reactive;
using System.Security.Cryptography;
using CommonControls;
using CommonControls.Cloud;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.WebApi;
using Ion.Tools.Common;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Ion.Tools.Telemetry;
using Ion.Tools.Updates;
using Manager.Controls;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition.Parameters;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;

namespace Manager
{
    public partial class MainForm : RibbonForm
    {
        private bool ShowBtnImportFromAPat()
        {
            return dealerSpecificProperties.ImportFromAPATBtnVisible;
        }
        private bool ShowBtnImportFromPAT()
        {
            return dealerSpecificProperties.ImportFromPATLinkButtonVisible;
        }
        private bool ShowBtnImport()
        {
            return dealerSpecificProperties.MainForm_iImportVisibility;
        }
        private bool ShowBtnExportWordPro()
        {
            return dealerSpecificProperties.ProExportAllowed;
        }
        private bool ShowBtnExportWordPresent()
        {
            return dealerSpecificProperties.ExportOptions_ShowVisualInspections;
        }
        /// <summary>
        /// The cloud status button depends on the current region, not only on a dealer flag.
        /// </summary>
        private bool ShowBtnCloudStatus()
        {
            return dealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion);
        }

        private bool ShowBtnExcel()
        {
            return dealerSpecificProperties.ImportFromExcelLinkButtonVisible;
        }

        /// <summary>
        /// Static, so the counter is shared by every MainForm instance and persists across opened
        /// databases; it starts at 1.
        /// </summary>
        public static int MergedNameIterator = 1;

        /// <summary>
        /// The second argument to OpenDatabase is false here. The using block restores the cursor
        /// even if opening throws.
        /// </summary>
        private void InitFromCommandLine()
        {
            using (new WaitCursor())
            {
                OpenDatabase(_InitialOpenedFile, false);
            }
        }
        /// <summary>
        /// Invoke blocks the raising thread until the UI work finishes. Commands and status are
        /// re-evaluated before the download check. Because PendingCloudSync starts true, the first
        /// non-offline status starts a download.
        /// </summary>
        private void OnCloudStatusChanged(RenleMex.Events.CloudStatusChanged cloudStatusChanged)
        {
            Invoke(new Action(() =>
            {
                EvaluateClientDataSyncCommands();
                EvaluateCloudStatus();
                // DownloadClientDataAsync is started but not awaited, so the UI thread is not held
                // during the download.
                if (CloudAgent.CloudStatus != RenleMex.CloudStatus.Offline && Contacts.PendingCloudSync) DownloadClientDataAsync(true);
            }));
        }
        /// <summary>
        /// The status argument is ignored; the icon is rebuilt from CloudTools' current state each
        /// time.
        /// </summary>
        private void OnSyncAgentStatusChanged(bool status)
        {
            MControl.InvokeIfRequired(this, () =>
            {
                barCloudStatus.ImageOptions.Image = CloudTools.GetCloudStatusInfoBitmap();
            });
        }
        private void OnSyncError(RenleMex.Events.FileSyncError err)
        {
            // The lookup runs on the calling thread before marshalling. The file's full name is
            // the only key, so the first activity entry with that name wins.
            var sato = CloudAgent.ActivityLog.FirstOrDefault(a => a.File.Fullname == err.Payload.Item2.Fullname);
            // No alert is shown if the failed file has no activity log entry.
            if (sato != null)
            {
                MControl.InvokeIfRequired(this, () =>
                {
                    // A storage-quota error gets its own alert; every other status code gets the
                    // generic one. Both are anchored at the bottom-right corner of
                    // mainPanelControl.
                    if (err.Payload.Item3.Status == (int)StatusCode.StorageQuotaExceededError)
                        syncErrorAlertControl1.ShowExceededQuotaError(this, sato, new Point(mainPanelControl.Right, mainPanelControl.Bottom));
                    else syncErrorAlertControl1.Show(this, sato, new Point(mainPanelControl.Right, mainPanelControl.Bottom));
                });
            }
        }
        private void OnNewFileStatus(RenleMex.Events.FileStatusChanged fsc)
        {
            // Uses the same full-name matching as OnSyncError. Status changes always use the
            // generic alert, whatever their status.
            var sato = CloudAgent.ActivityLog.FirstOrDefault(a => a.File.Fullname == fsc.Payload.Item2.Fullname);
            if (sato != null)
            {
                MControl.InvokeIfRequired(this, () =>
                {
                    syncErrorAlertControl1.Show(this, sato, new Point(mainPanelControl.Right, mainPanelControl.Bottom));
                });
            }
        }
        private void MainForm_Closed(object sender, EventArgs e)
        {
            // Re-evaluates the sync commands once the form has closed.
            EvaluateClientDataSyncCommands();
        }

        private static class Contacts
        {
            /// <summary>
            /// The ids select which trailing value slots a parameter carries; ADDRESS_OF_LOCATION
            /// is 236, not part of the 0–2 run.
            /// </summary>
            private static class Parameter
            {
                public const int LOCATIONS_ADDRESSES = 0;
                public const int CLIENT = 1;
                public const int RESPONSIBLE_PERSONS = 2;
                public const int ADDRESS_OF_LOCATION = 236;
            }
            /// <summary>
            /// Defaults to true, so a client-data download is due until something clears it.
            /// </summary>
            public static bool PendingCloudSync { get; set; } = true;
            /// <summary>
            /// Indexes the values by Id, then reads slots 0–6 into the shared contact fields. Slots
            /// from 7 on depend on ParameterId: for CLIENT, slot 8 is PostCode, while for
            /// RESPONSIBLE_PERSONS, PostCode is slot 9 and City slot 11. A missing slot or a null
            /// entry yields null through GetValueOrDefault and ?. An unknown ParameterId leaves all
            /// type-specific fields unset.
            /// </summary>
            public static ClientData From(GenericValueParameter parameter)
            {
                var d = new ClientData();
                var i = parameter.Values.ToIndex(v => v.Id);
                d.ParameterId = parameter.ParameterId;
                d.Organization = i.GetValueOrDefault(0)?.Value;
                d.Name = i.GetValueOrDefault(1)?.Value;
                d.Address = i.GetValueOrDefault(2)?.Value;
                d.Telephone = i.GetValueOrDefault(3)?.Value;
                d.Mobile = i.GetValueOrDefault(4)?.Value;
                d.Fax = i.GetValueOrDefault(5)?.Value;
                d.Email = i.GetValueOrDefault(6)?.Value;
                switch (parameter.ParameterId)
                {
                    // LOCATIONS_ADDRESSES and ADDRESS_OF_LOCATION share one layout: location
                    // number, post code, city.
                    case Parameter.LOCATIONS_ADDRESSES:
                        d.LocationNumber = i.GetValueOrDefault(7)?.Value;
                        d.PostCode = i.GetValueOrDefault(8)?.Value;
                        d.City = i.GetValueOrDefault(9)?.Value;
                        break;
                    case Parameter.RESPONSIBLE_PERSONS:
                        d.EnrolmentNumber = i.GetValueOrDefault(7)?.Value;
                        d.BranchNumber = i.GetValueOrDefault(8)?.Value;
                        d.PostCode = i.GetValueOrDefault(9)?.Value;
                        d.Position = i.GetValueOrDefault(10)?.Value;
                        d.City = i.GetValueOrDefault(11)?.Value;
                        break;
                    case Parameter.ADDRESS_OF_LOCATION:
                        d.LocationNumber = i.GetValueOrDefault(7)?.Value;
                        d.PostCode = i.GetValueOrDefault(8)?.Value;
                        d.City = i.GetValueOrDefault(9)?.Value;
                        break;
                    case Parameter.CLIENT:
                        d.ClientNumber = i.GetValueOrDefault(7)?.Value;
                        d.PostCode = i.GetValueOrDefault(8)?.Value;
                        d.City = i.GetValueOrDefault(9)?.Value;
                        break;
                }
                
                return d;
            }
            /// <summary>
            /// Inverse of From, and its slot numbers must match From for a round trip. It returns
            /// false with a null parameter when no StructureParameter has data.ParameterId.
            /// Otherwise it builds a text-typed parameter from that definition.
            /// </summary>
            public static bool TryConvertToParameter(ClientData data, out GenericValueParameter parameter)
            {
                parameter = null;
                StructureParameter structureParameter = IntLayer.StructureParameters.FirstOrDefault(p => p.Id == data.ParameterId);
                if (structureParameter == null)
                {
                    return false;
                }
                parameter = new GenericValueParameter(structureParameter)
                {
                    GVType = GenericValueParameterType.Text
                };
                // Writes only into slots the new parameter already has; a field whose slot is
                // absent is silently dropped instead of added.
                var i = parameter.Values.ToIndex(v => v.Id);
                if(i.TryGetValue(0, out var f)) f.Value = data.Organization; 
                if(i.TryGetValue(1, out var n)) n.Value = data.Name;
                if(i.TryGetValue(2, out var add)) add.Value = data.Address; 
                if(i.TryGetValue(3, out var t)) t.Value = data.Telephone; 
                if(i.TryGetValue(4, out var mo)) mo.Value = data.Mobile; 
                if(i.TryGetValue(5, out var fa)) fa.Value = data.Fax; 
                if(i.TryGetValue(6, out var e)) e.Value = data.Email; 
                // Each case mirrors the read case in From. For example, RESPONSIBLE_PERSONS writes
                // EnrolmentNumber, BranchNumber, PostCode, Position and City into slots 7–11.
                switch (data.ParameterId)
                {
                    case Parameter.LOCATIONS_ADDRESSES:
                        if(i.TryGetValue(7, out var id)) id.Value = data.LocationNumber;
                        if(i.TryGetValue(8, out var cp)) cp.Value = data.PostCode;
                        if(i.TryGetValue(9, out var c)) c.Value = data.City;
                        break;
                    case Parameter.RESPONSIBLE_PERSONS:
                        if(i.TryGetValue(7, out var enr)) enr.Value = data.EnrolmentNumber;
                        if(i.TryGetValue(8, out var bra)) bra.Value = data.BranchNumber;
                        if(i.TryGetValue(9, out var cp1)) cp1.Value = data.PostCode;
                        if(i.TryGetValue(10, out var po)) po.Value = data.Position;
                        if(i.TryGetValue(11, out var c1)) c1.Value = data.City;
                        break;
                    case Parameter.ADDRESS_OF_LOCATION:
                        if(i.TryGetValue(7, out var lo)) lo.Value = data.LocationNumber;
                        if(i.TryGetValue(8, out var cp2)) cp2.Value = data.PostCode;
                        if(i.TryGetValue(9, out var c2)) c2.Value = data.City;
                        break;
                    case Parameter.CLIENT:
                        if(i.TryGetValue(7, out var clNo)) clNo.Value = data.ClientNumber;
                        if(i.TryGetValue(8, out var cp3)) cp3.Value = data.PostCode;
                        if(i.TryGetValue(9, out var c3)) c3.Value = data.City;
                        break;
                }
                // True only means the structure definition was found; it does not mean that any
                // field was written.
                return true;

            }
        }
    }
}
