/*
 * Supplies hard-coded serial settings for one instrument family: command strings, end lines and
 * timeouts used by the serial repository. The settings object is built lazily on the first Get
 * call and cached in a field, so later calls return the same instance.
 */
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.Helpers;

namespace Ion.Translator.SoldeRex
{
    /// <summary>
    /// Instrument Family Depended Serial Settings. Hardcode
    /// </summary>
    public class InstrumentFamilyDependedSerialSettingsRepository : IInstrumentSerialSettings
    {

        /// <summary>
        /// Null until the first Get. Because the same reference is returned every time, changes a
        /// caller makes to it are seen by later callers.
        /// </summary>
        private InstrumentDependedSerialSettings instrumentDependedSerialSettings;
        /// <summary>
        /// Gets the instrument depended serial settings.
        /// </summary>
        /// <returns></returns>
        public InstrumentDependedSerialSettings Get()
        {
            if (instrumentDependedSerialSettings == null)
            {
                SetDefaultValues();
            }

            return instrumentDependedSerialSettings;
        }

        private void SetDefaultValues()
        {
            // The read methods replace "#num" with the measurement id. The 1250 ms timeout serves
            // count and read commands unless overridden, and the 2000 ms timeout serves uploads.
            instrumentDependedSerialSettings = new InstrumentDependedSerialSettings()
            {
                InstrumentSupported = "MI 3102BT",
                InstrumentSupportedCode = "MI_3102BT",
                InstrumentEndLineCommand = new List<string>() { "SER\r".EncodeNewLine(), "SER1\r".EncodeNewLine(), "SER2\r".EncodeNewLine(), "\r".EncodeNewLine() },
                ReadMeasurementCommand = "MR1;#num\r",
                ReadMeasurementNameCommand = "MN1;#num\r",
                NumberOfStoredMeasurementsCommand = "MNU\r",
                ClearInternalMemoryCommand = "MCM\r",
                UploadSchemaStructureObject = "MAS",
                NumberOfStoredMeasurementNamesCommand = "MNN\r",
                InstrumentSerialPortTimeOutMiliSeconds = 1250,
                InstrumentUploadSerialPortTimeOutMiliSeconds = 2000
            };
        }

    }
}
