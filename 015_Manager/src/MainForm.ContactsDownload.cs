/*
 * Downloads contacts from the cloud service and, when any arrive, replaces and saves the local
 * affiliation collection, then reloads the list organizer. It runs only when the region supports
 * the cloud and the cloud status is known, and either client data is set to live in the cloud or a
 * pending sync check is set. A wait form covers the download, and failures are logged but never
 * shown to the user.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using Ion.Cloud.Service;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Database.AffiliationFromFile;
using Manager.Util;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ResourceUtil = ResourceDealer.Properties;

namespace Manager
{
	public partial class MainForm : RibbonForm
	{
		#region Private Methods Called by Constructor
		private delegate void MarqueProgressBarStoppedDelegate(bool stopped);
		private delegate void SetValueToProgressBarDelegate(int val);

		private async Task DownloadContactsFromCloud(bool silent)
		{
			try
			{
				var cloudSporting = dealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion);
				var cloudSettingsClientData = Manager.Properties.Settings.Default.ClientDataInCloud;
				var cloudStatus = CloudAgent.CloudStatus != CloudAgent.Status.Unknown;

				// True only when a pending sync check is set while the local setting is still off;
				// e.g. pending check on, setting off, cloud supported and status known gives true,
				// so the return below is skipped even though the setting is off.
				var clientDataWasInCloud = pendingClientDataCloudSyncCheck && !cloudSettingsClientData && cloudSporting && cloudStatus;
				if ((!cloudSporting || !cloudSettingsClientData || !cloudStatus) && !clientDataWasInCloud)
				{
					return;
				}

				// Non-silent calls always show the wait form; silent ones show it only when the
				// active MDI child is tagged "Welcome".
				var showWaitForm = silent ? this.ActiveMdiChild?.Tag?.Equals("Welcome") == true : true;

				if (showWaitForm)
				{
					try
					{
						SplashScreenManager.ShowDefaultWaitForm(ResourceUtil.Resources.PleaseWait, ResourceUtil.Resources.SynchingClientData);
					}
					catch { } //ignore, just render without wait forms
				}

				// Both pending flags are cleared before downloading, so a failed or empty download
				// does not leave them set.
				pendingClientDataCloudSyncCheck = false;
				Contacts.PendingCloudSync = false;

				var downloadContactsSuccess = false;

				try
				{
					using var services = ApplicationInfoBase.Current.ServiceProvider.CreateScope();
					var logger = services.ServiceProvider.GetRequiredService<ILogger<MainForm>>();
					var cloudService = services.ServiceProvider.GetRequiredService<ICloudService>();

					logger.LogInformation("Downloading contacts from cloud");

					var downloadContactsResult = await cloudService.GetClientDataAsync();
					// A failed result is logged and returns; the finally block still closes the
					// wait form and shows no message.
					if (downloadContactsResult.IsFailed)
					{
						logger.LogError("Error downloading contacts from cloud: {Errors}", downloadContactsResult.Errors);
						return;
					}

					var data = downloadContactsResult.Value;

					// An empty result keeps the current collection and the setting unchanged and
					// does not count as success.
					if (data.Any())
					{
						if (clientDataWasInCloud)
						{
							//update the settings to reflect the new data locaiton
							Manager.Properties.Settings.Default.ClientDataInCloud = true;
							Manager.Properties.Settings.Default.Save();
						}

						var newData = new AffiliationObjectTypedList();
						foreach (var item in data)
						{
							// Items that cannot be converted are skipped instead of failing the
							// whole download.
							if (Contacts.TryConvertToParameter(item, out var param))
							{
								newData.Add(param);
							}
						}
						newData.AllowEdit = false;
						newData.AllowNew = false;

						// The current filter is carried over so that replacing the collection does
						// not reset what the list shows; a list that could not be loaded has none.
						newData.FilterParameterId = AffiliationObjectCollection.AffObjectColl?.FilterParameterId ?? 0;
						AffiliationObjectCollection.AffObjectColl = newData;
						AffiliationObjectCollection.Save();

						listOrganizer1.ReloadListOrganizer();
						downloadContactsSuccess = true;
					}


				}
				finally
				{
					if (showWaitForm && SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
					{
						SplashScreenManager.CloseDefaultWaitForm();
					}

					// Only a non-silent call that replaced the collection reports completion.
					if (!silent && downloadContactsSuccess)
					{
						MessageBox.Show("Downloaded contacts from cloud.", "Download Complete",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}


			}
			catch (Exception ex)
			{
				// Exceptions from the scope, the service or the save are logged here and not
				// rethrown.
				MLogger.Logger.Error(ex, "Error downloading contacts from cloud");
			}
		}

		#endregion
	}
}
