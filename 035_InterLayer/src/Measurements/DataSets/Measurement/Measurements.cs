/*
 * Holds the collection of measurement objects and moves it between XML files, the general SQLite
 * database and per-language translation files or databases. XML loading restores each object's
 * position from stored pIndex values and attaches it to its named group. SQLite loading builds
 * each measurement from its row, then resolves its parameters, results, limits, area groups and
 * graphs by id from the shared IntLayer collections. Those collections must therefore already be
 * loaded. Translation loading only updates captions and descriptions of objects and groups already
 * in this collection, so the main data must be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using InterLayer.AppConfiguration;
using InterLayer.Core;

using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.LanguageSupport;

using SqlLiteIxvoTro;

using ExceptionHandler;
using SmartHelpers;

using Font = System.Drawing.Font;
using XmlElement = System.Xml.Linq.XElement;

namespace InterLayer.Measurements.DataSets.Measurement
{
	[Serializable]
    public class Measurements : CoreEntities<Measurement, Measurements>
    {
		/// <summary>
		/// Both names are used for reading and writing, so changing one changes the file format in
		/// both directions.
		/// </summary>
		private const string root = "Measurements";
		private const string baseElementString = "Measurement";

        /// <summary>
		/// Method to digest if factor is connected to any funct
		/// </summary>
		internal bool IsParameterConnected(MeasurementParameter parameter)
        {
            // Matching is by Id, not by reference, so a different instance with the same Id still
            // counts as connected.
            foreach (var measurement in this)
            {
                if (measurement.Parameters.Any(x => x.Id == parameter.Id)) return true;
            }

            return false;
        }

        internal bool IsResultConnected(MeasurementResult res)
        {
            foreach (var measurement in this)
            {
                if (measurement.Results.Any(x => x.Id == res.Id)) return true;
            }

            return false;
        }

        internal List<string> IsLimitConnected(MeasurementResultLimit resLimit)
        {
            // Each matching entry in ResultLimits or SubResultLimits adds one label, so an empty
            // list means the limit is unused. For example, measurement 7 holding limit 3 once in
            // each list yields two "M:7, R:3" entries.
            List<string> names = new List<string>();

            foreach (var dbObject in this)
            {
                if (dbObject.ResultLimits.Any(x => x.ResultLimitId == resLimit.Id))
                {
                    names.AddRange(dbObject.ResultLimits.Where(x => x.ResultLimitId == resLimit.Id)
                        .Select(y => string.Format("M:{0}, R:{1}", dbObject.Id, y.ResultLimitId)));
                }

                if (dbObject.SubResultLimits.Any(x => x.ResultLimitId == resLimit.Id))
                {
                    names.AddRange(dbObject.SubResultLimits.Where(x => x.ResultLimitId == resLimit.Id)
                        .Select(y => string.Format("M:{0}, R:{1}", dbObject.Id, y.ResultLimitId)));
                }
            }

            return names;
        }

        public override void LoadFromXml(XmlElement element)
		{
			// Groups must be loaded first because each grouped object is looked up in
			// GenericNamedGroups below.
			LoadHeaderAndGroupDataFromXml(element);
			
			// Objects are collected with their group guid and stored position, then added only
			// after all are parsed, so the final order follows pIndex rather than file order.
			List<Tuple<string, int, Measurement>> tmpList = new List<Tuple<string, int, Measurement>>();

			foreach (var e in element.Element(root).Elements(baseElementString))
			{
				Measurement curObj = Measurement.FromXml(e);
				
				if (curObj.groupGuIdCode != null)
				{
					int pIndex = -1;

					// A grouped object keeps its position on the GroupGuId child, an ungrouped one
					// on its own element. A missing value stays -1, which sorts ahead of every
					// stored index.
					if (!e.Element("GroupGuId").IsObjNullOrEmpty() && !e.Element("GroupGuId").Attribute("pIndex").IsObjNullOrEmpty())
					{
						pIndex = Convert.ToInt32(e.Element("GroupGuId").Attribute("pIndex").Value);
					}
                    
					tmpList.Add(new Tuple<string, int, Measurement>(curObj.groupGuIdCode, pIndex, curObj));
					// This stays null when no loaded group has that guid. Such an object is then
					// added by neither loop below, because its guid is not empty.
					curObj.GenericGroup = GenericNamedGroups.SingleOrDefault(x => string.CompareOrdinal(x.GroupGuId, curObj.groupGuIdCode) == 0);
				}
				else
				{
					int pIndex = -1;
					if (!e.Attribute("pIndex").IsObjNullOrEmpty())
					{
						pIndex = Convert.ToInt32(e.Attribute("pIndex").Value);
					}

					tmpList.Add(new Tuple<string, int, Measurement>(null, pIndex, curObj));
				}
			}

			// Grouped objects are added group by group in GenericNamedGroups order, each group
			// sorted by pIndex. For example, pIndex values 2, 0 and 1 are added as 0, 1, 2.
			foreach (var genericNamedGroup in GenericNamedGroups)
			{
				foreach (var gg in tmpList.Where(x => x.Item1 == genericNamedGroup.GroupGuId).OrderBy(x => x.Item2))
				{
					Add(gg.Item3, genericNamedGroup);
				}
			}


            // An empty-string guid passes the null test above but lands here, so it is treated as
            // ungrouped and added after all grouped objects.
            foreach (var gg in tmpList.Where(x => string.IsNullOrEmpty(x.Item1)).OrderBy(x => x.Item2))
            {
                Add(gg.Item3);
            }
        }

		public override XmlElement ToXml()
		{
			XmlElement rootNode = CreateBaseXmlNode(ObjectHeaderDataValues, "MeasurementsObjects");

			XmlElement element = new XmlElement(root);
			// Elements are written in Id order, so their order in the file carries no position.
			// The indexes passed along are what preserve it.
			foreach (Measurement funtObject in this.OrderBy(x => x.Id))
			{
				if (string.IsNullOrEmpty(funtObject.groupGuIdCode))
                {
                    element.Add(funtObject.ToXml(baseElementString, IndexOf(funtObject)));
                }
                else
				{
					// Single throws if no group, or more than one group, has this guid.
					GenericNamedGroup<Measurement> genericNamedGroup = GenericNamedGroups.Single(x => x.GroupGuId == funtObject.groupGuIdCode);
					element.Add(funtObject.ToXml(baseElementString, IndexOf(funtObject), genericNamedGroup.IndexOf(funtObject)));
				}
			}

			rootNode.Add(element);
			return rootNode;
		}

		public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
		{
			// A placeholder measurement with Id -1 tags the root node, so its tag does not
			// correspond to any stored measurement.
			Measurement tempFuncType = new Measurement(-1, "MeasurementObjects");
			CTreeNode tempNode = new CTreeNode(tempFuncType.Name) { Tag = tempFuncType, NodeKey = "-1", ForeColor = Color.DarkGreen };
            CreateGroupParameterTreeView(tempNode, "MeasurementObjectGroups", regions);
			return tempNode;
		}

		public override SavableErrors SaveList()
		{
			// The file is written only when IsSavable reports no errors. Either way the errors are
			// returned to the caller.
			var errors = IsSavable(true);
			
			if (errors.Count == 0)
			{
				ToXml().Save(AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionFilePath);
			}

			return errors;
		}

		#region SqLite Stuff
		public override void LoadFromSqLite(string path)
        {
            bool isPasswordManaged = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var interf = ToSqlInterface.ConnectToTheDataBase(path, false, isPasswordManaged, SqliteDataBaseType.GeneralDataBase);

            // get the data tables for,
            // group captions / description's
            var headerData = interf.GetDataTable(string.Format("SELECT * FROM {0} WHERE HeaderType = '{1}'", "HeaderDatas", EntityType.Measurements));
            LoadHeaderAndGroupDataFromSqLite(null, headerData);
            
            // the general data table
            var generalData = interf.GetDataTable("SELECT * FROM Measurements");

            // factors
            var factorsConnections = interf.GetDataTable("SELECT * FROM MeasurementsParametersConnections");
            // Results
            var resultsConnections = interf.GetDataTable("SELECT * FROM MeasurementsResultsConnections");
            // Limits
            var limitsConnections = interf.GetDataTable("SELECT * FROM MeasurementResultsLimitsConnections");
            // Area groups
            var areaGroupConnections = interf.GetDataTable("SELECT * FROM AreaGroupsConnections  WHERE FamilyId = " + EntityType.Measurement.ToIntString());
            var measurementGraphConnections = interf.GetDataTable("SELECT * FROM MeasurementsGraphConnections");
			
            // formulas
            var formulasConnections = interf.GetDataTable(string.Format("SELECT * FROM {0} WHERE FamilyId = {1}", "CustomFormulasConnections", 301));
            var measurementProperties = interf.GetDataTable("SELECT * FROM MeasurementProperties");

            foreach (DataRow row in generalData.Rows)
			{
				// dump the measurement id
                long measurementId = Convert.ToInt64(row["Id"]);

                // select the data rows that connect the measurement object to its parameters
                var selectedParametersConnections = factorsConnections.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("MeasurementId") == measurementId);
                
                // select the data rows for the measurement formulas connections
                var selectedMeasurementFormulas = formulasConnections.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("EntityId") == measurementId);

                var selectMeasurementProperties = measurementProperties.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("MeasurementId") == measurementId);

                // Create the object
                var dict = new Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> {
                    { OnInitFinishedParameterEnum.Formulas, selectedMeasurementFormulas }
                };
                
                var measurement = new Measurement (row, dict);
				
				
				foreach(DataRow selectedRow in selectedParametersConnections)
				{
					int paramId = Convert.ToInt32(selectedRow["ParameterId"].ToString());
                    //We are going to get the measurement parameter from the pool. 
                    //And one by one will be refereced from the measurements.
                    
                    measurement.Parameters.Add(IntLayer.MeasurementParameters.GetById(paramId));

                    // A null column reads as an empty string, so only rows with a version text
                    // mark the parameter obsolete.
                    if (!string.IsNullOrEmpty(selectedRow["ObsoleteFromVersion"].ToString()))
                    {
                        measurement.ObsoleteParameters.Add(new ObsoleteItemOnMeasurement(paramId, selectedRow["ObsoleteFromVersion"].ToString()));
                    }
                }

                // With several property rows the last one's values remain. With none,
                // MeasProperties keeps whatever the constructor set.
                foreach(DataRow selectedRow in selectMeasurementProperties)
                {
                    measurement.MeasProperties.TouchPreTest = Convert.ToBoolean(selectedRow["TouchPreTest"].ToString());
                    measurement.MeasProperties.HvStart = Convert.ToBoolean(selectedRow["HvStart"].ToString());
                    measurement.MeasProperties.PasswordLock = Convert.ToBoolean(selectedRow["PasswordLock"].ToString());
                    measurement.MeasProperties.KeyHwRun = Convert.ToBoolean(selectedRow["KeyHwRun"].ToString());
                }

				
				// Results are matched on the measurement's Id property rather than on the row id
				// read above.
				foreach(DataRow selectedRow in resultsConnections.AsEnumerable().Where(selectedRow => selectedRow.Field<long>("MeasurementId") == measurement.Id))
				{
					var result = IntLayer.MeasurementResults.GetById(Convert.ToInt32(selectedRow["ResultId"].ToString()));
                    if (result == null)
                    {
                        // If ThrowException returns, the continue skips this result along with its
                        // limits.
                        ExceptionHandler.ExceptionHelper.ThrowException(baseElementString, "FromXML", "Res == null");
                        continue;
                    }

                    // This flag decides both the target list for the result and which limit list
                    // its limits join below.
                    bool isSubResult = Convert.ToBoolean(selectedRow["isSubResult"].ToString());

                    if (!isSubResult)
                    {
                        measurement.Results.Add(result);
                    }
                    else
                    {
                        measurement.SubResults.Add(result);
                    }

                    if (!string.IsNullOrEmpty(selectedRow["ObsoleteFromVersion"].ToString()))
                    {
                        measurement.ObsoleteResults.Add(new ObsoleteItemOnMeasurement(result.Id, selectedRow["ObsoleteFromVersion"].ToString()));
                    }

                    // Set associated limits

                    foreach (DataRow limRow in limitsConnections.AsEnumerable().Where(x => x.Field<long>("MeasurementId") == measurement.Id
                        && x.Field<long>("MeasurementResultId") == result.Id))
                    {
                        int limId = Convert.ToInt32(limRow["MeasurementLimitId"].ToString());
                        string compSign = limRow["CompareSign"].ToString();
                        bool visible = Convert.ToBoolean(limRow["Visible"].ToString());
                        bool editable = Convert.ToBoolean(limRow["Editable"].ToString());                        

                        if (!isSubResult)
                        {
                            measurement.AddResultLimitWithComparer(result.Id, limId, compSign, measurement.ResultLimits, visible, editable);
                        }
                        else
                        {
                            measurement.AddResultLimitWithComparer(result.Id, limId, compSign, measurement.SubResultLimits, visible, editable);
                        }
                    }
				}

                // Set the linked groups for supergroups
                #region Area groups
                foreach (DataRow selectedRow in areaGroupConnections.AsEnumerable().Where(x => x.Field<long>("ConnectedObjectId") == measurement.Id))
                {
                    int areaGroupId = Convert.ToInt32(selectedRow["AreaGroupId"].ToString());
                    measurement.AreaGroups.Add(IntLayer.AreaGroups.GetById(areaGroupId));
				}
                #endregion
                #region graphs Data


                foreach (DataRow selectedRow in measurementGraphConnections.AsEnumerable().Where(x => x.Field<long>("MeasurementId") == measurement.Id))
                {
                    int graphId = Convert.ToInt32(selectedRow["GraphId"].ToString());
                    measurement.MeasurementGraphs.Add(IntLayer.MeasurementGraphs.GetById(graphId));
				}
                #endregion
                // The measurement joins the collection only after all of its links are attached.
                Add(measurement);

            }
        }
		
		public override bool SaveTranslatedLanguage(Language language)
		{
			// Folder and file name must match the ones LoadTranslatedLanguage builds, or saved
			// translations are not found again.
			var folder = string.Format("{0}\\LanguageSupport\\{1}\\", AppConfigInstance.XmlAppConfig.BaseStructuresFolder, language.LanguagePackFolder);
            var dirInfo = new DirectoryInfo(folder);

			if (!dirInfo.Exists) dirInfo.Create();

			// now prepare the doc
			XmlElement rootNode = new XmlElement("MeasurementsTranslatedObjects");

			rootNode.Add(new System.Xml.Linq.XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
			rootNode.Add(new System.Xml.Linq.XElement("TranslateVersion", "1"));

			var tmpElement = TranslateGroups(language);

			// The groups element is written only when at least one group has a translation.
			if (tmpElement.Elements().Any()) rootNode.Add(tmpElement);

			var element = new System.Xml.Linq.XElement("MeasurementsTranslated");

			foreach (var baseNamedClass in this)
			{
				var tl = baseNamedClass.TranslateElement(language, "MeasurementTranslated");
				if (tl != null) element.Add(tl);
			}

			// When no measurement has a translation for this language, nothing is written and an
			// existing file is left untouched, yet true is returned.
			if (!element.Elements().Any()) return true;

			rootNode.Add(element);

			try
			{
				var filename = string.Format("{0}\\{1}.xml", folder, string.Format("{0}_Measurements", language.LanguageCodeForFiles));
                rootNode.Save(filename);
			}
			catch(Exception)
			{
				// Any failure while saving is reported only as false.
				return false;
			}

			return true;

		}

		public override bool LoadTranslatedLanguage(Language language)
		{
			var folder = string.Format("{0}\\LanguageSupport\\{1}\\", AppConfigInstance.XmlAppConfig.BaseStructuresFolder, language.LanguagePackFolder);

			var dirInfo = new DirectoryInfo(folder);

			// A missing folder or file yields false and leaves every caption unchanged.
			if (!dirInfo.Exists) return false;

			var fileInfo = new FileInfo(folder + "\\" + string.Format("{0}.xml", language.LanguageCodeForFiles + "_Measurements"));
			if (!fileInfo.Exists) return false;

			var doc = LoadGenericXml(fileInfo);

			if (!doc.Element("GenericGroups").IsObjNullOrEmpty()) LoadTranlatedGroups(language, doc.Element("GenericGroups"));

			foreach (var funcEle in doc.Element("MeasurementsTranslated").Elements("MeasurementTranslated"))
			{
				int id = Convert.ToInt32(funcEle.Attribute("Id").Value);
				var curObj = GetById(id);

				// Ids without a matching loaded measurement are skipped, so stale translation
				// entries do no harm.
				if (curObj == null) continue;

				curObj.LoadTranslatedElement(language, funcEle);
			}

			return true;
		}

		public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
		{
			bool isPasswordManaged = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

			var interf = ToSqlInterface.ConnectToTheDataBase(path, false, isPasswordManaged, SqliteDataBaseType.LanguageTranslationDataBase);

			DataTable table;
			
			// Group rows for this language are applied only to groups already loaded.
			table = interf.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1} AND GroupTypeId = {2}",
				"GeneralNamedGroups", language.Id, 300));

			foreach (DataRow row in table.Rows)
			{
				string guid = row["GroupGuId"].ToString();
				// SingleOrDefault throws if two loaded groups share the same guid.
				var group = GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == guid);

				if (group == null) continue;

				group.SetTranslatedCaption(language, row["Caption"].ToString());
				group.SetTranslatedDescription(language, row["Description"].ToString());
			}

			table = interf.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1} AND Type = '{2}'",
				"BaseObjects", language.Id, EntityType.Measurements));

			foreach (DataRow row in table.Rows)
			{
				int id = Convert.ToInt32(row["Id"]);

				var curObj = GetById(id);

				if (curObj == null) continue;

				curObj.SetTranslatedCaption(language, row["Caption"].ToString());
				curObj.SetTranslatedDescription(language, row["Description"].ToString());
			}
			
			// True is returned even when neither query matched any row.
			return true;
        }
        #endregion


    }
}
