/*
 * Converts PV modules in both directions between SDK modules and database modules. SDK modules
 * hold a list of parameters keyed by BaseId, and database modules have typed properties.
 * FromModules reads each SDK parameter, turns measured values into plain doubles scaled by their
 * unit prefix through ParseValueAndUnit, and builds database modules. ToPvModulesAsync goes the
 * other way: it creates a fresh SDK module for each database module and writes each set property
 * back as invariant-culture text with a unit suffix. Both methods keep the input order and return
 * a new list.
 */
namespace IxvoTro.StructureTranslator.SdkAggregator.Helpers;

using Ion.PvDb.Core.Models;
using Ion.Sdk.Ddr;
using Ion.Sdk.Idi;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using PvModule = Ion.PvDb.Core.Models.PvModule;
using IdiPvModule = Ion.Sdk.Idi.PvModule;
using IdiRegion = Ion.Sdk.Idi.Region;

/// <summary>
/// Provides functionality for translating between PV database modules and SDK PV module parameters.
/// </summary>
public static class PvModulesTranslate
{
    #region SDK-11

    /// <summary>
    /// Properties whose parameter is missing or cannot be parsed keep the default they had when the
    /// PvModule was constructed.
    /// </summary>
    internal static List<PvModule> FromModules(IEnumerable<IdiPvModule> modules, IdiRegion pvModuleRegion)
    {
        var retLst = new List<PvModule>(modules.Count());
        foreach (IdiPvModule idiModule in modules) {
            string guGuId = string.Empty;
            // Single requires exactly one short-name parameter per module and throws if there is
            // none or more than one. The short name is set here because the switch below has no
            // case for it.
            var refDbModule = idiModule.ContainedParameters.Single(p => p.BaseId == (int)HeightFieldParameterId.PvModuleShortName).Value;
            PvModule module = new PvModule() {
                ShortName = {
                    Value = refDbModule.GetText()
                }
            };
            // Parameters whose BaseId matches no case are ignored. If a BaseId repeats, the last
            // value that parses overwrites earlier ones.
            foreach (var param in idiModule.ContainedParameters) {
                switch (param.BaseId) {
                    // The ten measured values share one pattern: the property is written only when
                    // ParseValueAndUnit returns true, so text that is empty or unparsable never
                    // replaces the existing value.
                    case (int)HeightFieldParameterId.PvModuleNominalPower:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.NominalPower.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleVmpp:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.Vmpp.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleImpp:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.Impp.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleVoc:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.Voc.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleIsc:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.Isc.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleNoct:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.Noct.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleCurrentCoefficient:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.CurrentCoefficient.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleVoltageCoefficient:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.VoltageCoefficient.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModulePowerCoefficient:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.PowerCoefficient.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleSerialResistance:
                    {
                        if (ParseValueAndUnit(param, out double dblVal))
                            module.SerialResistance.Value = dblVal;
                        break;
                    }
                    case (int)HeightFieldParameterId.PvModuleType:
                        string refType = param.Value?.GetText();
                        if (!string.IsNullOrEmpty(refType))
                            module.ModuleType.Value = refType;
                        break;
                    // The GUId is only stored in a local here and applied after the loop, so the
                    // last non-empty value wins. A module with no such parameter never gets
                    // SetGuId called.
                    case (int)HeightFieldParameterId.PvModuleGUId:
                        if (param.Value != null) {
                            string guGu = param.Value.GetText();
                            if (!string.IsNullOrEmpty(guGu)) {
                                guGuId = guGu;
                            }
                        }
                        break;
                    // The manufacturer text from this parameter goes into Supplier, and empty text
                    // leaves Supplier unchanged.
                    case (int)HeightFieldParameterId.PvModuleTemperatureCoefficientManufacturer:
                        if (param.Value != null) {
                            string guGu = param.Value.GetText();
                            if (!string.IsNullOrEmpty(guGu))
                                module.Supplier.Value = guGu;
                        }
                        break;
                    case (int)HeightFieldParameterId.PvModuleBifacialityFactor:
                        double bifFactor;
                        // A missing value becomes "0.00", which sets the factor to 0.
                        // AllowDecimalPoint without a sign flag makes text such as "-0.5" or
                        // "1,000" fail, which leaves the factor unchanged. For example, "0.756" is
                        // rounded to 0.76.
                        string bif = param.Value?.GetText() ?? "0.00";
                        if (double.TryParse(bif, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out bifFactor)) {
                            module.BifacialityFactor.Value = Math.Round(bifFactor, 2);
                        }
                        break;
                }
            }

            // This check comes after the switch, so for region id 4000 it overwrites any type read
            // from a PvModuleType parameter with ModuleShortName.
            if (pvModuleRegion.RegionId == 4000) {
                module.ModuleType.Value = module.ModuleShortName;
            }
            if (!string.IsNullOrEmpty(guGuId)) {
                module.SetGuId(guGuId);
            }
            retLst.Add(module);
        }
        return retLst;
    }

    /// <summary>
    /// Modules are created one after another, awaiting each CreateAsync, so the output order
    /// matches the input order.
    /// </summary>
    internal static async Task<List<IdiPvModule>> ToPvModulesAsync(this IEnumerable<PvModule> pvModules, IdiRegion pvModuleRegion)
    {
        var retLst = new List<IdiPvModule>();
        foreach (var pvModule in pvModules) {
            // The new SDK module arrives with its parameter slots already in place. The First
            // lookups below throw if a required slot is missing; bifaciality is the only slot
            // checked first.
            var idiModule = await IdiPvModule.CreateAsync((int)HeightFieldParameterId.PvModuleName, pvModuleRegion);
            // The GUId is written unconditionally, even when it is null or empty, unlike the text
            // fields that follow.
            idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleGUId).Value = new CustomValue(pvModule.GuId);

            // Text fields are written only when non-empty, so an empty database value leaves the
            // slot's default from CreateAsync in place.
            if (!string.IsNullOrEmpty(pvModule.ShortName.Value))
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleShortName).Value =
                        new CustomValue(pvModule.ShortName.Value);
            if (!string.IsNullOrEmpty(pvModule.ModuleType.Value))
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleType).Value =
                        new CustomValue(pvModule.ModuleType.Value);
            if (!string.IsNullOrEmpty(pvModule.Supplier.Value))
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleTemperatureCoefficientManufacturer).Value =
                        new CustomValue(pvModule.Supplier.Value);
            // Numbers are formatted with the invariant culture and three decimals, then given a
            // unit suffix. For example, a nominal power of 250 becomes "250.000 W", which
            // ParseValueAndUnit can read back as 250 with its unit.
            if (pvModule.NominalPower.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleNominalPower).Value =
                    new CustomValue(pvModule.NominalPower.Value.ToString("F3", CultureInfo.InvariantCulture) + " W");
            if (pvModule.Vmpp.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleVmpp).Value =
                    new CustomValue(pvModule.Vmpp.Value.ToString("F3", CultureInfo.InvariantCulture) + " V");
            if (pvModule.Impp.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleImpp).Value =
                    new CustomValue(pvModule.Impp.Value.ToString("F3", CultureInfo.InvariantCulture) + " A");
            if (pvModule.Voc.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleVoc).Value =
                    new CustomValue(pvModule.Voc.Value.ToString("F3", CultureInfo.InvariantCulture) + " V");
            if (pvModule.Isc.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleIsc).Value =
                    new CustomValue(pvModule.Isc.Value.ToString("F3", CultureInfo.InvariantCulture) + " A");
            if (pvModule.Noct.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleNoct).Value =
                    new CustomValue(pvModule.Noct.Value?.ToString("F3", CultureInfo.InvariantCulture) + " degC");
            // The current coefficient uses seven decimals so that small values survive: 0.0005
            // becomes "0.0005000 A/degC", while F3 would give "0.001".
            if (pvModule.CurrentCoefficient.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleCurrentCoefficient).Value =
                    new CustomValue(pvModule.CurrentCoefficient.Value.ToString("F7", CultureInfo.InvariantCulture) + " A/degC");
            if (pvModule.VoltageCoefficient.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleVoltageCoefficient).Value =
                    new CustomValue(pvModule.VoltageCoefficient.Value.ToString("F3", CultureInfo.InvariantCulture) + " V/degC");
            if (pvModule.PowerCoefficient.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModulePowerCoefficient).Value =
                    new CustomValue(pvModule.PowerCoefficient.Value?.ToString("F3", CultureInfo.InvariantCulture) + " per/degC");
            if (pvModule.SerialResistance.Value != null)
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleSerialResistance).Value =
                    new CustomValue(pvModule.SerialResistance.Value?.ToString("F3", CultureInfo.InvariantCulture) + " Ohm");
            // Bifaciality is written only when the SDK module has a slot for it, so modules
            // created without that parameter are skipped rather than throwing.
            if (pvModule.BifacialityFactor.Value != null
                && idiModule.ContainedParameters.FirstOrDefault(p => p.BaseId == (int)HeightFieldParameterId.PvModuleBifacialityFactor) != null) {
                idiModule.ContainedParameters.First(p => p.BaseId == (int)HeightFieldParameterId.PvModuleBifacialityFactor).Value =
                        new CustomValue(pvModule.BifacialityFactor.Value?.ToString("F", CultureInfo.InvariantCulture) ?? "");
            }
            retLst.Add(idiModule);
        }
        return retLst;
    }

    /// <summary>
    /// Returns true only when the text is non-empty, its numeric part parses and unit-prefix info
    /// exists. On a false return, callers ignore dblVal, which may be NaN or an unscaled number.
    /// </summary>
    private static bool ParseValueAndUnit(MeasurementParameter paramIn, out double dblVal)
    {
        dblVal = double.NaN;
        if (paramIn == null || paramIn.Value == null)
            return false;

        if (paramIn.Value.GetText() == null)
            return false;

        if (string.IsNullOrEmpty(paramIn.Value.GetText()))
            return false;

        // NumberStyles.Any with the invariant culture accepts signs, exponents and a dot as the
        // decimal separator, but not a comma.
        bool okVal = double.TryParse(paramIn.Value.GetNumericPart(), NumberStyles.Any, CultureInfo.InvariantCulture, out double dblVal1);
        if (okVal) {
            dblVal = dblVal1;
        }
        else
            return false;

        // Missing prefix info rejects the whole value, even though the number itself has already
        // parsed.
        IUnitPrefixInfo? unitPrefixInfo = paramIn.Value.GetUnitPrefixInfo();
        if (unitPrefixInfo == null)
            return false;

        // An Id of -1 or lower means the value is not scaled. Otherwise it is multiplied by the
        // prefix Factor: a numeric part of 5 with a Factor of 0.001 gives 0.005.
        if (unitPrefixInfo.Id > -1) {
            dblVal *= unitPrefixInfo.Factor;
        }
        return true;
    }

    #endregion
}
