/*
 * Builds .solrerel project files from stored upload test structures for legacy instrument types.
 * GetProjectList lists the available names and GetProject fetches one by name, both through
 * IMi302TestUploadStructure, which serves Mi3102 and Mi3125 alike. Mi3295M is declared, but both
 * methods throw NotSupportedException for it. CreateFile writes the project through a Solrerel
 * channel and signals failure by returning null rather than an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Standard;
using Ion.Sdk.Ici.Data.Projects;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator;

internal class SdkLegacyUploadFactory : BaseNoChannelAggregator
{
    internal enum UploadType
    {
        Mi3102,
        Mi3125,
        Mi3295M
    }

    public SdkLegacyUploadFactory() : base(true)
    {
    }

    internal List<string> GetProjectList(UploadType type)
    {
        if (type == UploadType.Mi3102 || type == UploadType.Mi3125)
            return CompositionRoot.Resolve<IMi302TestUploadStructure>()!.GetAllNames();

        throw new NotSupportedException();
    }

    internal FileInfo GetProject(UploadType type, string name, FileInfo targetFile = null)
    {
        if (type == UploadType.Mi3102 || type == UploadType.Mi3125)
        {
            IMi302TestUploadStructure uploadStructure = CompositionRoot.Resolve<IMi302TestUploadStructure>();
            return CreateFile(uploadStructure!.Get(name), targetFile);
        }

        throw new NotSupportedException();
    }
        
    private FileInfo CreateFile(IciProject project, FileInfo targetFile)
    {
        // A null project yields null without writing anything.
        if (project == null)
            return null;

        // The default temp path is fixed, so each call overwrites the last project written there.
        if (targetFile == null) 
            targetFile = new FileInfo(Path.GetTempPath() + "\\SdkUploadTestProject.solrerel");

        if (!InstrumentCommunicator.CreateSolrerelCommunicationChannel(targetFile.FullName)
                .UploadProject(project).ExecuteAsync().WaitAndUnwrapException())
            return null;

        return targetFile;
    }
}
