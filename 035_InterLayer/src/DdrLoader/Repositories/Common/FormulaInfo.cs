/*
 * Maps the internal layer's display formulas to SDK FormulaInfo models, scanning IntLayer.Formulas
 * on each call. Every returned model carries the formula script, obtained by calling
 * GetFormulaFileContent during conversion. LoadList therefore fetches the content of every
 * formula, while GetModel and GetListFromIds fetch it only for matches.
 */
using System.Collections.Generic;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using DataDisplayFormula = global::InterLayer.BaseClasses.Formulas.DataDisplayFormula;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class FormulaInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo> items)
        {
            foreach (var formula in IntLayer.Formulas)
                items.Add(ConvertToModel(formula));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo GetModel(int id)
        {
            // The first matching Id wins, and null is returned when none matches.
            foreach (var itl_Formula in IntLayer.Formulas)
                if (itl_Formula.Id == id)
                    return ConvertToModel(itl_Formula);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo> GetListFromIds(List<int> ids)
        {
            var FormulaInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo>();
            foreach (var itl_Formula in IntLayer.Formulas)
            {
                if (ids.Contains(itl_Formula.Id))
                    FormulaInfo.Add(ConvertToModel(itl_Formula));
                // Checked after the add, so for ids {4, 8} the loop stops as soon as the second
                // match is converted; an empty ids list returns at the first formula.
                if (FormulaInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return FormulaInfo;
            }
            return FormulaInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo ConvertToModel(DataDisplayFormula formula)
        {

            var formulaINTL = new Ion.Sdk.Ddr.Models.CommonModels.FormulaInfo
            {

                Id = formula.Id,

                Name = formula.Name,

                Script = formula.GetFormulaFileContent(),

                IsObsolete = formula.IsObsolete

            };

            return formulaINTL;
        }
    }
}
