using InterLayer.Common.Errors;
using InterLayer.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using SmartHelpers;

namespace InterLayer.BaseClasses.Formulas
{
    /// <summary>
    /// A display formula whose script lives either in a file, for XML-loaded formulas, or in
    /// memory, for SQLite-loaded ones. _loadedFromSqlite picks the store for every read and write.
    /// </summary>
    [Serializable]
    public class DataDisplayFormula : CoreEntity<DataDisplayFormula>
    {



        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether [run in development].
        /// </summary>
        /// <value><c>true</c> if [run in development]; otherwise, <c>false</c>.</value>
        public bool RunInDevelopment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [run in production].
        /// </summary>
        /// <value><c>true</c> if [run in production]; otherwise, <c>false</c>.</value>
        public bool RunInProduction { get; set; }

        /// <summary>
        /// Gets or sets the formula file.
        /// </summary>
        /// <value>The formula file.</value>
        public FileInfo FormulaFile { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Gets the formula instance.
        /// </summary>
        /// <param name="id">The function object identifier.</param>
        /// <param name="name">The function object name.</param>
        public DataDisplayFormula(int id, string name) : base(id, name) { }

        /// <summary>
        /// Gets the formula instance.
        /// </summary>
        /// <param name="id">The function object identifier.</param>
        /// <param name="name">The function object name.</param>
        /// <param name="parrent">The parrent.</param>
        public DataDisplayFormula(int id, string name, DataDisplayFormula parrent) : base(id, name, parrent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDisplayFormula"/> class.
        /// Gets the formula instance.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public DataDisplayFormula(XElement xElement) : base(xElement)
        {

            // FormulaFile stays null when the element is absent or the file does not exist under
            // the configured formulas folder. IsSavable later creates a new file.
            if (!xElement.Element("FormulaFile").IsObjNullOrEmpty())
            {
                string fileName = Path.Combine(AppConfigInstance.XmlAppConfig.Formulas.XMLFormulasFolderPath, xElement.Element("FormulaFile").Value);
                FormulaFile = new FileInfo(fileName);
                if (!FormulaFile.Exists)
                {
                    FormulaFile = null;
                }
            }

            if (!xElement.Element("RunInDevelopment").IsObjNullOrEmpty())
            {
                // Convert.ToBoolean accepts only "True" or "False" (case-insensitive); other text
                // throws FormatException.
                RunInDevelopment = Convert.ToBoolean(xElement.Element("RunInDevelopment").Value);
            }
            if (!xElement.Element("RunInProduction").IsObjNullOrEmpty())
            {
                RunInProduction = Convert.ToBoolean(xElement.Element("RunInProduction").Value);
            }


        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDisplayFormula"/> class.
        /// Gets the formula instance.
        /// </summary>
        /// <param name="row">The row.</param>
        public DataDisplayFormula(DataRow row) : base(row)
        {
            // Set first, so that SetFormulaContent, called later by the loader, is accepted. The
            // file name here is used as given and not combined with the formulas folder.
            _loadedFromSqlite = true;
            FormulaFile = new FileInfo(row["FileName"].ToString());
            RunInDevelopment = Convert.ToBoolean(row["RunInDevelopment"].ToString());
            RunInProduction = Convert.ToBoolean(row["RunInProduction"].ToString());
        }


        #endregion

        #region Private Fields
        /// <summary>
        /// The formula content
        /// </summary>
        private string _formulaContent = "";

        /// <summary>
        /// The loaded from sqlite
        /// </summary>
        private bool _loadedFromSqlite = false;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the formula file content.
        /// </summary>
        /// <returns></returns>
        public string GetFormulaFileContent()
        {
            // The file check applies only to file-backed formulas; SQLite formulas return the
            // in-memory content.
            if (!_loadedFromSqlite)
            {
                if (FormulaFile == null || !FormulaFile.Exists)
                {
                    return null;

                }
            }

            if (!_loadedFromSqlite)
            {
                string dataOut = string.Empty;
                // FileShare.ReadWrite allows reading while another process holds the file open for
                // writing.
                using (FileStream fs = File.Open(FormulaFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (BufferedStream bs = new BufferedStream(fs))
                using (StreamReader sr = new StreamReader(bs))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Each line, including the last, gets Environment.NewLine, so the result
                        // can differ from the file's own line endings and final newline.
                        dataOut += line + Environment.NewLine;
                    }
                }
                return dataOut;
            }
            else
            {
                return _formulaContent;
            }


        }

        /// <summary>
        /// Writes the formula file content.
        /// </summary>
        /// <param name="dataIn">The data in.</param>
        /// <returns></returns>
        public bool WriteFormulaFileContent(string dataIn)
        {
            // SQLite-backed formulas are never written to disk; this returns false. It also
            // returns false when there is no file.
            if (_loadedFromSqlite) { return false; }

            if (FormulaFile == null) { return false; }

            // append: false overwrites the whole file.
            using (var sw = new StreamWriter(FormulaFile.FullName, false))
            {
                sw.Write(dataIn);
                sw.Flush();
            }

            return true;
        }

        /// <summary>
        /// Creates the new formula file.
        /// </summary>
        /// <returns></returns>
        internal string CreateNewFormulaFile()
        {
            // Returns null for SQLite formulas. IsSavable does not call it for them, so that null
            // never reaches new FileInfo.
            if (_loadedFromSqlite) { return null; }

            // The name is "{Id}_{Name}.ba" in the formulas folder, for example Id 7, Name "Flow"
            // gives "7_Flow.ba".
            FileInfo newFile =
                new FileInfo(Path.Combine(AppConfigInstance.XmlAppConfig.Formulas.XMLFormulasFolderPath,
                                        String.Format("{0}_{1}.ba", Id, Name)));
            // An existing file is left unchanged and not assigned to FormulaFile, but its path is
            // still returned.
            if (!newFile.Exists)
            {
                FormulaFile = newFile;
                WriteFormulaFileContent("#New formula file");
            }
            return newFile.FullName;
        }

        /// <summary>
        /// Determines whether this instance is savable.
        /// </summary>
        /// <returns></returns>
        public override SavableErrors IsSavable()
        {
            SavableErrors savableErrors = new SavableErrors();
            savableErrors.AddRange(base.IsSavable());
            if (!_loadedFromSqlite && (FormulaFile == null || !FormulaFile.Exists))
            {
                // This can create a file on disk as a side effect of a savability check.
                FormulaFile = new FileInfo(CreateNewFormulaFile());
            }
            if (!_loadedFromSqlite && (FormulaFile == null || !FormulaFile.Exists))
            {
                savableErrors.Add(new ClasicSavableError("DataDisplayFormula", null, Id, -1, SavableErrorEnum.IoError, "File not written!"));
            }
            return savableErrors;
        }

        /// <summary>
        /// Toes the XML.
        /// </summary>
        /// <param name="baseElement">The base element.</param>
        /// <param name="possitionIndex">The possition index.</param>
        /// <param name="groupPossitionIndex"></param>
        /// <returns></returns>
        public XElement ToXml(string baseElement, int possitionIndex, int groupPossitionIndex)
        {

            XElement baseElem = ToXmlCommon(baseElement, possitionIndex, groupPossitionIndex, false);

            // Only the file name is stored; the loader adds back the configured folder. A null
            // FormulaFile throws here.
            baseElem.Add(new XElement("FormulaFile", FormulaFile.Name));
            baseElem.Add(new XElement("RunInDevelopment", RunInDevelopment));
            baseElem.Add(new XElement("RunInProduction", RunInProduction));


            return baseElem;
        }

        /// <summary>
        /// Sets the formula content.
        /// </summary>
        /// <param name="data">The data.</param>
        public void SetFormulaContent(string data)
        {
            // Only SQLite-backed formulas keep content in memory; file-backed ones ignore this
            // call.
            if (!_loadedFromSqlite) { return; }
            _formulaContent = data;
        }

        #endregion

        #region ConnectionChecking
        /// <summary>
        /// Determines whether this instance is formula connected.
        /// </summary>
        /// <returns></returns>
        public List<EntityDependedConnections> IsFormulaConnected()
        {
            // Gathers every entity in the six IntLayer collections whose Formulas list holds this
            // Id. An empty result means nothing uses the formula.
            List<EntityDependedConnections> returnList = new List<EntityDependedConnections>();
            returnList.AddRange(GetFormulaConnections(EntityType.StructureObject, IntLayer.StructureObjects));
            returnList.AddRange(GetFormulaConnections(EntityType.Parameter, IntLayer.StructureParameters));

            returnList.AddRange(GetFormulaConnections(EntityType.Measurement, IntLayer.Measurements));
            returnList.AddRange(GetFormulaConnections(EntityType.MeasurementParameter, IntLayer.MeasurementParameters));
            returnList.AddRange(GetFormulaConnections(EntityType.MeasurementLimit, IntLayer.MeasurementResultLimits));
            returnList.AddRange(GetFormulaConnections(EntityType.MeasurementResult, IntLayer.MeasurementResults));
           
            return returnList;
        }

        /// <summary>
        /// Gets the formula connections.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="typeIn">The type in.</param>
        /// <param name="enumerable">The enumerable.</param>
        /// <returns></returns>
        private List<EntityDependedConnections> GetFormulaConnections<T>(EntityType typeIn, IEnumerable<CoreEntity<T>> enumerable)
            where T : CoreEntity<T>
        {
            List<EntityDependedConnections> tmpList = new List<EntityDependedConnections>();
            foreach (CoreEntity<T> objectToCheck in enumerable)
            {
                // The match is by Id, not by reference, so reloaded instances still count.
                if (objectToCheck.Formulas.Any(x => x.Id == Id))
                {
                    tmpList.Add(new EntityDependedConnections(typeIn, objectToCheck));
                }
            }
            return tmpList;
        }

        #endregion
    }
}
