/*
 * Builds one dependency-injection container on first use and resolves the parsers, importers,
 * exporter, data display loader and logger registered in it. Every call to Resolve or
 * RegisterAtRuntime goes through that same lazily created container, so the registrations run once
 * per process. A data display loader registered at runtime replaces the default instance for all
 * later resolutions.
 */
using System;
using DryIoc;
using Ion.Tools.IonLogger;
using Ion.Tools.IonLogger.Config;
using IxvoTro.Legacy.ActiveInstruments;
using IxvoTro.Legacy.Base;
using IxvoTro.Legacy.Instruments;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.Legacy.Software.aPat;
using IxvoTro.Legacy.Software.EuroLinkPro;
using IxvoTro.Legacy.Software.PatLinkPro;
using IxvoTro.Modules.Import;
using IxvoTro.Modules.Import.Factories;
using IxvoTro.Modules.Import.Models.Schema.Interfaces;
using IxvoTro.StructureTranslator.DebugTxtExporter;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.DdLoader;

namespace IxvoTro.StructureTranslator.SdkAggregator.Factory;

internal class CompositionRoot
{
    /// <summary>
    /// Lazy in its default mode creates the container once, even when first calls arrive
    /// concurrently. The loader and the logger are registered as fixed instances. The other types
    /// use DryIoc's default transient reuse, so each Resolve returns a new object.
    /// </summary>
    private static readonly Lazy<Container> LazyDryIocContainer = new(() => {
        Container container = new();
        container.RegisterInstance<IDataDisplayLoader>(new DataDisplayLoader());
        container.Register<ILegacySoftwareParserEul, EulParserFactory>();
        container.Register<IXmlParser, XmlTranslatorFactoryBase>();
        container.Register<IObsoleteEulProjectParser, ObsoleteEulProjectCreatorRepository>();
        container.Register<IDebugTxtExporter, DebugTxtExporter.DebugTxtExporter>();
        container.Register<ILegacySoftwareParsePatLinkPro, PatLinkProXmlFileParser>();
        container.Register<IObsoletePatLinkProProjectParser, PatLinkProTranslatorRepository>();
        container.Register<IObsoleteAPatProjectParser, APatProjectParser>();
        container.Register<IEurotestXeObsoleteProjectChecker, EurotestXeUploadChecker>();
        container.Register<IMi302TestUploadStructure, Mi3102UploadTests>();
        container.RegisterInstance<IIonLogger>(CreateLogger());
        container.Register<ISchemaImporter, SchemaFromExcelImporter>();
        container.Register<IInstrumentParser, InstrumentParserFactory>();
        container.Register<IImportSchemaFactory, ImportSchemaFactory>();
        return container;
    });

    /// <summary>
    /// Resolving a type with no registration here throws from DryIoc, so callers can only ask for
    /// the interfaces listed above.
    /// </summary>
    internal static T Resolve<T>() => LazyDryIocContainer.Value.Resolve<T>();
    
    internal static void RegisterAtRuntime<TImpl>(TImpl loader)
        where TImpl : class, IDataDisplayLoader
    {
        // Replace swaps out the current loader instance rather than adding a second one, so later
        // Resolve calls return the given loader.
        LazyDryIocContainer.Value.RegisterInstance<IDataDisplayLoader>(loader, IfAlreadyRegistered.Replace);
    }

    private static IIonLogger CreateLogger()
    {
        //use singleton logger if initialized
        if (IonLoggerHelper.IonLogger != null)
            return IonLoggerHelper.IonLogger;
        
        // Runs only while the container is being built, so the shared-logger check happens once.
        // The fallback logs at Information level or above to a text file and to a compact JSON
        // file.
        var logConfig = IonLoggerConfig.CreateDefaultProductionConfig("Ion.Translator", EventLevel.Information, DeploymentEnvironment.Production);
        logConfig.AddTargets(new[] { IonLoggerConfig.CreateTxtFileTarget(EventLevel.Information), IonLoggerConfig.CreateCompactJsonFileTarget(EventLevel.Information) });
        return Logger.Create(logConfig);
    }
}
