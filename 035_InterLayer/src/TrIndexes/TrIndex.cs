/*
 * Builds integer translation indexes by mapping an entity's runtime type to a family code and
 * packing that family, a main id and an optional child id into one int. The static dictionary is
 * filled once in the static constructor and is the shared lookup for every Create method and
 * FromType. Each Create method only chooses the family and the ids, and the two private ToTrIntex
 * overloads do the arithmetic. A separate check decides whether a node's value may be translated.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.OptionalItems.Parameters;
using System;
using System.Collections.Generic;
using AreaGroup = InterLayer.AreaGroups.AreaGroup;

namespace InterLayer.TrIndexes
{
    public static class TrIndex
    {
        #region Fields

        /// <summary>
        /// Keyed by exact runtime type, because lookups use GetType(), so a subclass that is not
        /// registered here throws KeyNotFoundException even if its base type is listed.
        /// </summary>
        private static Dictionary<Type, TrIndexFamilyType> _typesDict;

        #endregion

        #region Constructor

        static TrIndex()
        {
            _typesDict = new Dictionary<Type, TrIndexFamilyType>();
            _typesDict.Add(typeof(StructureParameter), TrIndexFamilyType.StructureParameter);
            _typesDict.Add(typeof(ProfileParameter), TrIndexFamilyType.ProfileParameter);
            _typesDict.Add(typeof(ExtendedParameter), TrIndexFamilyType.OptionalParameter);
            _typesDict.Add(typeof(MeasurementParameter), TrIndexFamilyType.MeasurementParameter);
            _typesDict.Add(typeof(MeasurementResultLimit), TrIndexFamilyType.MeasurementLimit);
            _typesDict.Add(typeof(MeasurementResult), TrIndexFamilyType.MeasurementResult);
            _typesDict.Add(typeof(StructureObject), TrIndexFamilyType.StructureObject);
            _typesDict.Add(typeof(Measurement), TrIndexFamilyType.Measurement);
            _typesDict.Add(typeof(DataBaseRegion), TrIndexFamilyType.Region);
            _typesDict.Add(typeof(AreaGroup), TrIndexFamilyType.Group);
            _typesDict.Add(typeof(MeasurementGraphStream), TrIndexFamilyType.MeasurementStream);
            _typesDict.Add(typeof(LanguageReservedWord), TrIndexFamilyType.ReservedWords);
            _typesDict.Add(typeof(LanguageReservedParameterDataType), TrIndexFamilyType.DataTypes);
            _typesDict.Add(typeof(Inspection), TrIndexFamilyType.Inspection);
            _typesDict.Add(typeof(MeasurementGraph), TrIndexFamilyType.MeasurementGraph);
            _typesDict.Add(typeof(FuseType), TrIndexFamilyType.FuseType);
        }

        #endregion

        #region Regions

        public static int CreateTrIndexRegion(DataBaseRegion region, DataBaseRegion childRegion = null)
        {
            TrIndexFamilyType trIndexFamilyParent = _typesDict[region.GetType()];
            // Integer division by 1000, then plus 2, so a region with Id 5000 or 5999 gets main id
            // 7.
            int parentId = (region.Id / 1000) + 2;
            if (childRegion == null)
            {
                return ToTrIntex(trIndexFamilyParent, parentId);
            }
            return ToTrIntex(trIndexFamilyParent, parentId, childRegion.Id);
        }

        #endregion

        #region Stream

        public static int CreateTrIndexStream(MeasurementGraphStream stream, MeasurementGraphStreamAxis axis)
        {
            TrIndexFamilyType trIndexFamilyParent = _typesDict[stream.GetType()];
            return ToTrIntex(trIndexFamilyParent, stream.Id, axis.Id);
        }

        #endregion

        #region Group

        public static int CreateTrIndexGroup<T>(T group,
            GroupTypes groupType) where T : CoreEntity<T>
        {
            // The group type's enum value is used as the main id and the group's Id as the child
            // id; no dictionary lookup is made, so any CoreEntity type works here.
            return ToTrIntex(TrIndexFamilyType.Group, (int)groupType, group.Id);
        }
        #endregion

        #region Unsorted
        public static int CreateTrIndex<T>(T itemIn) where T : CoreEntity<T>
        {
            TrIndexFamilyType parentFamily = _typesDict[itemIn.GetType()];
            return ToTrIntex(parentFamily, itemIn.Id);
        }

        public static int CreateTrIndex<T, TNode, TListT>(T itemIn, TNode childItemIn)
            where T : BaseBuildingBlock<T, TNode, TListT>
            where TNode : SimpleNode, new()
            where TListT : IArangeable<TNode>,
             IEnumerable<TNode>,
             IGetOperations<TNode>,
             IManipulateChilds<TNode>,
             IList<TNode>,
             new()
        {
            TrIndexFamilyType parentFamily = _typesDict[itemIn.GetType()];
            // A null child falls back to the parent-only index, the same value the one-argument
            // CreateTrIndex gives.
            if (childItemIn == null)
            {
                return ToTrIntex(parentFamily, itemIn.Id);
            }
            // The child must be one of the item's Values, otherwise an exception is thrown instead
            // of returning an index for an unrelated child.
            if (!itemIn.Values.Contains(childItemIn))
            {
                throw new Exception("!itemIn.Values.Contains(childItemIn)");
            }
            return ToTrIntex(parentFamily, itemIn.Id, childItemIn.Id);
        }
        #endregion

        #region Private Methods
        private static int ToTrIntex(TrIndexFamilyType family, int mainId)
        {
            // Family takes the millions and the main id the thousands: family value 3 with main id
            // 42 gives 3,000,000 + 42,000 = 3,042,000.
            return ((int)family * 1000000) + (mainId * 1000);
        }

        private static int ToTrIntex(TrIndexFamilyType family, int mainId, int childId)
        {
            // The child id is shifted by one so child 0 still differs from the parent: family 3,
            // main 42, child 0 gives 3,042,000 + 1 = 3,042,001.
            return ToTrIntex(family, mainId) + (childId + 1);
        }

        public static TrIndexFamilyType FromType(Type typeIn)
        {
            // Throws KeyNotFoundException for a type that is not registered in the static
            // constructor.
            return _typesDict[typeIn];
        }
        #endregion

        public static bool IsValueTranslatable(
            GlobalParameterDataType dataType,
            SimpleNode node)
        {
            // Returns true only when both the node and its data type allow translation; either
            // flag being false is enough to refuse.
            if (node.IsTranslatable == false)
            {
                return false;
            }

            if (dataType.BoolProperties.IsLanguageTranslatable == false)
            {
                return false;
            }

            return true;
        }
    }
}
