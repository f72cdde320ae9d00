/*
 * Finds report plugins by loading every DLL under a plugin folder and creating the first public
 * concrete type that implements IReportPlugin. A plugin is kept only when its file version equals
 * the host assembly's. The collection is built lazily on the first read of ReportPlugins and
 * reused after that. GetReportPlugin picks a cached plugin for a wizard header and attaches the
 * matching report file to it. Dispose drops the cache. SelectedReportsInfo and PreparedReportsInfo
 * only hold lists of tree items and serial/title pairs.
 */
using Manager.Database.Interfaces;
using Manager.Util;
using Reports.Components;
using Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WData;

namespace Reports
{
	public class SelectedReportsInfo
	{
		public List<ITreeViewData> SelectedItems { get; set; } = new List<ITreeViewData>();
		public List<ITreeViewData> LicensedItems { get; set; } = new List<ITreeViewData>();
		public List<(string serial, string title)> Serials { get; set; } = new List<(string serial, string title)>();
	}

	public class PreparedReportsInfo
	{
		public SelectedReportsInfo SelectedReportsInfo { get; set; }
		public List<ITreeViewData> LicensedItems { get; set; } = new List<ITreeViewData>();
		public List<(string serial, string title)> Serials { get; set; } = new List<(string serial, string title)>();
	}

	public class ReportPluginManager : IDisposable
	{
		private ReportPluginCollection reportsPlugins;
		private string reportPluginsFolder;
		private bool disposedValue;
		private object o = new object();
		public ReportPluginManager(string reportPluginsFolder)
		{
			this.reportPluginsFolder = reportPluginsFolder;
			MLogger.WriteTrace($"ReportPluginManager: folder \"{reportPluginsFolder}\"");
		}

		public ReportPluginManager()
		{
		}

		public ReportPluginCollection ReportPlugins
		{
			get
			{
				lock (o)
				{
					// The lock lets only one caller run the folder scan. After Dispose the field
					// is null again, so the next read scans the folder anew.
					reportsPlugins = reportsPlugins ?? findAvailableReports();
				}
				return reportsPlugins;
			}
		}

		private ReportPluginCollection findAvailableReports()
		{
			var reportsPlugins = new ReportPluginCollection();
			// Files are loaded in parallel, so plugin order follows load completion rather than
			// file order. The Add is locked because the collection is shared across threads. A
			// failure in one file is logged and does not stop the others.
			Parallel.ForEach(getFiles(), (fileName) =>
			{
				try
				{
					var rp = createReportPluginInstance(fileName);
					if (rp != null)
					{
						lock (reportsPlugins)
						{
							reportsPlugins.Add(rp);
							MLogger.WriteTrace($"findAvailableReports: Found plugin {rp.CertificateName} ({fileName})");
						}
					}
				}
				catch (Exception ex)
				{
					MLogger.WriteError($"findAvailableReports-->Failed loading report plugin: " + fileName, true);
					MLogger.ShowErrorinDebug(ex.StackTrace);
				}
			});
			return reportsPlugins;
		}

		private IReportPlugin createReportPluginInstance(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return null;
			string thisversion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
			Assembly assembly = Assembly.LoadFrom(fileName);
			IReportPlugin reportPlugin = null;
			var t = assembly.GetTypes();
			foreach (Type type in assembly.GetTypes())
			{
				if (type == null)
					return null;
				if (type.IsPublic)
				{
					// A public abstract type is skipped and the scan goes on to the next type.
					if (type.IsAbstract)
						continue;
					// The version check runs at the first public non-abstract type, even before
					// that type is tested for the interface, so a mismatch rejects the file at
					// once.
					string version = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
					if (!checkReportVersion(thisversion, version))
					{
						MLogger.WriteError("Unsupported report version", true);
						return null;
					}
					//check rep Interface
					if (type.GetInterface(typeof(IReportPlugin).Name, true) != null)
					{
						try
						{
							// If creation fails, the scan moves on to the next type; the first
							// success ends the loop at the break.
							reportPlugin = (IReportPlugin)Activator.CreateInstance(type);
						}
						catch (Exception ex)
						{
							MLogger.WriteError(string.Format("Plugin {0} found, load failed, {1}",
								type.ToString(), ex.StackTrace), true);
							continue;
						}
						break;
					}
				}
			}
			assembly = null;
			if (reportPlugin == null) //no IReportPlugin
				return null;
			// The thrown exception is caught and logged by findAvailableReports, so such a plugin
			// is simply left out.
			if (reportPlugin.CertificateDefinition is null) 
				throw new ArgumentNullException("CertifiatDefinition");
			return reportPlugin;
		}

		private bool checkReportVersion(string thisversion, string version)
		{
			int comp = string.Compare(thisversion, version);
			if (comp == 0)
			{
				return true;
			}
			return false;
		}

		private string[] getFiles()
		{
			// If the folder lookup fails, the empty array leaves the parallel loop with no work.
			var files = new string[] {};
			try
			{
				// Searches the given plugin folder (Reports when none was given) next to the
				// executing assembly, including nested folders.
				files = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), reportPluginsFolder ?? "Reports"), "*.dll", SearchOption.AllDirectories);
			}
			catch (Exception ex)
			{
				MLogger.WriteError("Failed loading plugins. " + ex.Message, true);
			}
			return files;
		}

		public IReportPlugin GetReportPlugin(WizardHeader header)
		{
			var ml2Rep = Reports.Components.MlReports.LazyMlReports.Value;

			// Matches by certificate name first, then by certificate id; when neither matches,
			// null is returned.
			var ireport = ReportPlugins.FirstOrDefault(x => x.CertificateName == header.CertificateName);
			if(ireport == null)
				ireport = ReportPlugins.FirstOrDefault(x => x.CertificateDefinition.Id == header.CertificateId);
			if(ireport == null)
				return null;

			// The match is written onto the shared cached plugin instance, so later callers see it
			// too. It is null when no existing report file matches the id and culture.
			ireport.MlReport = ml2Rep.FirstOrDefault(x => x.FileInfo.Exists && x.Id == ireport.CertificateDefinition.Id && x.CultureInfo.Equals(header.CertificateCulture));
			return ireport;
		}

		#region IDisposable Support
		protected virtual void Dispose(bool disposing)
		{
			// The collection is cleared only on explicit disposal, but the field is nulled either
			// way; any repeat call does nothing.
			if (!disposedValue) {
				if (disposing) {
					reportsPlugins?.Clear();
				}
				reportsPlugins = null;
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
