/*
 * Decides whether an autotest step may offer switch-adapter channel selection, how many channels
 * it allows and whether they are shown as radio buttons. The constructor runs Initialization,
 * which matches the step's first measurement command against the static conditionsArray rows.
 * ModifySwitchChannels uses the same rows, together with a helper instance, to seed a step's empty
 * channel list with a row's default channels after a value is edited. The helper holds no
 * resources; Dispose only sets a flag.
 */
using InterLayer.Measurements.DataSets.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;

namespace Manager.Database.Autotests
{
    /// <summary> It is a class intended for checking whether the current step should use a Switch Adapter. </summary>
    public class SwithAdapterHelper : IDisposable
    {
        /// <summary>
        /// First value is MeasurementId, second is an address, third - value and fourth - number of switch channels
        /// </summary>
        private static readonly List<(int measurementId, string address, string valueCaption, int numberOfSwitchChannels, bool withoutAddingup, int[] switchChannels, bool radioButtons)> conditionsArray = new List<(int, string, string, int, bool, int[], bool)>
        {
            (80, "P119", "4 wire", 2, true, null, true),
            (80, "P119", "P/S - PE", 1, true, new[]{1}, false),
            (56, null, null, 4, false, null ,false),
            (57, null, null, 4, false, null , false),
            (96, null, null, 4, false, null , false),
            (97, null, null, 4 , false, null, false)
        };
        private Measurement measurement;
        private IATStep _IStep;
        private readonly List<int> _SwitchChannels = new List<int>();
        /// <summary>
        /// Stays 1 unless a conditionsArray row matches.
        /// </summary>
        private int _NumberOfSwitchChannels = 1;
        private bool _AllowDropDown;
        private bool _radioButtons;
        /// <summary> List of switch channels. </summary>
        public List<int> SwitchChannels => _SwitchChannels;

        /// <summary> Number of switch channels. </summary>
        public int NumberOfSwitchChannels => _NumberOfSwitchChannels;

        /// <summary> Flag to indicate whether channels can be adding. </summary>
        public bool AllowDropDown => _AllowDropDown;

        /// <summary> Flag to indicate whether to use radio buttons. </summary>
        public bool RadioButtons => _radioButtons;
        public SwithAdapterHelper(Measurement measurement, IATStep iStep)
        {
            this.measurement = measurement;
            _IStep = iStep;
            Initialization();
        }


        /// <summary>
        /// Checks run in order and the first one that decides wins: the adapter switched off on the
        /// autotest, then a measurement region with Id 1000, then the conditionsArray rows for the
        /// first measurement command's function Id. Example: Id 56 matches the row with no address,
        /// giving 4 channels, dropdown on and radio buttons off.
        /// </summary>
        private void Initialization()
        {
            // Requires the step's tree item to be an Autotest.
            if (!(_IStep.IAutotestItem as Autotest).UseSwitchAdapter)
            {
                _AllowDropDown = false;
                return;
            }
            // A null measurement skips this region check.
            if (measurement != null && measurement.InRegions.Any(x => x.Id == 1000))
            {
                _AllowDropDown = false;
                return;
            }
            var iATComands = _IStep.Commands.OfType<ATCMeasurement>().ToList();
            if (iATComands.Any())
            {
                // Only the first measurement command is looked at, even if the step has several.
                var measId = iATComands.FirstOrDefault().Measurement.FunctionDefinition.Id;
                foreach (var cond in conditionsArray.Where(x => x.measurementId == measId))
                {
                    // A row without an address matches on the measurement Id alone.
                    if (string.IsNullOrEmpty(cond.address))
                    {
                        _NumberOfSwitchChannels = cond.numberOfSwitchChannels;
                        _AllowDropDown = true;
                        _radioButtons = cond.radioButtons;
                        return;
                    }

                    // Rows with an address match only when that value's caption equals the row's
                    // caption; a row with a single channel enables the dropdown only when it has
                    // default channels, so "P/S - PE" lets ModifySwitchChannels add channel 1.
                    if ((((_IStep.Commands.FirstOrDefault(x => x is ATCMeasurement) as ATCMeasurement).Measurement.Values
                        .FirstOrDefault(y => y.ObjectPresenter == cond.address).Value as CaptionNamePair)).Name == cond.valueCaption &&
                        (cond.numberOfSwitchChannels > 1 || cond.switchChannels != null))
                    {
                        _NumberOfSwitchChannels = cond.numberOfSwitchChannels;
                        _AllowDropDown = true;
                        _radioButtons = cond.radioButtons;
                        return;
                    }
                }
            }
            // Reached when no row matches or the step has no measurement command; the channel
            // count and radio flag keep their defaults.
            _AllowDropDown = false;
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only the flag changes; the helper holds nothing to release.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// Seeds a step's switch channels after a measurement value is edited. Example: on
        /// measurement 80, setting P119 to "P/S - PE" with no channels yet adds channel 1 when the
        /// helper also allows the dropdown. "4 wire" matches a row with no default channels, so
        /// nothing is added.
        /// </summary>
        public static void ModifySwitchChannels(IATStep step, IMeasurementViewValue mvvItem)
        {
            // A null step is ignored; otherwise the step is expected to hold a measurement
            // command.
            if (step == null) return;
            ATCMeasurement measurement = step.Commands.FirstOrDefault(x => x is ATCMeasurement) as ATCMeasurement;
            // Rows must match the function Id, the edited value's address and its pending value as
            // text; the query runs lazily inside the foreach.
            var conds = conditionsArray.Where(x => x.measurementId == measurement.Measurement.FunctionDefinition.Id
                && x.address == mvvItem.ObjectPresenter
                && x.valueCaption == DatasourceHelper.ValueToString(mvvItem.TempValue, mvvItem.ValueType));
            foreach (var cond in conds)
            {
                if (!string.IsNullOrEmpty(cond.address))
                {
                    using (var swithAdapterHelper = new SwithAdapterHelper(measurement.Measurement.FunctionDefinition, step))
                    {
                        // Defaults are added only to an empty channel list, so channels already
                        // chosen are never overwritten.
                        if (swithAdapterHelper.AllowDropDown && (mvvItem.TempValue as CaptionNamePair).Name == cond.valueCaption && cond.withoutAddingup
                            && step.StepSettings.SwitchChannels.Count() == 0)
                        {
                            if (cond.switchChannels != null)
                            {
                                step.StepSettings.SwitchChannels.AddRange(cond.switchChannels);
                            }
                            // Returns after the first qualifying row, whether or not that row had
                            // default channels.
                            return;
                        }
                    }
                }
            }
        }
    }
}
