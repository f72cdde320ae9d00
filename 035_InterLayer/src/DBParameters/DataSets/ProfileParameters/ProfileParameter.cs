/*
 * Represents one profile parameter as a building block that can be built from an XML element or
 * from a SQLite parameter row with its attribute rows, and written back to XML. Every constructor
 * runs Init, so every instance starts with IsGlobal set to true. The SQLite path fills Values and
 * DefaultValues, then unit, prefix and value data type from the row's columns. SpecialShalowCopy
 * gives a copy whose value lists can be changed without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using static InterLayer.InterLayer;
using InterLayer.LanguageSupport;
using SmartHelpers;
using SqlLiteIxvoTro;

namespace InterLayer.DBParameters.DataSets.ProfileParameters
{
    /// <summary>
    ///   Typ reprezentuje jeden parametr vyuzitelný jako vstupní v zadávacím rozhraní analýz a drah.
    /// </summary>
    [Serializable]
    public class ProfileParameter : BaseBuildingBlock<ProfileParameter, SimpleNode, SimpleNodes>, ISpecialShalowCopies<ProfileParameter>
    {
        public ProfileParameter(int id,
                                string name) : base( id, name )
        {
            Init();
        }

        protected ProfileParameter(XElement xElement) : base( xElement )
        {
            Init();
        }

        protected ProfileParameter(DataRow row) : base( row, null )
        {
            Init();
        }

        public ProfileParameter(int id,
                                string name,
                                ProfileParameter parrent) : base( id, name, parrent )
        {
            Init();
        }


        public const string XmlTagName = "ProfileParameter";

        /// <summary>
        /// Called at the end of each constructor, after the base constructor has run, so it
        /// overrides whatever IsGlobal the base set.
        /// </summary>
        private void Init()
        {
            IsGlobal = true;
        }

        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings,
                                                  int? possitionIndex = null)
        {
            // Writes the color into the caller's settings object, so the same settings instance
            // keeps this color if the caller reuses it.
            treeNodeSettings.OverridedColor = TreeViewColorsDefinition.ColProfileparams;
            return base.ToTreeViewNodes( treeNodeSettings, possitionIndex );
        }

        public static ProfileParameter FromXml(XElement xElement)
        {
            var sideActions = new ProfileParameter( xElement );
            // Construction reads the base data from the element first; attributes and pointers are
            // loaded only afterwards, on the finished object.
            sideActions.LoadNormalAttributesAndPointers( xElement );
            return sideActions;
        }

        public XElement ToXml(int possitionIndex,
                              int groupPossitionIndex)
        {
            return StoreToXml( this, XmlTagName, possitionIndex, groupPossitionIndex, true );
        }

        public static ProfileParameter FromDataRow(DataRow sqlDataRow,
                                                   IEnumerable<DataRow> attributes)
        {
            var d = new ProfileParameter( sqlDataRow );
            // LoadNormalAttributeFromSqLite returns the values and puts any default values into
            // this list, which are then copied into DefaultValues.
            var defVals = new List<SimpleNode>();
            d.Values.AddRange( LoadNormalAttributeFromSqLite( d, attributes, defVals ) );
            if (defVals != null && defVals.Count > 0)
            {
                d.DefaultValues.AddRange( defVals );
            }
            // Each column is read through ToString, so a DBNull cell becomes an empty string and
            // Convert.ToInt32 throws FormatException.
            var dataTypeId = Convert.ToInt32( sqlDataRow["DataType"].ToString() );
            var defaultPrefix = Convert.ToInt32( sqlDataRow["DefaultPrefix"].ToString() );
            var defaultUnit = Convert.ToInt32( sqlDataRow["DefaultUnit"].ToString() );
            d.UnitAndPrefix = UnitAndPrefix.CreateFromSql( defaultUnit,
                                                           defaultPrefix );
            d.ValueDataType = IntLayer.ParameterDataTypes.GetById( dataTypeId );
            return d;
        }

        public ProfileParameter SpecialShalowCopy()
        {
            // MemberwiseClone shares every reference field; replacing the two lists means adding
            // or removing values on the copy leaves the source's lists unchanged, though both
            // still point to the same SimpleNode objects.
            var d = (ProfileParameter)MemberwiseClone();
            d.Values = new SimpleNodes();
            d.DefaultValues = new SimpleNodes();
            d.Values.AddRange( Values );
            d.DefaultValues.AddRange( DefaultValues );
            return d;
        }
    }
}
