/*
 * Finds export plugins by scanning every DLL under the ExportDlls folder beside the application,
 * loading each assembly and creating the first public, non-abstract type that implements
 * IExporter. The scan runs lazily on the first read of ExportPlugins, and its result is cached in
 * a field for later reads. A plugin file is accepted only when its file version string equals this
 * assembly's file version. Failures are logged per file and that file is skipped, so the remaining
 * DLLs still load.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;

using Manager.Util;

namespace Export
{
    public class ExportPluginManager
    {
        private ExportPluginCollection exportPlugins;
        private const string exportPluginsFolder = "ReportDlls";

        #region Find and list available plugins

        /// <summary>
        /// Creates a new ExportPluginManager object. Plugins are loaded on first access.
        /// </summary>
        public ExportPluginManager()
        {
        }

        /// <summary>
        /// Returns a list of the application's currently available plugins.
        /// </summary>
        public ExportPluginCollection ExportPlugins
        {
            get {
                // The scan runs only while the field is null; an empty collection is not null, so
                // a scan that finds nothing is not repeated.
                exportPlugins = exportPlugins ?? findAvailableExports();
                return exportPlugins;
            }
        }

        private ExportPluginCollection findAvailableExports()
        {
            ExportPluginCollection exportPlugins = new ExportPluginCollection();
            string[] pluginFilePaths = this.getFiles();

            foreach (string pluginFilePath in pluginFilePaths)
            {
                try
                {
                    // A null result, from no matching type or a version mismatch, is not added.
                    IExporter plugin = createExportPluginInstance(pluginFilePath);
                    if (plugin != null) exportPlugins.Add(plugin);
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("findAvailableExports-->Failed loading export plugin: " + pluginFilePath,true);
					MLogger.ShowErrorinDebug(ex.StackTrace);
                }
            }

            return exportPlugins;
        }

        private IExporter createExportPluginInstance(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return null;
            
            // The version of the assembly holding this manager is the one every plugin must match.
            string thisversion =   FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; 
            Assembly PluginAssembly = Assembly.LoadFrom(fileName);
            string pluginversion=string.Empty;

            IExporter plugin = null;
            foreach (Type t in PluginAssembly.GetTypes())
            {
                if (t == null) return null;


                if (t.IsPublic)
                {
                    // A public abstract type is skipped and the scan goes on to the next type.
                    if (t.IsAbstract) continue;

                    // A version mismatch returns null for the whole file, even if no IExporter
                    // type has been reached yet.
                    pluginversion = FileVersionInfo.GetVersionInfo(PluginAssembly.Location).FileVersion;
                    if (!checkExportVersion(thisversion, pluginversion))
                    {
                        MLogger.WriteError("Unsupported report version", true);
                        return null;
                    }


                    // The interface is matched by name, ignoring case; if the cast below then
                    // throws, the catch moves on to the next type.
                    if (t.GetInterface(typeof(IExporter).Name, true) != null)
                    {
                        try
                        {
                            // The type needs a public parameterless constructor, or the exception
                            // is logged and the next type is tried.
                            plugin = (IExporter)Activator.CreateInstance(t);
                        }
                        catch (Exception ex)
                        {
                            MLogger.WriteError(string.Format("Plugin {0} found, load failed, {1}", t.ToString(), ex.StackTrace), true);
                            continue;
                        }
                        // Only the first type that is created per assembly is used.
                        break;

                    }
                }
            }

            PluginAssembly = null;


            if (plugin == null) { return null; }
            return plugin;

        }

        private bool checkExportVersion(string thisversion,string version)
        {
            if(String.Compare(thisversion,version)==0)
            return true;
            return false;
        }

        /// <summary>
        /// Gets an array of all available plugin file names
        /// </summary>
        /// <returns>Array of plugin file names</returns>
        private string[] getFiles()
        {
            string[] files = new string[0];
            try
            {
                // Subfolders are searched too. If the folder is missing or unreadable, the error
                // is logged and the empty array is returned.
                files = Directory.GetFiles(Application.StartupPath + "\\ExportDlls\\", "*.dll", SearchOption.AllDirectories);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Failed loading plugins. " + ex.Message,true);
            }
            return files;
        }


        #endregion
    }
}
