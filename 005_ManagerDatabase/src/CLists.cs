/*
 * Keeps Lists.xml as one lazily loaded XML root and a matching lazily built list of CListParameter
 * objects, both cached in static fields. Reading Parameters reads XDoc, which loads the file or
 * creates an empty one. SaveList edits that same XML and writes the whole file, while EraseList
 * changes only the cached objects in memory. ResetCLists clears both caches, so the next read
 * starts from the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database
{
    /// <summary>
    /// This class is used for Lists of Strings, with identification number used mostly by config files
    /// </summary>
    public static class CLists
    {
        const string cLists = "Lists";
        static string FileName = System.IO.Path.Combine(AppUtility.Constants.ApplicationDataFolder, "Lists.xml");
        /// <summary>
        /// Stays null when loading fails, so every read of XDoc tries to load again.
        /// </summary>
        static XElement xDoc = null;

        static BindingList<CListParameter> parameters;
        public static BindingList<CListParameter> Parameters
        {
            get
            {
                // The edit, add and remove permissions are set only when the list is built here,
                // not on a list assigned through the setter.
                if (parameters == null)
                {
                    loadParameters();
                    parameters.AllowEdit = true;
                    parameters.AllowNew = true;
                    parameters.AllowRemove = true;

                }
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        public static XElement XDoc
        {
            get
            {
                if (xDoc == null)
                {
                    loadxDoc();
                }
                return xDoc;
            }
        }


        /// <summary>
        /// Drops the loaded lists, so the next read of Parameters loads Lists.xml again.
        /// </summary>
        public static void ResetCLists()
        {
            parameters = null;
            xDoc = null;
        }

        private static void loadParameters()
        {
            parameters = new BindingList<CListParameter>();
            var doc = XDoc;
            // A failed load leaves an empty, not null, list, which is not rebuilt until
            // ResetCLists. Only direct children of the root named Parameter are read.
            if (doc == null)
            {
                return;
            }
            foreach (var listParameter in doc.Elements(Util.MStructure.Parameter.StringValue))
            {
                parameters.Add(new CListParameter(listParameter));

            }

        }

        private static void loadxDoc()
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(CLists.FileName);
                // A missing file is created at once as an empty Lists root, after its folder, so
                // later saves have a file to overwrite.
                if (!fi.Exists)
                {
                    if (!fi.Directory.Exists)
                    {
                        System.IO.Directory.CreateDirectory(fi.DirectoryName);
                    }
                    xDoc = new XElement(CLists.cLists, "");
                    xDoc.Save(CLists.FileName);
                }
                else
                {
                    xDoc = XElement.Load(CLists.FileName);
                }
            }
            catch (Exception ex)
            {
                // Any read or parse error is logged and leaves xDoc null.
                MLogger.WriteError("Can not Load file", ex, true);
            }
        }

        public static void SaveList(int parameterId, object datasource)
        {
            XElement parameter = null;

            // Any other kind of data source is ignored without saving.
            if (datasource is BindingList<StringValue>)
            {
                try
                {
                    // An element matches when its Id equals the number and its culture attribute
                    // equals the current two-letter language, e.g. "de" under de-DE. An element
                    // without a culture attribute never matches, so a new one is added beside it.
                    parameter = (from x in XDoc.Elements()
                                 where x.Attribute(Util.MStructure.Id.StringValue).Value.Equals(parameterId.ToString())
                                 select x).FirstOrDefault(y => y.Attribute(Util.MStructure.Culture.StringValue) != null && y.Attribute(Util.MStructure.Culture.StringValue).Value == CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

                    if (parameter == null)
                    {
                        parameter = new XElement(Util.MStructure.Parameter.StringValue, new XAttribute(Util.MStructure.Id.StringValue, parameterId), new XAttribute(Util.MStructure.Culture.StringValue, CultureInfo.CurrentCulture.TwoLetterISOLanguageName));
                        XDoc.Add(parameter);
                    }
                    // RemoveNodes keeps the Id and culture attributes but drops every old Value,
                    // so the element ends up holding exactly the given list, in order.
                    parameter.RemoveNodes();
                    foreach (var stringValue in datasource as BindingList<StringValue>)
                    {
                        parameter.Add(new XElement(Util.MStructure.Value.StringValue, stringValue.SValue));
                    }
                    XDoc.Save(CLists.FileName);

                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error save list", ex, true);
                }
            }
        }

        private static CListParameter EraseList(int parameterId)
        {
            CListParameter listParameter = null;
            // Reads the field rather than the Parameters property, so Parameters must already have
            // been read for the list to be found.
            listParameter = CLists.parameters.FirstOrDefault(x => x.ParameterId == parameterId);
            if (listParameter != null)
            {
                listParameter.Values.Clear();
            }
            return listParameter;
        }
        /// <summary>
        /// Replaces the values of the cached list with the given strings, in memory only. The
        /// ListChanged handler marks the list modified, but nothing is written to Lists.xml here.
        /// </summary>
        public static void EraseList(int parameterId, IEnumerable<string> enumerable)
        {
            var list = EraseList(parameterId);
            foreach (var item in enumerable)
            {
                list.Values.Add(new StringValue(item));
            }
        }
    }
}
