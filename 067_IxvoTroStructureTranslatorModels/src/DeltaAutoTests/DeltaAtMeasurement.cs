/*
 * A measurement holds its parameters and limits in two lists that share one index space, plus
 * identifiers and a name. CreateNew builds a copy, GetByIndex looks up one entry by index, and
 * GetAllLimitsAndParameters merges both lists in index order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;

namespace IxvoTro.StructureTranslator.Models.DeltaAutoTests
{
    public class DeltaAtMeasurement
    {
        public List<DeltaAtParameter> Parameters { get; } = new List<DeltaAtParameter>();
        public List<DeltaAtLimit> Limits { get; } = new List<DeltaAtLimit>();
        public int DisplayIndex { get; internal set; }

        internal int FunctionId { get; set; }
        internal int SubFunctionId { get; set; }
        internal int DataDisplayId { get; set; }
        public string Name { get; internal set; }

        /// <summary>
        /// The copy holds new parameter and limit objects built from each source entry's fields.
        /// Each source's Values sequence is handed straight to the factory.
        /// </summary>
        public DeltaAtMeasurement CreateNew()
        {
            var meas = new DeltaAtMeasurement
            {
                DisplayIndex = DisplayIndex,
                FunctionId = FunctionId,
                SubFunctionId = SubFunctionId,
                Name = Name,
                DataDisplayId = DataDisplayId
            };
            foreach (var parameter in Parameters)
            {
                meas.Parameters.Add(DeltaAtParameter.CreateNew(parameter.Index, parameter.Name, parameter.DataDisplayId,
                    parameter.UseIndexValue, parameter.Values));
            }
            foreach (var parameter in Limits)
            {
                meas.Limits.Add(DeltaAtLimit.CreateNew(parameter.Index, parameter.Name, parameter.DataDisplayId,
                    parameter.UseIndexValue, parameter.Values));
            }

            return meas;
        }

        /// <summary>
        /// Parameters are searched before limits. With parameters at 1 and 2 and a limit at 3,
        /// index 3 returns the limit. SingleOrDefault throws if one list holds the index twice, and
        /// an index found in neither list throws.
        /// </summary>
        internal DeltaAtParamBase GetByIndex(int index)
        {
            var par = Parameters.SingleOrDefault(p => p.Index == index);
            if (par != null) return par;

            var lim = Limits.SingleOrDefault(p => p.Index == index);
            if (lim != null) return lim;

            throw new Exception("GetByIndex - Failed!");
        }

        /// <summary>
        /// OrderBy is a stable sort. With parameters at 2 and 5 and a limit at 3, the result is 2,
        /// 3, 5, and a parameter comes before a limit that has the same index.
        /// </summary>
        internal List<DeltaAtParamBase> GetAllLimitsAndParameters()
        {
            var result = new List<DeltaAtParamBase>();
            result.AddRange(Parameters);
            result.AddRange(Limits);
            return result.OrderBy(p => p.Index).ToList();
        }
    }
}
