/*
 * Keeps the DataDisplayFormula collection and moves it between XML, SQLite and memory. XML loading
 * first reads the header and group data, then builds one formula per Formula element, attaching it
 * to its group when it carries a group GUID. ToXml writes the same layout, and SaveList writes it
 * to the configured formulas file only when IsSavable reports no errors. SQLite loading reads
 * formula rows from one table and their text from a second table, matched by FormulaId. Deletion
 * asks the formula which entities still reference it and refuses while any do.
 */
using InterLayer.Common.Errors;
using InterLayer.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using InterLayer.AppConfiguration;
using InterLayer.BaseClasses.Regions;

namespace InterLayer.BaseClasses.Formulas
{
    [Serializable]
    public class DataDisplayFormulas : CoreEntities<DataDisplayFormula, DataDisplayFormulas>
    {
        #region Constants

        /// <summary>
        /// ToXml writes the element names that LoadFromXml reads back, so changing either constant
        /// changes both the saved layout and the layout that can be loaded.
        /// </summary>
        private const string root = "Formulas";
        private const string baseElementString = "Formula";

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads from XML.
        /// </summary>
        /// <param name="element">The element.</param>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            var list = element.Element(root).Elements(baseElementString);

            foreach (XElement structureObjectElement in list)
            {
                DataDisplayFormula formulaObject = new DataDisplayFormula(structureObjectElement);
                if (!string.IsNullOrEmpty(formulaObject.groupGuIdCode))
                {
                    // SingleOrDefault passes a null group when no group has this GUID, and throws
                    // InvalidOperationException when two or more groups share it.
                    Add(formulaObject, GenericNamedGroups.SingleOrDefault(x => x.GroupGuId == formulaObject.groupGuIdCode), -1);

                }
                else
                {
                    Add(formulaObject);
                }
            }
        }

        /// <summary>
        /// Toes the XML.
        /// </summary>
        /// <returns></returns>
        public override XElement ToXml()
        {

            XElement rootElement = CreateBaseXmlNode(ObjectHeaderDataValues, "FormulaObjects");
            XElement baseElement = new XElement(root);
            // Output is sorted by Id, but pIndex comes from IndexOf, which is the position in the
            // collection. For example, Ids 7 then 3 are written as 3 (index 1) first, then 7
            // (index 0).
            foreach (DataDisplayFormula funtObject in this.OrderBy(x => x.Id))
            {
                if (string.IsNullOrEmpty(funtObject.groupGuIdCode))
                {
                    baseElement.Add(funtObject.ToXml(baseElementString, IndexOf(funtObject),-1));
                }
                else
                {
                    // Single throws when a formula's GUID matches no group or several groups, so a
                    // dangling group code stops the whole export.
                    var group = GenericNamedGroups.Single(x => x.GroupGuId == (funtObject.groupGuIdCode));
                    baseElement.Add(funtObject.ToXml(baseElementString, IndexOf(funtObject), group.IndexOf(funtObject)));
                }
            }
            rootElement.Add(baseElement);
            return rootElement;
        }

        /// <summary>
        /// Toes the tree view structure.
        /// </summary>
        /// <param name="regions">The regions.</param>
        /// <param name="baseFont">The base font.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saves the list.
        /// </summary>
        /// <returns></returns>
        public override SavableErrors SaveList()
        {
            SavableErrors savableErrors = IsSavable(true);
            // Nothing is written while any error is present, and the caller gets back that error
            // list.
            if (savableErrors.Any()) { return savableErrors; }

            XElement rootElement = ToXml();
            rootElement.Save(AppConfigInstance.XmlAppConfig.Formulas.XMLFormulasFile);
            return new SavableErrors();
        }

        /// <summary>
        /// Loads from sq lite.
        /// </summary>
        /// <param name="path">The path.</param>
        public override void LoadFromSqLite(string path)
        {
            // Integrated password handling is passed to the connection as true; every other
            // setting passes false.
            bool password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            SqlLiteIxvoTro.SqlLiteIxvoTro sqInterface = ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.GeneralDataBase);

            DataTable dtFormulas = ((SqlLiteIxvoTro.SqLiteLogic)sqInterface).GetDataTable(string.Format("SELECT * FROM CustomFormulas"));
            DataTable dtFormulasContent = ((SqlLiteIxvoTro.SqLiteLogic)sqInterface).GetDataTable(string.Format("SELECT * FROM CustomFormulasContent"));
            AddRange(dtFormulas
                    .Rows
                    .Cast<DataRow>()
                    .Select(row => new DataDisplayFormula(row))
                    .ToList());

            // The loop covers every formula in the collection, not only the rows just added.
            // Formulas that did not come from SQLite ignore SetFormulaContent, but they still need
            // a matching content row.
            foreach (DataDisplayFormula formula in this)
            {
                // Field<long> requires FormulaId to be stored as a 64-bit integer; any other
                // column type throws InvalidCastException.
                var foundInAdditionals = from selectedRow in dtFormulasContent.AsEnumerable()
                                         where selectedRow.Field<long>("FormulaId") == formula.Id
                                         select selectedRow;
                // First throws InvalidOperationException when a formula has no content row. When
                // several rows match, only the first is used.
                formula.SetFormulaContent(foundInAdditionals.First()["Content"].ToString());
            }


        }

        /// <summary>
        /// Deletes the formula.
        /// </summary>
        /// <param name="formula">The formula.</param>
        /// <param name="connList">The connextion list</param>
        /// <returns></returns>
        public bool DeleteFormula(DataDisplayFormula formula, out List<EntityDependedConnections> connList)
        {
            connList = null;
            if (formula == null) { return false; }
            connList = formula.IsFormulaConnected();
            // When references exist, connList lists them and the formula stays in place. Otherwise
            // the result is whatever Remove returns.
            return connList.Any() ? false : Remove(formula);
        }

        /// <summary>
        /// Deletes the formula.
        /// </summary>
        /// <param name="formulaId">The formula identifier.</param>
        /// <param name="connList">The connection list.</param>
        /// <returns></returns>
        public bool DeleteFormula(int formulaId, out List<EntityDependedConnections> connList)
        {
            // If GetById yields null, the other overload returns false and leaves connList null.
            DataDisplayFormula formula = GetById(formulaId);
            return DeleteFormula(formula, out connList);
        }

        #endregion

    }
}
