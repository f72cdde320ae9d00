/*
 * Reports update-related events to a statistics service over HTTP. Each subclass creates a holder
 * whose Action names the event and whose extra properties carry version details; the base holder
 * adds a machine identifier read from the registry. SendToServerAsync serializes the holder to
 * JSON, Base64-encodes it and posts it as plain text on a background task. The target is the stats
 * service path derived from the stored repository setting. Nothing is sent unless
 * ApplicationInfoBase.Current.UpdateStatistics is true, and send failures are logged, not thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Manager.AppUtility;
using Manager.Main.Properties;
using Manager.Util;
using Microsoft.Win32;
using RenreNex;
using Newtonsoft.Json;

namespace Manager.Main
{
	public abstract class UpdateStatistics
	{
		protected abstract class UpdateStatisticsHolder
		{
			public abstract string Action { get; }

			static string GetUniqueComputerIdentifier()
			{
				try
				{
					// Returns "-" when the value is missing or empty, or when reading or casting
					// it throws, so UniqueComputerId is never null.
					string uniqueComputerIdentifier = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", "-");
					return string.IsNullOrEmpty(uniqueComputerIdentifier) ? "-" : uniqueComputerIdentifier;
				}
				catch(Exception ex)
				{
					MLogger.WriteTrace("Trouble gettting product id. Reason: " + ex.Message);
					return "-";
				}
			}

			public string UniqueComputerId
			{
				get { return GetUniqueComputerIdentifier(); }
			}
		}

		private UpdateStatisticsHolder holder;

		/// <summary>
		/// Builds the URL from Settings.Default.BaseHttpUpdateRepositoryPath, which
		/// UpdateChecker.FindUpdate updates whenever the repository path changes.
		/// </summary>
		static void SendToServer(string text)
		{
			var httpRequest = (HttpWebRequest)WebRequest.Create(new HtmlUpdater(Settings.Default.BaseHttpUpdateRepositoryPath).LatestStatsServicePath);
			httpRequest.Method = "POST";
			httpRequest.ContentType = "text/plain";
			byte[] data = Encoding.ASCII.GetBytes(text);
			httpRequest.ContentLength = data.Length;
			using (var stream = httpRequest.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
			}
			using (WebResponse response = httpRequest.GetResponse())
			{
				using (Stream stream = response.GetResponseStream())
				{
					if (stream != null)
					{
						using (var reader = new StreamReader(stream))
						{
							string s = reader.ReadToEnd();
							// Only a body starting with "OK" counts as success; the two error
							// branches differ only in their message. A null response stream is
							// also accepted as success.
							if (!s.StartsWith("OK"))
							{
								if (s.StartsWith("ERROR;"))
								{
									string message = "Update statistics service responded with an error: " + s;
									MLogger.WriteError(message, true);
									throw new Exception(message);
								}
								string message2 = "Server responded with an error: " + s;
								MLogger.WriteError(message2, true);
								throw new Exception(message2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Newtonsoft serializes the holder's public properties, so the JSON holds Action,
		/// UniqueComputerId and the subclass's fields.
		/// </summary>
		protected virtual string Serialize(UpdateStatisticsHolder holder)
		{
			return JsonConvert.SerializeObject(holder, Formatting.None);
		}

		protected UpdateStatisticsHolder Holder
		{
			get { return holder; }
			set { holder = value; }
		}

		/// <summary>
		/// Returns null when statistics are disabled, so callers awaiting the result must check for
		/// null first.
		/// </summary>
		public static Task SendToServerAsync(UpdateStatistics updateStatistics)
		{
			if (ApplicationInfoBase.Current.UpdateStatistics)
			{
				return Task.Factory.StartNew(() =>
				{
					try
					{
						string text = updateStatistics.Serialize(updateStatistics.Holder);
						// The JSON is ASCII-encoded and then Base64-encoded, and SendToServer
						// ASCII-encodes the Base64 text again as the POST body.
						SendToServer(Convert.ToBase64String(Encoding.ASCII.GetBytes(text), Base64FormattingOptions.None));
					}
					catch (Exception ex)
					{
						// Exceptions are logged and swallowed, so the returned task always
						// completes without a fault.
						MLogger.WriteError("Could not send info for statistics. Reason: " + ex.Message, true);
					}
				});
			}
			return null;
		}
	}
}
