/*
 * Opens a file as a zip-backed tree-view data model. It returns null when the file is missing, or
 * when the zip structure check fails, in which case it first shows an error box. Otherwise it
 * builds the data, sets Modified, and runs the formula conversion. Exceptions are written to the
 * console and rethrown, and the zip wrapper is disposed on every path.
 */
using System;
using System.IO;
using Manager.Database.GUIDataHelper;
using Manager.WindowsComponents;

namespace Manager.Database.Parser
{
    public static partial class SolrerelParser
    {
        public static ListTreeViewData OpenSolrerel(FileInfo fi, bool isVirtual = false)
        {
            ZipFileInfo zip = null;
            try
            {
                if (!fi.Exists)
                {
                    return null;
                }

                zip = new ZipFileInfo(fi);
                if (!zip.CheckFileStructure())
                {
                    Prompt.ShowMessageBoxError(ResourceDealer.Properties.ErrorMessages.FileStructureIncorrectness);
                    return null;
                }
                zip.IsVirtual = isVirtual;
                var data = new ListTreeViewData(zip);

                // Virtual files always start modified, as do files whose instrument-id check
                // reports a problem in its first tuple item.
                data.Modified = isVirtual || data.IsInstrumentIdsBroken.Item1;

                DoConvertFileUsingFormuls(data);

                return data;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                throw;
            }
            finally
            {
                zip?.Dispose();
            }
        }
    }
}
