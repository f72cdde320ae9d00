/*
 * Sets up the SDK's data-display layer on first use and then reports the database version and
 * assembly version string it read. Each version getter calls LoadDataDisplay while
 * IsDataDisplayLoaded is false. LoadDataDisplay sets the shared data provider and instance type,
 * stores both version strings, and logs whether it succeeded.
 */
using System;
using Ion.Sdk.Ddr;
using Ion.Tools.IonLogger;
using IxvoTro.StructureTranslator.Models.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;

namespace IxvoTro.StructureTranslator.SdkAggregator.DdLoader
{
    public class DataDisplayLoader : IDataDisplayLoader
    {
        private string ddVersion;

        private string ddVersionStr;
        public bool IsDataDisplayLoaded { get; private set; } = false;

        public string DataDisplayVersion
        {
            get
            {
                if (IsDataDisplayLoaded == false)
                    LoadDataDisplay();

                return ddVersion;
            }
        }

        public string DataDisplayVersionString
        {
            get
            {
                if (IsDataDisplayLoaded == false)
                    LoadDataDisplay();

                return ddVersionStr;
            }
        }

        public void LoadDataDisplay()
        {
            if (IsDataDisplayLoaded)
                return;

            // The logger is resolved before the try block so that the catch block can report a
            // failure.
            var logger = CompositionRoot.Resolve<IIonLogger>();

            //Set DataProvider and Instance type for DataDisplayInfosAsync
            try
            {
                // These two calls change shared SDK state. If either one throws,
                // IsDataDisplayLoaded is still false, so the next call tries the load again.
                DataProvider.Default = InterLayer.DdrLoader.InterLayerDataCacheProvider.Instance;
                DataDisplayInfosAsync.SelectInstanceType(DataDisplayInfosAsync.InstanceType.InterLayerDataCache);
                IsDataDisplayLoaded = true;
                ddVersion = InterLayer.InterLayer.IntLayer.DatabaseVersion;
                ddVersionStr = InterLayer.InterLayer.IntLayer.AssemblyVersionString;
            }
            catch (Exception ex)
            {
                logger.Fatal(ex, "Error loading Interlayer!");
                // The exception is rethrown after logging, so a version getter that started the
                // load passes the failure on to its caller.
                throw;
            }

            logger.Information("DataDisplay loaded!");
        }
    }
}
